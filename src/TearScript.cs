using UnityEngine;

public class TearScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The z term is a quaternion component between -1 and 1, so each frame turns about 29 to
        // 31 degrees, unscaled by deltaTime.
        transform.Rotate(new Vector3(0,0,transform.rotation.z + 30));
    }
}
