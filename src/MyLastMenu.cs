using UnityEngine;

public class MyLastMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject boxComlete;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Home()
    {
        // Needs a RunMenu on this same GameObject. Its ReSet brings back the main menu.
        GetComponent<RunMenu>().ReSet();
    }
}
