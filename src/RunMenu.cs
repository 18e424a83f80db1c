/*
 * Runs the end of a run and the menus around it. While the game is started and conta has fallen to
 * zero, Update hides the run menu, cancels any power and shows the end menu. It then records quest
 * progress once and drains a three-second restart timer. When the timer reaches 3, it stops the
 * game, shows the last menu, updates the record, resets finished quests and saves coins. A
 * rewarded ad can hold the timer and continue the run through ReStartGame. ReSet clears the state
 * for the next run.
 */
using UnityEngine.UI;
using UnityEngine.Advertisements;
using TMPro;
using UnityEngine;

public class RunMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject mainMenu;

    [SerializeField]
    private GameObject menuRun; //pause e punteggio
    [SerializeField]
    private GameObject menuEnd; // numero cervelli
    [SerializeField]
    private GameObject menuPause;

    [SerializeField]
    private GameObject lastMenu;

    [SerializeField]
    private GameObject myPlatformGenerator;
    [SerializeField]
    private Image restartBackground;
    
    private GameController myGameController;

    private float time;
    private bool timeCompletato;

    private bool myshowad;

    private QuestManager myQuestManager;

    private bool giaRestartGameFatto;

    [SerializeField]
    private TextMeshProUGUI record;
    [SerializeField]
    private TextMeshProUGUI score;

    // Start is called before the first frame update
    void Start()
    {
        myGameController = GetComponent<GameController>();
        myQuestManager = GetComponent<QuestManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (myGameController.inizia)
        {
            if (myGameController.conta <= 0)
            {
                // After one continue has been used, time jumps to 3, so the end is finalized on
                // this same frame and only one continue is offered per run.
                if (giaRestartGameFatto)
                {
                    time = 3f;
                }
                SetMenuRun(false);
                // A power still running ends with the crowd.
                myGameController.AnnullaPower();



                if (!timeCompletato)
                {
                    SetMenuEnd(true);
                }


                // myshowad makes the quest block run once per end. ReStartGame leaves it set, so a
                // second end in the same run skips the block, and only ReSet clears it.
                if (!myshowad)
                {
                    // For each of the three quests, a completed quest passes its key to
                    // CheckStatoVariabiliPlayerPrefb, and an unfinished one passes its key and
                    // itself to SetCheckStatoVariabiliPlayerPrefb.
                    if (myQuestManager.myQuest1.Completato())
                    {
                        myQuestManager.CheckStatoVariabiliPlayerPrefb(myQuestManager.myQuest1.GetKeyQuest());
                    }
                    else
                    {
                        myQuestManager.SetCheckStatoVariabiliPlayerPrefb(myQuestManager.myQuest1.GetKeyQuest(), myQuestManager.myQuest1);
                    }
                    if (myQuestManager.myQuest2.Completato())
                    {
                        myQuestManager.CheckStatoVariabiliPlayerPrefb(myQuestManager.myQuest2.GetKeyQuest());
                    }
                    else
                    {
                        myQuestManager.SetCheckStatoVariabiliPlayerPrefb(myQuestManager.myQuest2.GetKeyQuest(), myQuestManager.myQuest2);
                    }
                    if (myQuestManager.myQuest3.Completato())
                    {
                        myQuestManager.CheckStatoVariabiliPlayerPrefb(myQuestManager.myQuest3.GetKeyQuest());
                    }
                    else
                    {
                        myQuestManager.SetCheckStatoVariabiliPlayerPrefb(myQuestManager.myQuest3.GetKeyQuest(), myQuestManager.myQuest3);
                    }

                    myshowad = true;
                }

                // time advances only while conta is zero or below. When ShowAd has set it to -100,
                // it stays far below 3 for the length of the ad.
                time += Time.deltaTime;

                // The fill drains from 1 to 0 over three seconds, so time 0 gives 1 and time 1.5
                // gives 0.5.
                restartBackground.fillAmount = 1 - time / (3);
                
            }


            // timeCompletato makes this block run only once until ReSet clears it.
            if(!timeCompletato && time >= 3)
            {
                myGameController.speed = 0;
                timeCompletato = true;
                menuEnd.SetActive(false);
                myGameController.ReSet();
                lastMenu.SetActive(true);
                myGameController.inizia = false;
                record.text = "Last Record : " + PlayerPrefs.GetInt("record", 0);
                // Only a strictly higher score replaces the record. With a record of 120, a score
                // of 150 shows "New Record : 150" and is saved, while a score of 120 shows "Score
                // : 120". The record line above still shows the old value.
                if(myGameController.contaCervelli > PlayerPrefs.GetInt("record", 0)){
                    score.text = "New Record : " + myGameController.contaCervelli;
                    PlayerPrefs.SetInt("record", myGameController.contaCervelli);
                }else{
                    score.text = "Score : " + myGameController.contaCervelli;
                }
                // Each completed quest has its questNum PlayerPrefs entry set back to 0.
                if (GetComponent<QuestManager>().quest1Completato)
                {
                    PlayerPrefs.SetInt("questNum1", 0);
                }
                if (GetComponent<QuestManager>().quest2Completato)
                {
                    PlayerPrefs.SetInt("questNum2", 0);
                }
                if (GetComponent<QuestManager>().quest3Completato)
                {
                    PlayerPrefs.SetInt("questNum3", 0);
                }
                myGameController.SaveCoin();
                
            }
        }
    }

    public void ReStartGame()
    {

        myGameController.NewCloneNoClone();
        SetMenuEnd(false);
        SetMenuRun(true);
        giaRestartGameFatto = true;
    }

    public void PauseButton()
    {
        // A timeScale of 0 also sets Time.deltaTime to zero, so the restart countdown freezes
        // while paused.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            menuPause.SetActive(false);
            menuRun.SetActive(true);
        }
        else
        {
            Time.timeScale = 0f;
            menuRun.SetActive(false);
            menuPause.SetActive(true);
        }
    }

    public void SetMenuRun(bool b)
    {
        menuRun.SetActive(b);
    }

    public void Inizia() {
        menuRun.SetActive(true);
        mainMenu.SetActive(false);
        myPlatformGenerator.SetActive(true);
    }

    /// <summary>
    /// MyLastMenu.Home calls this to return from the last menu to the main menu with the flags and
    /// timer cleared.
    /// </summary>
    public void ReSet()
    {
        timeCompletato = false;
        giaRestartGameFatto = false;
        myshowad = false;
        menuRun.SetActive(false);
        lastMenu.SetActive(false);
        mainMenu.SetActive(true);
        myPlatformGenerator.GetComponent<PlatformGenerator>().ReSet();
        time = 0;
    }

    public void SetMenuEnd(bool b)
    {
        menuEnd.SetActive(b);
    }

    public void ShowAd()
    {
        // If no ad is ready, nothing happens and the countdown goes on.
        if (Advertisement.IsReady())
        {
            time = -100;
            var options = new ShowOptions { resultCallback = HandleAdResult };

            Advertisement.Show("rewardedVideo", options);
        }

    }

    void HandleAdResult(ShowResult result)
    {
        switch (result)
        {
            // A finished ad continues the run. A skipped or failed ad sets time to 3, which ends
            // the run on the next frame.
            case ShowResult.Finished:

                ReStartGame();

                break;

            case ShowResult.Skipped:
                time = 3;
                break;

            case ShowResult.Failed:
                time = 3;
                break;
        }
    }
}
