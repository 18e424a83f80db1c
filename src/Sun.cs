/*
 * Moves this object around an ellipse with radii width and height in local space; timeCounter is
 * the angle in radians, so timeCounter π/2 puts it at (0, height).
 */
using UnityEngine;

public class Sun : MonoBehaviour
{
    [SerializeField] float timeCounter;
    [SerializeField] float speed;
    [SerializeField] float width;
    [SerializeField] float height;
    void Start()
    {
        
    }

    void Update()
    {
        timeCounter += Time.deltaTime * speed;
        float x = Mathf.Cos(timeCounter) * width;
        float y = Mathf.Sin(timeCounter) * height;

        transform.localPosition = new Vector3(x, y, transform.localPosition.z);
    }
}
