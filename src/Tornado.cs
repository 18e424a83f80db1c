/*
 * Moves the player object right at the game's speed and sets its height from the touch pad. While
 * the pad is held, height rises 2 units per second until it reaches 3.7. Otherwise it falls at the
 * same rate down to 1. Touching cars or autos destroys them, clone spawners produce a new clone,
 * and bombs explode and add quest progress.
 */
using UnityEngine;

public class Tornado : MonoBehaviour
{

    private GameController myGameController;
    private PadController myPadController;
    private float speed;
    private float y = 1;

    // Start is called before the first frame update
    void Start()
    {
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        myPadController = GameObject.FindGameObjectWithTag("PadController").GetComponent<PadController>();
    }


    // Update is called once per frame
    void Update()
    {
        speed = myGameController.speed;
        if (myPadController.downTouch)
        {
            // y is kept apart from the transform and written back below. The bounds are checked on
            // the current position, so y can pass 3.7 or 1 by one frame's step, about 0.033 at 60
            // fps.
            if(transform.position.y < 3.7f)y += Time.deltaTime * 2f;
        }
        else
        {
            // Qui si setta la posizione minima del player
            if (transform.position.y > 1) y -= Time.deltaTime * 2f; 
        }
        
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
        // The transform's y is replaced with the tracked y and z is fixed at 0, leaving only x
        // from the move above.
        transform.position = new Vector3(transform.position.x, y, 0f);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Car")
        {
            collision.gameObject.GetComponentInParent<CarBehaviour>().DestroyCar();
            //OJO DESTROY CAR 
            
        }

        if (collision.gameObject.tag == "Auto")
        {
            collision.gameObject.GetComponentInParent<AutoBehaviour>().DestroyAuto();
        }

        // The spawner is destroyed before NewClone is called, so it cannot trigger a second clone.
        if (collision.gameObject.tag == "CloneSpown")
        {
            Destroy(collision.gameObject);
            myGameController.NewClone();
        }

        if (collision.gameObject.tag == "Bomb")
        {
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("bomb");
            Instantiate(Resources.Load("Boom"), collision.transform.position, collision.transform.rotation);
            collision.gameObject.GetComponent<BombScript>().DestroyBomb();
            // Each bomb adds 1 to the quest with the key "BombBlast".
            GameObject.FindGameObjectWithTag("GameController").GetComponent<QuestManager>().AumentaStatoAttuale("BombBlast", 1);
        }
    }
}
