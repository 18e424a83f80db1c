/*
 * Shows the player's saved coins, gems and xp on the main menu and handles its buttons. Each frame
 * Update reads the values from a dictionary taken from the DataSave component on the object tagged
 * GameController2. The navigation buttons play the "tic" sound and slide one container sideways so
 * that one of three panels is in view. The card panel also has sub-panels that swap with a
 * categories list. Inizia shows a loading image and loads the scene "first".
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject boxConteiner;
    [SerializeField]
    private GameObject categorie;
    [SerializeField]
    private GameObject caps;
    [SerializeField]
    private GameObject powers;
    [SerializeField]
    private GameObject objects;

    public Text coins;
    public Text gems;
    public TextMeshProUGUI xp;
    public int xpNum;

    public Dictionary<string, string> myDictionary;

    private System.DateTime myDateTime;
    private System.TimeSpan myTimeSpan;
    [SerializeField]
    private Text internrtconnecion;

    [SerializeField]
    private GameObject loadingImage;

    [SerializeField]
    private GameObject adButton;

    void Start()
    {

        if (PlayerPrefs.GetInt("ad", 0) == 0)
        {
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // verifico se il player non è stato creato 
        if (GameObject.FindGameObjectWithTag("GameController2").GetComponent<DataSave>().first && myDictionary == null)
        {
            // The dictionary is fetched only when DataSave's first flag is set and no dictionary
            // is held yet, so later frames skip the lookup. UpdateDictionary fetches it again on
            // demand.
            myDictionary = GameObject.FindGameObjectWithTag("GameController2").GetComponent<DataSave>().myDictionary;
            // A negative balance is set to zero and saved at once, so "-50" is stored as "0".
            if (Convert.ToInt32(myDictionary["coins"]) < 0)
            {
                myDictionary["coins"] = "0";
                SaveLoadManager.SavePlayer(myDictionary);
            }
        }

        // The format "#,###0" groups thousands, so 12500 shows as "12,500" and 0 as "0". The
        // separator follows the current culture.
        coins.text = String.Format("{0:#,###0}", Convert.ToInt32(myDictionary["coins"]));
        gems.text = myDictionary["gems"];
        xp.text = myDictionary["xp"];
        // Convert.ToInt32 throws if the stored xp text is not a number.
        xpNum = Convert.ToInt32(myDictionary["xp"]);
    }

    public void UpdateDictionary()
    {
        myDictionary = GameObject.FindGameObjectWithTag("GameController2").GetComponent<DataSave>().myDictionary;
    }

    public void Inizia()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        loadingImage.SetActive(true);
        SceneManager.LoadScene("first");
    }

    public void PlayBox()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        // Offsets 0, 800 and 1600 on the container show the play, card and shop panels.
        boxConteiner.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void CardBox()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        // Opening the card panel always starts from the categories list, with the caps, powers and
        // objects sub-panels hidden.
        boxConteiner.transform.localPosition = new Vector3(800, 0, 0);
        caps.SetActive(false);
        categorie.SetActive(true);
        powers.SetActive(false);
        objects.SetActive(false);
    }

    public void ShopBox()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        boxConteiner.transform.localPosition = new Vector3(1600, 0, 0);
    }

    /// <summary>
    /// Each sub-panel button hides the categories list and shows only its own panel. CardBox
    /// restores the list.
    /// </summary>
    public void CapsButton()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        categorie.SetActive(false);
        caps.SetActive(true);
    }

    public void PowersButton()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        categorie.SetActive(false);
        powers.SetActive(true);
    }

    public void ObjectsButton()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        categorie.SetActive(false);
        objects.SetActive(true);
    }



    // salvo nelle preferenze che il bottone della pubblicità è stato premuto
    public void AdButton()
    {
        // Start compares this same "ad" key with 0.
        PlayerPrefs.SetInt("ad", 1);
    }


}
