/*
 * Recolours the sky, buildings, clouds and sun effects by blending each material's _ColorA and
 * _ColorB between night, sunset and day palettes, according to the sun's height above this object.
 * Start reads the palette materials into a dictionary keyed by material name, palette, and A or B.
 * Update looks the colours up by fixed keys and writes the blend through ChangeMaterialColor.
 * Heights from 0 to 1 blend sunset to day, and heights from below 0 down to -1 blend night to
 * sunset. Outside that range no colour is written, so the last blend stays.
 */
using System.Collections.Generic;
using UnityEngine;

public class DayNight : MonoBehaviour
{
    /// <summary>
    /// Only the sun's world y is read, and it is measured against this object's y.
    /// </summary>
    [SerializeField] GameObject mySun;
    [SerializeField] float speed;
    /// <summary>
    /// This is recomputed each frame, and the colour bands cover -1 to 1.
    /// </summary>
    float sunHeight;
    //INIZIO ASSEGNAZIONE DEGLI OGGETTI
    [SerializeField] GameObject BackPlane;
    [SerializeField] GameObject Planet;
    [SerializeField] GameObject Background;
    [SerializeField] GameObject Build1;
    [SerializeField] GameObject Build2;
    [SerializeField] GameObject Build3;
    [SerializeField] GameObject Nuvola1;
    [SerializeField] GameObject Nuvola2;
    [SerializeField] GameObject Nuvola3;
    [SerializeField] GameObject SunBackShine;
    [SerializeField] GameObject SunBackFlare;
    [SerializeField] GameObject SunDownShine;
    [SerializeField] GameObject stelle;
    [SerializeField] GameObject SunDownFlare;
    [SerializeField] GameObject SunBackFlow;
    [SerializeField] GameObject SunDownFlow;
    [SerializeField] GameObject SunDownRing;
    /// <summary>
    /// Each palette needs one material per scene object, each with _ColorA and _ColorB properties
    /// and named to match the keys Update reads, such as BackGround, Build1 or SunDownRing. A
    /// missing name makes the dictionary lookup throw KeyNotFoundException.
    /// </summary>
    [SerializeField] Material[] mySunSet;
    [SerializeField] Material[] mySunDay;
    [SerializeField] Material[] mySunNight;
    /// <summary>
    /// Filled at runtime by Start, which Unity runs before this component's first Update.
    /// </summary>
    [SerializeField] Dictionary<string,Color> myColors= new Dictionary<string, Color>();
    /// <summary>
    /// Reads each palette's two colours once, so edits to those materials after Start do not reach
    /// the blend.
    /// </summary>
    private void Start()
    {
        // Keys join the material name, the palette, and A or B, so a sunset material named Build2
        // gives Build2SunSetA and Build2SunSetB. Indexer assignment means a repeated name
        // overwrites the earlier entry instead of throwing.
        for (int i = 0; i < mySunSet.Length; i++)
        {
            this.myColors[this.mySunSet[i].name + "SunSetA"] = this.mySunSet[i].GetColor("_ColorA");
            this.myColors[this.mySunSet[i].name + "SunSetB"] = this.mySunSet[i].GetColor("_ColorB");
        }
        for (int i = 0; i < mySunDay.Length; i++)
        {
            this.myColors[this.mySunDay[i].name + "SunDayA"] = this.mySunDay[i].GetColor("_ColorA");
            this.myColors[this.mySunDay[i].name + "SunDayB"] = this.mySunDay[i].GetColor("_ColorB");
        }
        for (int i = 0; i < mySunNight.Length; i++)
        {
            this.myColors[this.mySunNight[i].name + "SunNightA"] = this.mySunNight[i].GetColor("_ColorA");
            this.myColors[this.mySunNight[i].name + "SunNightB"] = this.mySunNight[i].GetColor("_ColorB");
        }
    }
    
    /// <summary>
    /// While the sun is inside either band, this makes 30 lookups-and-SetColor calls every frame.
    /// </summary>
    void Update()
    {
        
        // Height is measured against this object's position, not absolute world y, so moving this
        // object shifts where the day and night bands begin.
        sunHeight = mySun.transform.position.y - this.transform.position.y;
        // A height of exactly 0 takes this branch, not the night one, so it shows the pure sunset
        // colours.
        if(sunHeight >= 0 && sunHeight <= 1)
        {
            // The back glow, hidden at night, is shown again whenever the sun is in the upper band.
            SunBackFlow.SetActive(true);
            // The stars move up with the sun through the day band and are not moved in the night
            // band, so they stay where the last day-band frame left them.
            stelle.transform.localPosition = new Vector2(0,sunHeight);
            // t = 1 - sunHeight, so sunHeight 0 gives full sunset and sunHeight 1 gives full day. For
            // example, sunHeight 0.25 gives 75% sunset. Planet and BackPlane reuse the B colours of
            // BackGround and Build1.
            ChangeMaterialColor(Planet, "_ColorA", myColors["BackGroundSunSetB"], myColors["BackGroundSunDayB"], 1-sunHeight);
            ChangeMaterialColor(Background, "_ColorA", myColors["BackGroundSunSetA"], myColors["BackGroundSunDayA"], 1-sunHeight);
            ChangeMaterialColor(Background, "_ColorB", myColors["BackGroundSunSetB"], myColors["BackGroundSunDayB"], 1-sunHeight);
            ChangeMaterialColor(BackPlane, "_ColorA", myColors["Build1SunSetB"], myColors["Build1SunDayB"], 1-sunHeight);
            ChangeMaterialColor(Build1, "_ColorA", myColors["Build1SunSetA"], myColors["Build1SunDayA"], 1-sunHeight);
            ChangeMaterialColor(Build1, "_ColorB", myColors["Build1SunSetB"], myColors["Build1SunDayB"], 1-sunHeight);
            // Every remaining object gets both _ColorA and _ColorB from its own palette entries at
            // the shared rate t = 1 - sunHeight.
            ChangeMaterialColor(Build2, "_ColorA", myColors["Build2SunSetA"], myColors["Build2SunDayA"], 1-sunHeight);
            ChangeMaterialColor(Build2, "_ColorB", myColors["Build2SunSetB"], myColors["Build2SunDayB"], 1-sunHeight);
            ChangeMaterialColor(Build3, "_ColorA", myColors["Build3SunSetA"], myColors["Build3SunDayA"], 1-sunHeight);
            ChangeMaterialColor(Build3, "_ColorB", myColors["Build3SunSetB"], myColors["Build3SunDayB"], 1-sunHeight);
            ChangeMaterialColor(Nuvola1, "_ColorA", myColors["Nuvola1SunSetA"], myColors["Nuvola1SunDayA"], 1-sunHeight);
            ChangeMaterialColor(Nuvola1, "_ColorB", myColors["Nuvola1SunSetB"], myColors["Nuvola1SunDayB"], 1-sunHeight);
            ChangeMaterialColor(Nuvola2, "_ColorA", myColors["Nuvola2SunSetA"], myColors["Nuvola2SunDayA"], 1-sunHeight);
            ChangeMaterialColor(Nuvola2, "_ColorB", myColors["Nuvola2SunSetB"], myColors["Nuvola2SunDayB"], 1-sunHeight);
            ChangeMaterialColor(Nuvola3, "_ColorA", myColors["Nuvola3SunSetA"], myColors["Nuvola3SunDayA"], 1-sunHeight);
            ChangeMaterialColor(Nuvola3, "_ColorB", myColors["Nuvola3SunSetB"], myColors["Nuvola3SunDayB"], 1-sunHeight);
            ChangeMaterialColor(SunBackShine, "_ColorA", myColors["SunBackShineSunSetA"], myColors["SunBackShineSunDayA"], 1-sunHeight);
            ChangeMaterialColor(SunBackShine, "_ColorB", myColors["SunBackShineSunSetB"], myColors["SunBackShineSunDayB"], 1-sunHeight);
            ChangeMaterialColor(SunDownShine, "_ColorA", myColors["SunDownShineSunSetA"], myColors["SunDownShineSunDayA"], 1-sunHeight);
            ChangeMaterialColor(SunDownShine, "_ColorB", myColors["SunDownShineSunSetB"], myColors["SunDownShineSunDayB"], 1-sunHeight);
            ChangeMaterialColor(SunDownFlare, "_ColorA", myColors["SunDownFlareSunSetA"], myColors["SunDownFlareSunDayA"], 1-sunHeight);
            ChangeMaterialColor(SunDownFlare, "_ColorB", myColors["SunDownFlareSunSetB"], myColors["SunDownFlareSunDayB"], 1-sunHeight);
            ChangeMaterialColor(SunBackFlow, "_ColorA", myColors["SunBackFlowSunSetA"], myColors["SunBackFlowSunDayA"], 1-sunHeight);
            ChangeMaterialColor(SunBackFlow, "_ColorB", myColors["SunBackFlowSunSetB"], myColors["SunBackFlowSunDayB"], 1-sunHeight);
            ChangeMaterialColor(SunBackFlare, "_ColorA", myColors["SunBackFlareSunSetA"], myColors["SunBackFlareSunDayA"], 1-sunHeight);
            ChangeMaterialColor(SunBackFlare, "_ColorB", myColors["SunBackFlareSunSetB"], myColors["SunBackFlareSunDayB"], 1-sunHeight);
            // Doubled rate: at sunHeight 0.75, t is 0.5. Since Lerp clamps t, this stays fully at
            // sunset colour for any sunHeight at or below 0.5.
            ChangeMaterialColor(SunDownFlow, "_ColorA", myColors["SunDownFlowSunSetA"], myColors["SunDownFlowSunDayA"], (1-sunHeight)*2);
            ChangeMaterialColor(SunDownFlow, "_ColorB", myColors["SunDownFlowSunSetB"], myColors["SunDownFlowSunDayB"], (1-sunHeight)*2);
            ChangeMaterialColor(SunDownRing, "_ColorA", myColors["SunDownRingSunSetA"], myColors["SunDownRingSunDayA"], 1-sunHeight);
            ChangeMaterialColor(SunDownRing, "_ColorB", myColors["SunDownRingSunSetB"], myColors["SunDownRingSunDayB"], 1-sunHeight);
        }

        // Here col1 is night and col2 is sunset, so t grows as the sun sinks further below this
        // object.
        if (sunHeight < 0 && sunHeight >= -1)
        {
            // The glow is hidden below the horizon, but its colours are still written so its
            // material keeps tracking the height while the object is inactive.
            SunBackFlow.SetActive(false);
            // t = -sunHeight, so sunHeight -1 gives full night and sunHeight 0 gives sunset. For
            // example, sunHeight -0.4 gives 40% night.
            ChangeMaterialColor(Planet, "_ColorA", myColors["BackGroundSunNightB"], myColors["BackGroundSunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Background, "_ColorA", myColors["BackGroundSunNightA"], myColors["BackGroundSunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Background, "_ColorB", myColors["BackGroundSunNightB"], myColors["BackGroundSunSetB"], -1 * sunHeight);
            ChangeMaterialColor(BackPlane, "_ColorA", myColors["Build1SunNightB"], myColors["Build1SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Build1, "_ColorA", myColors["Build1SunNightA"], myColors["Build1SunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Build1, "_ColorB", myColors["Build1SunNightB"], myColors["Build1SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Build2, "_ColorA", myColors["Build2SunNightA"], myColors["Build2SunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Build2, "_ColorB", myColors["Build2SunNightB"], myColors["Build2SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Build3, "_ColorA", myColors["Build3SunNightA"], myColors["Build3SunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Build3, "_ColorB", myColors["Build3SunNightB"], myColors["Build3SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Nuvola1, "_ColorA", myColors["Nuvola1SunNightA"], myColors["Nuvola1SunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Nuvola1, "_ColorB", myColors["Nuvola1SunNightB"], myColors["Nuvola1SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Nuvola2, "_ColorA", myColors["Nuvola2SunNightA"], myColors["Nuvola2SunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Nuvola2, "_ColorB", myColors["Nuvola2SunNightB"], myColors["Nuvola2SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(Nuvola3, "_ColorA", myColors["Nuvola3SunNightA"], myColors["Nuvola3SunSetA"], -1 * sunHeight);
            ChangeMaterialColor(Nuvola3, "_ColorB", myColors["Nuvola3SunNightB"], myColors["Nuvola3SunSetB"], -1 * sunHeight);
            ChangeMaterialColor(SunBackShine, "_ColorA", myColors["SunBackShineSunNightA"], myColors["SunBackShineSunSetA"], -1 * sunHeight);
            ChangeMaterialColor(SunBackShine, "_ColorB", myColors["SunBackShineSunNightB"], myColors["SunBackShineSunSetB"], -1 * sunHeight);
            ChangeMaterialColor(SunDownShine, "_ColorA", myColors["SunDownShineSunNightA"], myColors["SunDownShineSunSetA"], -1 * sunHeight);
            ChangeMaterialColor(SunDownShine, "_ColorB", myColors["SunDownShineSunNightB"], myColors["SunDownShineSunSetB"], -1 * sunHeight);
            // Doubled rate: fully night from sunHeight -0.5 downward.
            ChangeMaterialColor(SunDownFlare, "_ColorA", myColors["SunDownFlareSunNightA"], myColors["SunDownFlareSunSetA"], -1 * sunHeight*2);
            ChangeMaterialColor(SunDownFlare, "_ColorB", myColors["SunDownFlareSunNightB"], myColors["SunDownFlareSunSetB"], -1 * sunHeight*2);
            ChangeMaterialColor(SunBackFlow, "_ColorA", myColors["SunBackFlowSunNightA"], myColors["SunBackFlowSunSetA"], -1 * sunHeight);
            ChangeMaterialColor(SunBackFlow, "_ColorB", myColors["SunBackFlowSunNightB"], myColors["SunBackFlowSunSetB"], -1 * sunHeight);
            ChangeMaterialColor(SunBackFlare, "_ColorA", myColors["SunBackFlareSunNightA"], myColors["SunBackFlareSunSetA"], -1 * sunHeight);
            ChangeMaterialColor(SunBackFlare, "_ColorB", myColors["SunBackFlareSunNightB"], myColors["SunBackFlareSunSetB"], -1 * sunHeight);
            // Unlike the day band, SunDownFlow blends at the normal rate here.
            ChangeMaterialColor(SunDownFlow, "_ColorA", myColors["SunDownFlowSunNightA"], myColors["SunDownFlowSunSetA"], -1 * sunHeight);
            ChangeMaterialColor(SunDownFlow, "_ColorB", myColors["SunDownFlowSunNightB"], myColors["SunDownFlowSunSetB"], -1 * sunHeight);
            // Doubled rate: fully night from sunHeight -0.5 downward.
            ChangeMaterialColor(SunDownRing, "_ColorA", myColors["SunDownRingSunNightA"], myColors["SunDownRingSunSetA"], -1*sunHeight*2);
            ChangeMaterialColor(SunDownRing, "_ColorB", myColors["SunDownRingSunNightB"], myColors["SunDownRingSunSetB"], -1*sunHeight*2);
        }
    }
    /// <summary>
    /// Lerp(col2, col1, t) returns col2 at t 0 and col1 at t 1, with t clamped to the range 0 to 1,
    /// so callers pass as col1 the colour they want at the larger t.
    /// </summary>
    void ChangeMaterialColor(GameObject ob, string colorKey, Color col1, Color col2, float t)
    {       
        // Renderer.material returns a per-renderer instance, so the change affects only this
        // object and not other users of its shared material.
        ob.GetComponent<Renderer>().material.SetColor(colorKey, Color.Lerp( col2,col1, t));
    }
}
