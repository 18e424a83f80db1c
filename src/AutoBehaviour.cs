using UnityEngine;

public class AutoBehaviour : MonoBehaviour
{
    public void DestroyAuto()
    {
        Destroy(gameObject);
    }
}
