/*
 * Creates NumberOfNPC objects at start, each showing a large yellow "@". SpawnType 0 gives each
 * one a TextMeshPro component, and any other value gives a legacy TextMesh drawn with TheFont.
 */
namespace TMPro.Examples
{
    public class Benchmark03 : UnityEngine.MonoBehaviour
    {
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        public UnityEngine.Font TheFont;


        void Awake()
        {
        }

    
        // Start is called before the first frame update
        void Start()
        {
            // Every object is placed at the origin, so they overlap exactly; with the default of
            // 12 that is 12 stacked glyphs.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    // Text Mesh Pro Implementation
                    UnityEngine.GameObject go = new UnityEngine.GameObject();
                    go.transform.position = new UnityEngine.Vector3(0, 0, 0);
                   
                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    // Color32 with 255, 255, 0, 255 is opaque yellow, the same in both branches.
                    text.color = new UnityEngine.Color32(255, 255, 0, 255);
                }
                else
                {
                    // Legacy Text Implementation
                    UnityEngine.GameObject go = new UnityEngine.GameObject();
                    go.transform.position = new UnityEngine.Vector3(0, 0, 0);
              
                    UnityEngine.TextMesh text = go.AddComponent<UnityEngine.TextMesh>();
                    // This branch needs TheFont assigned, because its material goes to the
                    // renderer before the font itself is set.
                    text.GetComponent<UnityEngine.Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;
                    text.anchor = UnityEngine.TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new UnityEngine.Color32(255, 255, 0, 255);
                    text.text = "@";
                }
            }
        }
    }
}
