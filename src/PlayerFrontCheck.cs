using UnityEngine;

/// <summary>
/// What a clone (or the monster) meets in front of it: it takes coins and clone pickups, pushes
/// cars, and is killed by bombs and autos. powerString is the running power: with "Monster" cars and
/// bombs turn into coins and autos are cleared instead.
/// </summary>
public class PlayerFrontCheck : MonoBehaviour
{
    public string powerString = "Clone";
    GameController myGameController;
    SoundBehaviour mySound;

    void Start()
    {
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        mySound = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.tag == "Coin")
        {
            Destroy(other);
            mySound.PlaySound("coin");
            myGameController.AumentaCoin();
        }
        if (other.tag == "CloneSpown")
        {
            Destroy(other);
            myGameController.NewClone();
        }
        if (other.tag == "Car")
        {
            CarBehaviour car = other.GetComponentInParent<CarBehaviour>();
            if (powerString == "Monster")
            {
                car.CreaCoin();
                car.DestroyCar();
            }
            else
            {
                car.AumentaConta();
            }
        }
        if (other.tag == "Bomb")
        {
            if (powerString == "Monster")
            {
                other.GetComponent<BombScript>().CreaCoin();
            }
            else
            {
                Blast(collision);
            }
            other.GetComponent<BombScript>().DestroyBomb();
        }
        if (other.tag == "Auto")
        {
            if (powerString == "Monster")
            {
                other.GetComponentInParent<AutoBehaviour>().DestroyAuto();
            }
            else
            {
                Blast(collision);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Car" && powerString != "Monster")
        {
            collision.gameObject.GetComponentInParent<CarBehaviour>().DiminuisciConta();
        }
    }

    /// <summary>The clone is killed where it hit, with the bomb sound and the Boom, as Tornado does.</summary>
    void Blast(Collider2D collision)
    {
        mySound.PlaySound("bomb");
        Instantiate(Resources.Load("Boom"), collision.transform.position, collision.transform.rotation);
        GetComponent<CloneBehaviour>().DestroyClone();
    }
}
