/*
 * Holds cap settings as fields for other code: a serialized list of caps, a public key list, a
 * sorting layer name and order, and a colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloneCap : MonoBehaviour
{
    GameObject cap;
    [SerializeField] List<GameObject> caps= new List<GameObject>();
    public List<GameObject> listKey=new List<GameObject>();
    public string sortInLayer;
    public int sortInOrder;
    public Color myColor;
    void Start()
    {
        int rndm = Random.Range(0, 3);
    }
    void Update()
    {
      
    }
}
