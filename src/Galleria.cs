/*
 * Slides this object left at speed units per second and, when it enters a trigger tagged BackEnd,
 * calls Aggiorna on the BackgroundGenerator of the assigned generator object.
 */
using UnityEngine;

public class Galleria : MonoBehaviour
{
    [SerializeField] float speed;
    [SerializeField] GameObject backgroundGenerator;
    [SerializeField] GameObject point;
    void Start()
    {
    }

    void Update()
    {
        transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "BackEnd")
        {
            backgroundGenerator.GetComponent<BackgroundGenerator>().Aggiorna();
        }
    }
}
