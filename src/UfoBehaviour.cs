using UnityEngine;

public class UfoBehaviour : MonoBehaviour
{

    private float timer;
    private GameController myGameController;
    private float maxTimer = 4;

    // Start is called before the first frame update
    void Start()
    {   
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spawns a clone every maxTimer seconds, 4 by default, and moves at the game speed.
        timer += Time.deltaTime;
        transform.position += new Vector3(myGameController.speed * Time.deltaTime, 0, 0);
        if(timer >= maxTimer)
        {
            myGameController.NewClone();
            // Resets to 0 instead of subtracting, so time past 4 seconds is dropped.
            timer = 0;
        }
    }
}
