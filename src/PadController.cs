using UnityEngine;

public class PadController : MonoBehaviour
{
    /// <summary>
    /// True while the pad is held. Tornado reads it each frame to decide whether to rise or fall.
    /// </summary>
    public bool downTouch;
    
    // Start is called before the first frame update
    void Start()
    {
        downTouch = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DownTouch()
    {
        downTouch = true;
    }

    public void DownTouchUp()
    {
        downTouch = false;
    }
}
