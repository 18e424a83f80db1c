using UnityEngine;

/// <summary>
/// Sets the road sprite once, in Start, from the controller's day value; any other value keeps the
/// default sprite.
/// </summary>
public class StradaSprite : MonoBehaviour
{
    [SerializeField]
    Sprite sera;
    [SerializeField]
    Sprite giorno;


    // Start is called before the first frame update
    void Start()
    {
        if (GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().day =="giorno" )
        { GetComponent<SpriteRenderer>().sprite = giorno; }
        if (GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().day == "sera")
        { GetComponent<SpriteRenderer>().sprite = sera; }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
