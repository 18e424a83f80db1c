/*
 * Fills one platform with ground tiles, hazards and pickups as the GameController approaches.
 * Awake loads the prefabs and reads the platform length from Informations.size into maxAxisX, and
 * Start lays the first ground tile. Each Update adds ground tiles 5 units apart up to
 * MaxContaGround. While the next spawn offset axisX is inside the platform and under 10 units
 * ahead of the controller, it also rolls one item type. Each Crea method places its item at axisX
 * and moves axisX on, and lastItem stops most kinds from appearing twice in a row.
 */
using UnityEngine;

public class Plane30Behaviour : MonoBehaviour
{

   
    GameObject car;
    GameObject bus;
    GameObject tank;
    GameObject plane;
    GameObject auto;
    GameObject cloneSpown;
    GameObject bomb;
    GameObject bombAir;
    string lastItem;

    /// <summary>
    /// Local x offset of the next spawn from this platform's origin; it starts at 5 and only grows.
    /// </summary>
    float axisX = 5;
    CoinGenerator myCoinGenerator;
    float maxAxisX;

    GameController myGameController;

    [SerializeField]
    GameObject point;

    //Ground

    [SerializeField]
    GameObject ground;
    /// <summary>
    /// Most recent ground tile; each new tile is placed 5 units to its right.
    /// </summary>
    GameObject lastGround;
    [SerializeField]
    int MaxContaGround;
    int conta = 0;

    // Start is called before the first frame update

    private void Awake()
    {

        bombAir = Resources.Load("BombAir") as GameObject;
        car = Resources.Load("Car") as GameObject;
        bus = Resources.Load("Bus") as GameObject;
        tank = Resources.Load("Tank") as GameObject;
        plane = Resources.Load("Plane") as GameObject;
        auto = Resources.Load("Auto") as GameObject;
        cloneSpown = Resources.Load("CloneSpown") as GameObject;
        bomb = Resources.Load("Bomb") as GameObject;


        myCoinGenerator = gameObject.GetComponent<CoinGenerator>();
        maxAxisX = gameObject.GetComponent<Informations>().size;

        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

    }
    void Start()
    {



        lastGround = gameObject;
        // The first tile sits 2.5 right of the platform origin and 2.45 below it, and is parented
        // so it moves with the platform.
        lastGround = Instantiate(ground, new Vector3(lastGround.transform.position.x + 2.5f, transform.position.y - 2.45f, transform.position.z), transform.rotation);
        lastGround.transform.parent = transform;

        conta++;


    }

    // Update is called once per frame
    void Update()
    {

        if (conta < MaxContaGround)
        {
            // A new tile is added once the last one is less than 10 units ahead of the controller;
            // with MaxContaGround 4 the tiles sit at offsets 2.5, 7.5, 12.5 and 17.5.
            if (lastGround.transform.position.x - myGameController.transform.position.x < 10)
            {
                lastGround = Instantiate(ground, new Vector3(lastGround.transform.position.x + 5f, transform.position.y - 2.45f, transform.position.z), transform.rotation);
                lastGround.transform.parent = transform;

                conta++;
            }
        }

        // point marks where the next item would go; its world x is what gets compared with the
        // controller below.
        point.transform.localPosition = new Vector3(axisX, point.transform.localPosition.y, 0);

        if (axisX < maxAxisX)
        {
            if (point.transform.position.x - myGameController.transform.position.x < 10)
            {
                // Integer Random.Range excludes the upper bound, so this rolls 1 to 5. A roll
                // refused by lastItem or a speed check spawns nothing, and the next frame rolls
                // again.
                int scelta = Random.Range(1, 6);

                // The fast car needs speed above 3 and axisX above its starting 5, so it never
                // comes first. CreaAuto records "Auto", so only a preceding "Car"-category item
                // blocks this branch.
                if (scelta == 1 && lastItem != "Car" && myGameController.speed > 3 && axisX > 5)
                {
                    CreaAuto();
                }

                if (scelta == 2 && lastItem != "Car")
                {
                    CreaCar();
                }

                if (scelta == 3 && lastItem != "Coin")
                {
                    CreaCoin();
                }

                if (scelta == 4 && lastItem != "CloneSpown")
                {
                    // A clone spawner appears on only half of its rolls.
                    if (Random.Range(0, 2) == 0)
                        CreaCloneSpown();
                }
                if (scelta == 5 && lastItem != "Bomb")
                {
                    CreaBomb();
                }


            }
        }





    }

    /// <summary>
    /// Rolls 1 to 4, and each vehicle needs its own free room before maxAxisX and advances axisX by
    /// 10. With maxAxisX 30 and axisX 24, a car or bus fits but a plane doesn't. A roll of 3 or a
    /// refused case spawns nothing.
    /// </summary>
    void CreaCar()
    {

        switch (Random.Range(1, 5))
        {
            case 1:
                if (maxAxisX - axisX > 4)
                {
                    Instantiate(car, new Vector3(transform.position.x + (axisX), transform.position.y + 1.6f, transform.position.z), transform.rotation);
                    axisX += 10;
                    lastItem = "Car";
                }
                break;
            case 2:
                if (maxAxisX - axisX > 5)
                {
                    Instantiate(bus, new Vector3(transform.position.x + (axisX), transform.position.y + 1.6f, transform.position.z), transform.rotation);
                    axisX += 10;
                    lastItem = "Car";
                }
                break;
            case 3:
                break;
            case 4:
                if (myGameController.speed > 5)
                    if (maxAxisX - axisX > 8)
                    {
                        Instantiate(plane, new Vector3(transform.position.x + (axisX), transform.position.y + 1.6f, transform.position.z), transform.rotation);
                        axisX += 10;
                        lastItem = "Car";
                    }
                break;

        }

    }
    /// <summary>
    /// There is no room check here, so axisX can pass maxAxisX, which only stops later rolls.
    /// </summary>
    void CreaAuto()
    {
        Instantiate(auto, new Vector3(transform.position.x + (axisX), transform.position.y + 1.36f, transform.position.z), transform.rotation);
        axisX += 10;
        lastItem = "Auto";
    }
    void CreaCloneSpown()
    {

        Instantiate(cloneSpown, new Vector3(transform.position.x + (axisX), transform.position.y + 1f, transform.position.z), transform.rotation);
        axisX += 10;
        lastItem = "CloneSpown";
    }

    /// <summary>
    /// Rolls 1 to 3 for a bomb pattern; each rollable pattern records lastItem "Bomb" and leaves a
    /// 10-unit gap after itself. conta2 caps the loop at 20 passes.
    /// </summary>
    void CreaBomb()
    {

        int scelta = Random.Range(1, 4);
        bool sePiazzata = false;
        int conta2 = 0;

        do
        {
            //bombe vicine

            if (scelta == 1)
            {
                // Places about speed minus 3 bombs, 2 units apart. Each is a ground bomb or, on
                // half the flips, an air bomb one unit farther on and 5 up. At speed 6.5, i runs
                // from 3 to 6 and gives 4 bombs; at speed 3 or less none are placed, but the gap
                // is still added.
                for (int i = 3; maxAxisX - axisX > 2 && i < myGameController.speed; i++)
                {
                    int t = Random.Range(1, 3);
                    if (t == 1)
                    {
                        Instantiate(bomb, new Vector3(transform.position.x + (axisX), transform.position.y + 0.7f, transform.position.z), transform.rotation);
                    }
                    else
                    {
                        axisX++;
                        Instantiate(bombAir, new Vector3(transform.position.x + (axisX), transform.position.y + 5, transform.position.z), transform.rotation);
                    }
                    axisX += 2;
                }
                axisX += 10;
                sePiazzata = true;
                lastItem = "Bomb";
            }

            //1 bomba
            if (scelta == 2)
            {
                Instantiate(bomb, new Vector3(transform.position.x + (axisX), transform.position.y + 0.7f, transform.position.z), transform.rotation);
                axisX += 10;
                sePiazzata = true;
                lastItem = "Bomb";
            }

            //bombe distanti
            if (scelta == 3)
            {
                //creo una bomba normale e una volante 
                //axisx distanza bombe
                int conta = 0;
                int scelta2 = 0;

                // Alternates ground bombs (0.7 up) and air bombs (2 + 3 = 5 up), 3.5 units apart,
                // as many as the speed allows. At speed 4.2 conta runs from 0 to 4, giving five
                // bombs at offsets 0, 3.5, 7, 10.5 and 14. This local conta hides the ground tile
                // counter.
                while (maxAxisX - axisX > 2 && conta < myGameController.speed)
                {

                    if (scelta2 == 0) { Instantiate(bomb, new Vector3(transform.position.x + (axisX), transform.position.y + 0.7f + scelta2, transform.position.z), transform.rotation); }
                    else { Instantiate(bombAir, new Vector3(transform.position.x + (axisX), transform.position.y + 2 + scelta2, transform.position.z), transform.rotation); }

                    axisX += 3.5f;
                    conta++;

                    if (scelta2 == 0)
                    {
                        scelta2 = 3;
                    }
                    else
                    {
                        scelta2 = 0;
                    }
                }

                axisX += 10;

                sePiazzata = true;
                lastItem = "Bomb";
            }

            //clone dietro bomba
            if (scelta == 4 && maxAxisX - axisX > 7)
            {


                Instantiate(bomb, new Vector3(transform.position.x + (axisX), transform.position.y + 0.7f, transform.position.z), transform.rotation);
                axisX += 3;
                Instantiate(cloneSpown, new Vector3(transform.position.x + (axisX), transform.position.y + 1, transform.position.z), transform.rotation);
                axisX += 3;
                Instantiate(bomb, new Vector3(transform.position.x + (axisX), transform.position.y + 0.7f, transform.position.z), transform.rotation);
                axisX += 10;

                sePiazzata = true;
                lastItem = "Bomb";
            }





            conta2 += 1;
        } while (sePiazzata == false && conta2 < 20);
    }


    /// <summary>
    /// Rolls 1 to 9 for a CoinGenerator shape and passes it axisX truncated to an int. The larger
    /// shapes need more than 5 units of room and advance 15; the smaller ones need more than 1 or 2
    /// and advance 10.
    /// </summary>
    void CreaCoin()
    {
        switch (Random.Range(1, 10))
        {
            case 1:
                if (maxAxisX - axisX > 5)
                {
                    myCoinGenerator.CreaL((int)axisX);
                    axisX += 15;
                    lastItem = "Coin";
                }
                break;
            case 2:
                if (maxAxisX - axisX > 5)
                {
                    myCoinGenerator.CreaLinea((int)axisX);
                    axisX += 15;
                    lastItem = "Coin";
                }
                break;
            case 3:
                if (maxAxisX - axisX > 5)
                {
                    myCoinGenerator.CreaRettangolo((int)axisX);
                    axisX += 15;
                    lastItem = "Coin";
                }
                break;
            case 4:
                if (maxAxisX - axisX > 5)
                {
                    myCoinGenerator.CreateInCrescitaCoins((int)axisX);
                    axisX += 15;
                    lastItem = "Coin";
                }
                break;
            case 5:
                if (maxAxisX - axisX > 2)
                {
                    myCoinGenerator.CreateL_Ribaltata_Doppia((int)axisX);
                    axisX += 10;
                    lastItem = "Coin";
                }
                break;
            case 6:
                if (maxAxisX - axisX > 2)
                {
                    myCoinGenerator.CreateL_RovesciataDoppia((int)axisX);
                    axisX += 10;
                    lastItem = "Coin";
                }
                break;
            case 7:
                if (maxAxisX - axisX > 5)
                {
                    myCoinGenerator.CreateSRovesciataCoins((int)axisX);
                    axisX += 15;
                    lastItem = "Coin";
                }
                break;
            case 8:
                if (maxAxisX - axisX > 2)
                {
                    myCoinGenerator.CreateTrisCoins((int)axisX);
                    axisX += 10;
                    lastItem = "Coin";
                }
                break;
            case 9:
                if (maxAxisX - axisX > 1)
                {
                    myCoinGenerator.CreateVerticalLine((int)axisX);
                    axisX += 10;
                    lastItem = "Coin";
                }
                break;
        }
    }
}
