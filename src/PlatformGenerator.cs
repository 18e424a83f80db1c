/*
 * Chains platforms ahead of the player. Whenever this generator lags behind generationPoint, it
 * steps right by the previous platform's width plus a rolled gap and sets its y to a rolled
 * height. It then instantiates a platform of rolled size there. Gaps, heights and the large sizes
 * depend on the GameController's speed, power and leader.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour
{
    [SerializeField]
    GameObject planeVuoto;
    public GameObject plane10;
    public GameObject plane30;
    public GameObject plane50;
    public GameObject plane100;
    public Transform generationPoint;

    GameController myGameController;

    /// <summary>
    /// Gap and height are fields, so a roll whose condition fails reuses the previous platform's
    /// values.
    /// </summary>
    float distanceBetween;
    float distanceHeight;
    // Start is called before the first frame update

    float platformWidth;

    float speed;

    Vector3 myStartPosition;

    void Start()
    {
        platformWidth = plane30.GetComponent<Informations>().size;

        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        myStartPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        speed = myGameController.speed;

        // The two rolls are independent; Random.Range(1, 5) gives 1 to 4.
        if (transform.position.x < generationPoint.position.x)
        {
            int scelta = UnityEngine.Random.Range(1, 5);
            int scelta2 = UnityEngine.Random.Range(1, 5);
            //distanza
            if (scelta2 == 1 && myGameController.power == "Clone")
            {
                distanceBetween = 0;
                distanceHeight = 1.5f;
            }
            //2-3-4-5
            if (scelta2 == 2)
            {
                distanceBetween = speed;
                distanceHeight = 0;
            }
            if (scelta2 == 3 && myGameController.speed > 5)
            {
                distanceBetween = speed;
                distanceHeight = 1.5f;
            }
            if (scelta2 == 4)
            {
                distanceBetween = 0;
                distanceHeight = 0;


            }

            // With no leader, the next platform is flat and placed with no gap.
            if (!myGameController.cloneManager)
            {
                distanceHeight = 0;
                distanceBetween = 0;
            }

            if (scelta == 1)
            {
                // x grows by the previous platform's size plus the gap: with a previous size of 30
                // and scelta2 2 at speed 4, x moves 34 to the right. y is set rather than added,
                // so each height is 0 or 1.5 absolute.
                transform.position = new Vector3(transform.position.x + platformWidth + distanceBetween, distanceHeight, transform.position.z);

                platformWidth = plane10.GetComponent<Informations>().size;

                Instantiate(plane10, transform.position, transform.rotation);
            }
            if (scelta == 2)
            {
                transform.position = new Vector3(transform.position.x + platformWidth + distanceBetween, distanceHeight, transform.position.z);

                platformWidth = plane30.GetComponent<Informations>().size;

                Instantiate(plane30, transform.position, transform.rotation);
            }
            if (scelta == 3)
            {
                // Size 50 needs speed above 4 and size 100 needs speed above 5. Otherwise nothing
                // is placed, and because the generator is still behind, the next frame rolls
                // again.
                if (myGameController.speed > 4)
                {
                    transform.position = new Vector3(transform.position.x + platformWidth + distanceBetween, distanceHeight, transform.position.z);

                    platformWidth = plane50.GetComponent<Informations>().size;

                    Instantiate(plane50, transform.position, transform.rotation);
                }
            }
            if (scelta == 4)
            {
                if (myGameController.speed > 5)
                {

                    transform.position = new Vector3(transform.position.x + platformWidth + distanceBetween, distanceHeight, transform.position.z);

                    platformWidth = plane100.GetComponent<Informations>().size;

                    Instantiate(plane100, transform.position, transform.rotation);
                }
            }


        }
    }

    /// <summary>
    /// Moves back to the origin, restores the plane30 width and deactivates the generator, so it
    /// stops spawning until it is activated again.
    /// </summary>
    public void ReSet()
    {

        transform.position = new Vector3(0f, 0f, 0f);
        platformWidth = plane30.GetComponent<Informations>().size;
        gameObject.SetActive(false);


    }

}
