using UnityEngine;

/// <summary>
/// Removes its object, with its children, once it is distance behind the GameController.
/// </summary>
public class Destroy : MonoBehaviour
{
    public float distance;
    GameController myGameController;

    void Start()
    {
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void Update()
    {
        if (myGameController.transform.position.x - transform.position.x > distance)
        {
            Destroy(gameObject);
        }
    }
}
