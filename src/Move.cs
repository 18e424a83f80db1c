/*
 * Scrolls this object left in local space at speed units per second, pausing while the
 * GameController's speed is zero.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    [SerializeField] float speed;
    GameController myGameController;
    void Start()
    {
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void Update()
    {
        if (myGameController.speed != 0)
        {
            transform.localPosition -= new Vector3(Time.deltaTime * speed, 0, 0);
        }
    }
}
