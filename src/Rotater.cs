/*
 * Spins its object each frame by RotationPerSecond degrees per second.
 */
using UnityEngine;

public class Rotater : MonoBehaviour
{

    public Vector3 RotationPerSecond;

    void Update()
    {
        transform.Rotate(RotationPerSecond * Time.deltaTime);
    }
}
