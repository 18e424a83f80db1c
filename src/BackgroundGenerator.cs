using UnityEngine;

/// <summary>
/// Lays a copy of the last background piece width units after it, as a child of this object, each
/// time a scrolling piece reaches the BackEnd marker.
/// </summary>
public class BackgroundGenerator : MonoBehaviour
{
    [SerializeField] GameObject lastPiece;
    [SerializeField] float width;

    public void Aggiorna()
    {
        lastPiece = Instantiate(lastPiece, lastPiece.transform.position + new Vector3(width, 0, 0), lastPiece.transform.rotation);
        lastPiece.transform.parent = transform;
    }
}
