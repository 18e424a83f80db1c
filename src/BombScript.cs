/*
 * Scatters a two-by-two block of coin prefabs around the bomb under a new CoinsParent object,
 * which gets a Destroy component with distance 20; DestroyBomb removes the bomb itself.
 */
using UnityEngine;

public class BombScript : MonoBehaviour
{
    GameObject coin;
    void Start()
    {
        coin = Resources.Load("Coin") as GameObject;
    }
    public void CreaCoin()
    {
        GameObject parent = new GameObject("CoinsParent");
        parent.transform.position = new Vector3(transform.position.x,transform.position.y, transform.position.z);
        parent.AddComponent<Destroy>().distance = 20;
        // i runs 0 then -1 and j runs 0 then 1, so with GetPosition dividing by 1.2 the coins sit
        // at x offsets 0 and about 0.83 and y offsets 0.2 and about -0.63.
        for (int i = 0; i > -2; i--)
        {
            for (int j = 0; j < 2; j++)
            {
                GameObject clone = Instantiate(coin, new Vector3(transform.position.x+GetPosition(j), transform.position.y+GetPosition(i)+0.2f, transform.position.z), transform.rotation);
                clone.transform.parent = parent.transform;

            }
        }
    }
    float GetPosition(float pos)
    {
        return pos / 1.2f;
    }
    public void DestroyBomb()
    {
        Destroy(gameObject);
    }
}
