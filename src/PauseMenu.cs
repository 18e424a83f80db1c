using TMPro;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Holds the UI for three missions, each with a label, a progress text and a fill bar. All of them
/// are filled in elsewhere.
/// </summary>
public class PauseMenu : MonoBehaviour
{

    public TextMeshProUGUI mission1;
    public TextMeshProUGUI mission2;
    public TextMeshProUGUI mission3;
    public TextMeshProUGUI barText1;
    public TextMeshProUGUI barText2;
    public TextMeshProUGUI barText3;
    public Image barImage1;
    public Image barImage2;
    public Image barImage3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
