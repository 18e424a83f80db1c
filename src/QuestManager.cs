/*
 * Picks three missions by number, saves those numbers in PlayerPrefs, builds a Quest for each and
 * shows their text in the pause menu. Start assigns the numbers and loads the quests. Update
 * latches each quest's completion once and, only while the game is paused, refreshes the progress
 * bars. Other code reports progress through AumentaStatoAttuale. Numbers 1 to 8 map to fixed keys
 * and targets; any other number gives a placeholder whose slot is cleared so it gets a new number
 * next start.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour {
    
    private XmlReader myXmlReader;

    public Quest myQuest1, myQuest2, myQuest3;     //Definisco le missioni

    /// <summary>
    /// Update sets these to true when the matching quest reports completion; nothing in this class
    /// sets them back to false.
    /// </summary>
    public bool quest1Completato = false, quest2Completato = false, quest3Completato = false;

    private PauseMenu myPauseMenu;

    private int missionNumber;

    /// <summary>
    /// Local copies of the assigned mission numbers; 0 means that slot needs no more completion
    /// checks in Update.
    /// </summary>
    private int questNum1, questNum2, questNum3;

    private GameController myGameController;

	// Use this for initialization
	void Start () {
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        myXmlReader = GetComponent<XmlReader>();
        myPauseMenu = GetComponent<PauseMenu>();

        // The counter is written as 1 on every start, so the read below always yields 1 and
        // numbering begins there.
        PlayerPrefs.SetInt("missionNumber", 1);
        missionNumber = PlayerPrefs.GetInt("missionNumber", 1);

        #region SELEZIONE MISSIONI

        //Missione 1
        if (PlayerPrefs.GetInt("questNum1", 0) == 0)
        {
            // Only an empty slot (0) takes a number; on a first run all three slots are empty and
            // get 1, 2 and 3 in order, with the counter saved after each.
            PlayerPrefs.SetInt("questNum1", missionNumber);
            missionNumber++;
            PlayerPrefs.SetInt("missionNumber", missionNumber);
        }

        //Missione 2
        if (PlayerPrefs.GetInt("questNum2", 0) == 0)
        {
            Debug.Log(missionNumber);
            PlayerPrefs.SetInt("questNum2", missionNumber);
            missionNumber++;
            PlayerPrefs.SetInt("missionNumber", missionNumber);
        }

        //Missione 3
        if (PlayerPrefs.GetInt("questNum3", 0) == 0)
        {
            PlayerPrefs.SetInt("questNum3", missionNumber);
            missionNumber++;
            PlayerPrefs.SetInt("missionNumber", missionNumber);
        }
        #endregion

        //Carico Le missioni
        myQuest1 = Missione(PlayerPrefs.GetInt("questNum1", 0));
        myQuest2 = Missione(PlayerPrefs.GetInt("questNum2", 0));
        myQuest3 = Missione(PlayerPrefs.GetInt("questNum3", 0));

        //Setto il testo delle missioni
        myPauseMenu.mission1.text = myXmlReader.GetLanguageString("English", myQuest1.GetKeyQuest());
        myPauseMenu.mission2.text = myXmlReader.GetLanguageString("English", myQuest2.GetKeyQuest());
        myPauseMenu.mission3.text = myXmlReader.GetLanguageString("English", myQuest3.GetKeyQuest());

        //Setto i nUmeri per il passaggio di missioni
        questNum1 = PlayerPrefs.GetInt("questNum1", 0);
        questNum2 = PlayerPrefs.GetInt("questNum2", 0);
        questNum3 = PlayerPrefs.GetInt("questNum3", 0);

        //setto missione a 0
        if (myQuest1.GetKeyQuest() == "null")
        {
            // A "null" key means the number had no mission, so the slot is cleared and the next
            // Start assigns it again.
            PlayerPrefs.SetInt("questNum1", 0);
        }

        //setto missione a 0
        if (myQuest2.GetKeyQuest() == "null")
        {
            PlayerPrefs.SetInt("questNum2", 0);
        }

        //setto missione a 0
        if (myQuest3.GetKeyQuest() == "null")
        {
            PlayerPrefs.SetInt("questNum3", 0);
        }
    }

    // Update is called once per frame
    void Update() {
        // The >= 1 guard makes each completion fire once, because handling it sets the number to 0
        // and later frames skip the check.
        if (questNum1 >= 1)
        {
            //Missione 1
            if (myQuest1.Completato())
            {
                quest1Completato = true;
                questNum1 = 0;
            }
        }

        if (questNum2 >= 1)
        {
            //Missione 2
            if (myQuest2.Completato())
            {
                quest2Completato = true;
                questNum2 = 0;
            }
        }

        if (questNum3 >= 1)
        {
            //Missione 3
            if (myQuest3.Completato())
            {
                quest3Completato = true;
                questNum3 = 0;
            }
        }

        //Aggiorno i valori della barra missioni
        if (Time.timeScale == 0)
        {
            // Bars refresh only while time is stopped, that is while paused. Fill is current over
            // required, so 5 of 20 gives 0.25. Every target from Missione is 10 or 20, so the
            // divisor is never zero.
            myPauseMenu.barText1.text = myQuest1.GetStatoAttuale() + " / " + myQuest1.GetStatoRichiesto();
            myPauseMenu.barImage1.fillAmount = (float)myQuest1.GetStatoAttuale() / myQuest1.GetStatoRichiesto();
            myPauseMenu.barText2.text = myQuest2.GetStatoAttuale() + " / " + myQuest2.GetStatoRichiesto();
            myPauseMenu.barImage2.fillAmount = (float)myQuest2.GetStatoAttuale() / myQuest2.GetStatoRichiesto();
            myPauseMenu.barText3.text = myQuest3.GetStatoAttuale() + " / " + myQuest3.GetStatoRichiesto();
            myPauseMenu.barImage3.fillAmount = (float)myQuest3.GetStatoAttuale() / myQuest3.GetStatoRichiesto();
        }
    }

    /// <summary>
    /// Adds i to every unfinished quest whose key matches, so one call can advance several slots if
    /// they share a key.
    /// </summary>
    public void AumentaStatoAttuale (string key, int i)
    {
        //Aumento di i quando la chiave passata combacia con la chiave della missione
        if (myQuest1.Completato() == false)
        {
            if (myQuest1.KeyVerification(key))
            {
                myQuest1.AumentaStato(i);
            }
        }

        if (myQuest2.Completato() == false)
        {
            if (myQuest2.KeyVerification(key))
            {
                myQuest2.AumentaStato(i);
            }
        }

        if (myQuest3.Completato() == false)
        {
            if (myQuest3.KeyVerification(key))
            {
                myQuest3.AumentaStato(i);
            }
        }
    }

    /// <summary>
    /// Resets the saved coin total to 0 when given its key and ignores any other key.
    /// </summary>
    public void CheckStatoVariabiliPlayerPrefb(string k)
    {
        if (k == "KeyCoinSumAll" )
        {
            PlayerPrefs.SetInt("KeyCoinSumAll", 0);
        }
    }

    /// <summary>
    /// Saves the quest's progress under KeyCoinSumAll, which Missione reads back as mission 1's
    /// starting progress, so that count carries across sessions.
    /// </summary>
    public void SetCheckStatoVariabiliPlayerPrefb(string k, Quest myQuest)
    {
        if (k == "KeyCoinSumAll")
        {
            PlayerPrefs.SetInt("KeyCoinSumAll", myQuest.GetStatoAttuale());
        }
    }

    /// <summary>
    /// Builds a new Quest for a mission number; only mission 1 resumes from saved progress, and the
    /// rest start at 0.
    /// </summary>
    private Quest Missione (int numero)
    {
        switch (numero)
        {
            //AlmenoCoin
            case 1:
                return new Quest(string.Empty, "KeyCoinSumAll", PlayerPrefs.GetInt("KeyCoinSumAll", 0), 20);
            //AlmenoGelato
            case 2:
                return new Quest(string.Empty, "KeyTransformIntoCoinsAll", 0 , 20);
            //CoinDaOnde
            case 3:
                return new Quest(string.Empty, "KeyCoinSum", 0, 10);
            //SeiUnBastardo
            case 4:
                return new Quest(string.Empty, "KeyTransformIntoCoins", 0, 10);
            //AlmenoGentaglia
            case 5:
                return new Quest(string.Empty, "KeyMangiaCiviliAll", 0, 10);
            //GentagliaDaOnde
            case 6:
                return new Quest(string.Empty, "KeyMangiaCivili", 0, 10);
            //SaliAllora
            case 7:
                return new Quest(string.Empty, "KeyCreaOnda", 0, 10);
            //PuntiRaccolti
            case 8:
                return new Quest(string.Empty, "KeyTotalBabyScore", 0, 10);
            // Unknown numbers, 0 among them, give the "null" key that Start checks for.
            default:
                return new Quest(string.Empty, "null", 0, 10);
        }
    }


}
