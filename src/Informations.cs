using UnityEngine;

public class Informations : MonoBehaviour
{

    public float size;
    public float height;

    public float lenth;

    // Start is called before the first frame update
    void Start()
    {
        // Saved once in Start, so later movement is not tracked.
        height = transform.position.y;

        lenth = transform.position.x + size;
    }

}
