using UnityEngine;

/// <summary>
/// Lays "Coin" prefabs on its platform in the shape each method names, from local x; the coins
/// are children of the platform. Shapes are at most 5 units wide (2 for the ones Plane30Behaviour
/// gives 2 units of room, 1 for the vertical line); height 0 is the running clones' height.
/// </summary>
public class CoinGenerator : MonoBehaviour
{
    GameObject coin;

    void Awake()
    {
        coin = Resources.Load("Coin") as GameObject;
    }

    // Vertical line at the left, then a row along the ground.
    public void CreaL(int x) { Crea(x, 0, 0, 0, 1, 0, 2, 1, 0, 2, 0, 3, 0, 4, 0); }

    public void CreaLinea(int x) { Crea(x, 0, 0, 1, 0, 2, 0, 3, 0, 4, 0); }

    // Two rows of five.
    public void CreaRettangolo(int x) { Crea(x, 0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 0, 1, 1, 1, 2, 1, 3, 1, 4, 1); }

    // Rising by half a unit each coin.
    public void CreateInCrescitaCoins(int x) { Crea(x, 0, 0, 1, 0.5f, 2, 1, 3, 1.5f, 4, 2); }

    // Mirrored L, two rows thick along the ground, its upright at the right.
    public void CreateL_Ribaltata_Doppia(int x) { Crea(x, 0, 0, 1, 0, 2, 0, 0, 1, 1, 1, 2, 1, 2, 2, 2, 3); }

    // Upside-down L, two rows thick at the top, its upright at the left.
    public void CreateL_RovesciataDoppia(int x) { Crea(x, 0, 0, 0, 1, 0, 2, 1, 2, 2, 2, 0, 3, 1, 3, 2, 3); }

    // Reversed S: high at the left, down the middle, low at the right.
    public void CreateSRovesciataCoins(int x) { Crea(x, 0, 2, 1, 2, 2, 1, 3, 0, 4, 0); }

    public void CreateTrisCoins(int x) { Crea(x, 0, 0, 1, 0, 2, 0); }

    public void CreateVerticalLine(int x) { Crea(x, 0, 0, 0, 1, 0, 2); }

    /// <summary>Pairs of local x and height offsets from x, one coin each.</summary>
    void Crea(int x, params float[] offsets)
    {
        for (int i = 0; i < offsets.Length; i += 2)
        {
            GameObject c = Instantiate(coin, new Vector3(transform.position.x + x + offsets[i], transform.position.y + 1f + offsets[i + 1], transform.position.z), transform.rotation);
            c.transform.parent = transform;
        }
    }
}
