/*
 * Runs one play session. Inizia spends one stored use of each bonus counter, spawns the first
 * clone and lets Update run. Each frame Update picks a leading clone, drops destroyed clones from
 * the array, speeds up, moves this object right and, every second frame, spaces the clones behind
 * it. The clones live in the 100-slot cloni array with conta as the count of filled slots;
 * NewClone, NewCloneNoClone, CreaMosnter and OrdinamentoVettore append to it or compact it.
 * CreaPower and AnnullaPower switch the power string, and Update calls AnnullaPower once a power
 * has run past ten seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    [SerializeField]
     float startSpeed;
    /// <summary>
    /// Current scroll speed; Inizia sets it from startSpeed and Update keeps raising it, and the
    /// platform and obstacle spawners read it to choose gaps, sizes and bomb counts.
    /// </summary>
    public float speed;

    public int cloneSortLayer;

    [SerializeField]
    GameObject clone;
    public GameObject tornado;
    GameObject ufo;
    
    [SerializeField]
    GameObject monster;
    int monsterConta;
    
    public float distanceBitweenClone;

    /// <summary>
    /// Clones in play order: ClonePosition keeps slot 0 just behind this object and spaces each
    /// later slot behind the one before it. Only slots below conta are read.
    /// </summary>
    public GameObject[] cloni;
    public int conta = 0;


    /// <summary>
    /// The grounded clone standing highest, as chosen in Update; ground mirrors its grounded flag,
    /// and PlatformGenerator lays flat, gapless platforms while it is null.
    /// </summary>
    public GameObject cloneManager;

    /// <summary>
    /// "Clone" means no power is active; any other value makes Update count powerTime toward
    /// powerMaxTime.
    /// </summary>
    public string power = "Clone";
    float powerTime;
    float powerMaxTime = 10f;

    float jumpPosition;
    float floatStartPosition;
    float floatPosition;

    public bool ground;

    public string day = "";

    [SerializeField]
    Text cloneWave;
    [SerializeField]
    Text coin;
    int coinConta=0;
    [SerializeField]
    Text brainEated;
    public int contaCervelli;


    PadController myPadController;

 

    public float lenth = 0;
    public float yAsis=0;

    bool myFrame;

    int civilGroup;
    int babyDouble;
    int BonusTimer;
    public int BombCoin;
    public int CarCoin;

    public bool inizia = false;

    Vector3 myStartPosition;

    // Start is called before the first frame update
    void Start()
    {
       myStartPosition= transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (inizia)
        {

            // The leader is re-chosen on a pad down touch, when there is none, or when it is not
            // slot 0. Slot 0 is taken first if it is grounded, then any grounded clone standing
            // higher replaces it; when slot 0 is not grounded, cManager keeps its value from an
            // earlier frame.
            if (myPadController.downTouch||!cloneManager|| cloneManager != cloni[0])
            {
                if (cloni[0] && cloni[0].GetComponent<CloneBehaviour>().grounded)
                {
                    cManager = cloni[0];
                }

                // Large groups are only sampled: stride 1 under 10 clones, 2 from 10 to 17, 3 from
                // 18 on. With conta 20 the loop checks slots 0, 3, 6, 9, 12, 15 and 18.
                while (contaI < conta)
                {
                    if (cloni[contaI])
                        if (cManager)
                            if (cloni[contaI].GetComponent<CloneBehaviour>().grounded)
                                if (cManager.transform.position.y < cloni[contaI].transform.position.y)
                                {
                                    cManager = cloni[contaI];
                                }
                    if (conta < 10)
                        contaI++;
                    if (conta >= 10 && conta < 18)
                        contaI += 2;
                    if (conta >= 18)
                        contaI += 3;
                }
                // contaI is a field, so it must be zeroed here for the next scan to start at slot
                // 0.
                contaI = 0;
                cloneManager = cManager;
            }

            // Compacts the array before ClonePosition reads neighbouring slots, so destroyed
            // clones leave no null gaps.
            ControlloCloni();

            if (cloneManager)
            {
                ground = cloneManager.GetComponent<CloneBehaviour>().grounded;
            }
           
            //lento spuntamneto velocita
            speed += speed * Time.deltaTime * 0.0075f;

            // speed has just grown in proportion to itself, about 0.75% per second, so it doubles
            // in roughly 92 seconds; the object then moves right by speed times deltaTime.
            transform.position = new Vector3(transform.position.x + speed * Time.deltaTime ,transform.position.y, transform.position.z);

            // The clones share 4 units of spacing, so 8 clones sit 0.5 apart. With conta at 0 the
            // float division gives infinity rather than throwing.
            distanceBitweenClone = 4f / conta;

            if (myFrame)
            {
                myFrame = false;
                ClonePosition();
            }
            else
            {
                myFrame = true;
            }

            // powerTime is reset only in AnnullaPower, so a power lasts just over powerMaxTime of
            // active frames.
            if (power != "Clone")
            {
                powerTime += Time.deltaTime;
                if (powerTime > powerMaxTime)
                {
                    AnnullaPower();
                }
            }

        }
        
    }
    /// <summary>
    /// Kept between frames: cManager holds the last candidate leader and contaI the scan index.
    /// </summary>
    GameObject cManager;
    int contaI;

    /// <summary>
    /// Starts a run. Each stored bonus counter is read into a field, then the stored value is
    /// lowered by one when positive: a stored 2 gives this run a field value of 2 and leaves 1 for
    /// the next run.
    /// </summary>
    public  void Inizia()
    {
        inizia = true;
        

        civilGroup = PlayerPrefs.GetInt("CivilGroup", 0);
        babyDouble = PlayerPrefs.GetInt("BabyDouble", 0);
        BonusTimer = PlayerPrefs.GetInt("Bonus", 0);
        BombCoin = PlayerPrefs.GetInt("BombCoin", 0);
        CarCoin = PlayerPrefs.GetInt("CarCoin", 0);

        if (civilGroup > 0)
        {
            PlayerPrefs.SetInt("CivilGroup", civilGroup - 1);
        }
        if (babyDouble > 0)
        {
            PlayerPrefs.SetInt("BabyDouble", babyDouble - 1);

        }
        if (BonusTimer > 0)
        {

            PlayerPrefs.SetInt("Bonus", BonusTimer - 1);

        }
        if (BombCoin > 0)
        {
            PlayerPrefs.SetInt("BombCoin", BombCoin - 1);
        }
        if (CarCoin > 0)
        {

            PlayerPrefs.SetInt("CarCoin", CarCoin - 1);

        }

        // The pad is looked up here rather than in Start, so Update must not run before Inizia;
        // the inizia flag guards that.
        myPadController = GameObject.FindGameObjectWithTag("PadController").GetComponent<PadController>();

        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        // A fresh 100-slot array replaces the clones referenced from any earlier run.
        cloni = new GameObject[100];
        coinConta = 0;
        contaCervelli = 0;

        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("bubble");
        cloni[conta] = Instantiate(clone, transform.position, transform.rotation);

        cloneManager = null;

        conta += 1;
        contaCervelli += 1;
        cloneWave.text = "x " + conta.ToString();
        brainEated.text = "x " + contaCervelli.ToString();
        coin.text = "x " + coinConta.ToString();

        lenth = 30f;
       

        // The prefabs are loaded so that CreaPower has something to instantiate; CreaPower then
        // overwrites these fields with the spawned instances.
        tornado = Resources.Load("Tornado") as GameObject;
        ufo = Resources.Load("Ufo") as GameObject;

        GetComponent<RunMenu>().Inizia();

        speed = startSpeed;
       
    }

    /// <summary>
    /// Stops Update and returns this object and the shadow bounds to their start values; speed, the
    /// clones and conta stay as they are until Inizia.
    /// </summary>
    public void ReSet()
    {
        inizia = false;

        yAsis = 0;
        lenth = 30f;
        transform.position = myStartPosition;

    }

    /// <summary>
    /// Runs on alternate frames. Slot 0 moves 1 unit per second toward a gap of 1 to 1.05 behind
    /// this object. At a gap of 1.2 only the first step applies and moves it right, and at 0.9 only
    /// the second moves it left. Between those values both steps apply and roughly cancel. Only
    /// grounded clones with movePermition move.
    /// </summary>
    void ClonePosition()
    {
        if (cloni[0] != null)
            if (cloni[0].GetComponent<CloneBehaviour>().movePermition && cloni[0].GetComponent<CloneBehaviour>().grounded)
            {
                if (transform.position.x - cloni[0].transform.position.x > 1)
                {
                    cloni[0].transform.position =
                        cloni[0].transform.position +
                        new Vector3(Time.deltaTime * 1, 0, 0);
                }
            }
        if (cloni[0] != null)
            if (cloni[0].GetComponent<CloneBehaviour>().movePermition && cloni[0].GetComponent<CloneBehaviour>().grounded)
            {
                if (transform.position.x - cloni[0].transform.position.x < 1.05f)
                {
                    cloni[0].transform.position =
                        cloni[0].transform.position -
                        new Vector3(Time.deltaTime * 1, 0, 0);
                }
            }
        // Each follower moves right when it trails its predecessor by more than
        // distanceBitweenClone.
        for (int j = 0; j < conta - 1; j++)
        {

            if (cloni[j] != null)
            {
                if (cloni[j + 1] != null)
                    if (cloni[j + 1].GetComponent<CloneBehaviour>().movePermition && cloni[j + 1].GetComponent<CloneBehaviour>().grounded)
                        if (cloni[j].transform.position.x - cloni[j + 1].transform.position.x > distanceBitweenClone)
                        {
                            cloni[j + 1].transform.position =
                                cloni[j + 1].transform.position +
                                new Vector3(Time.deltaTime * 1, 0, 0);
                        }
            }

        }
        // Each follower moves left when it is closer than the spacing plus 0.01; with conta 8 it
        // is pushed back when nearer than 0.51. This pass also needs a leader that has
        // movePermition.
        for (int j = 0; j < conta - 1; j++)
        {
            if (cloni[j] != null)
            {
                if (cloni[j + 1] != null)
                    if (cloneManager)
                        if (cloneManager.GetComponent<CloneBehaviour>().movePermition && cloni[j + 1].GetComponent<CloneBehaviour>().movePermition &&cloni[j + 1].GetComponent<CloneBehaviour>().grounded)
                            if (cloni[j].transform.position.x - cloni[j + 1].transform.position.x < distanceBitweenClone + 0.01f)
                            {
                                cloni[j + 1].transform.position =
                                    cloni[j + 1].transform.position -

                                new Vector3(Time.deltaTime * 1, 0, 0);
                            }
            }

        }
    }

    /// <summary>
    /// Adds a clone at slot 0's position and raises both the live count and the brains counter, so
    /// slot 0 must hold a clone.
    /// </summary>
    public  void NewClone()
    {
        GetComponent<QuestManager>().AumentaStatoAttuale("KeyTotalBabyScore",1);

        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("bubble");
        cloni[conta] = Instantiate(clone, cloni[0].transform.position, transform.rotation);
        conta += 1;
        contaCervelli += 1;

        cloneWave.text = "x " + conta.ToString();
        brainEated.text = "x " + contaCervelli.ToString();

    }
    
    /// <summary>
    /// Same append as NewClone, but spawned at this object's position, with no sound and no quest
    /// increment.
    /// </summary>
    public void NewCloneNoClone()
    {

        cloni[conta] = Instantiate(clone, transform.position, transform.rotation);
        conta += 1;
        contaCervelli += 1;

        cloneWave.text = "x " + conta.ToString();
        brainEated.text = "x " + contaCervelli.ToString();

    }
   
    /// <summary>
    /// Unity treats destroyed objects as equal to null, so a clone destroyed elsewhere triggers
    /// compaction. conta drops, which also shortens this loop. Only the clone label is refreshed;
    /// contaCervelli is not lowered.
    /// </summary>
    void ControlloCloni()
    {
        for (int i = 0; i < conta; i++)
        {
            if (cloni[i] == null)
            {
                OrdinamentoVettore();

              
                cloneWave.text = "x " + conta.ToString();
            }
        }
    }
    /// <summary>
    /// Order-preserving compaction into a new array: [A, null, B] with conta 3 becomes [A, B] with
    /// conta 2.
    /// </summary>
    private void OrdinamentoVettore()
    {
        GameObject[] cloni2 = new GameObject[100];
        int conta2 = 0;
        for (int i = 0; i < conta; i++)
        {
            if (cloni[i] != null)
            {
                cloni2[conta2] = cloni[i];
                conta2++;
            }
        }
        cloni = cloni2;
        conta = conta2;
    }

    /// <summary>
    /// Counts a collected coin for this run and for both coin quest keys; SaveCoin later adds
    /// coinConta to the stored total.
    /// </summary>
    public void AumentaCoin()
    {
        coinConta += 1;

        GetComponent<QuestManager>().AumentaStatoAttuale("KeyCoinSumAll", 1);
        GetComponent<QuestManager>().AumentaStatoAttuale("KeyCoinSum", 1);

        coin.text = "x " + coinConta.ToString();


    }

    /// <summary>
    /// Adds this run's coins to the stored total in the DataSave dictionary, so a later run or
    /// purchase adds to it; a missing "coins" key throws KeyNotFoundException.
    /// </summary>
    public void SaveCoin()
    {

        Dictionary<string, string> myDictionary = GetComponent<DataSave>().myDictionary;
        int v = Convert.ToInt32(myDictionary["coins"]);
        myDictionary["coins"] = Convert.ToString(v + coinConta);
        SaveLoadManager.SavePlayer(myDictionary);
    }

    /// <summary>
    /// Tornado and Ufo replace the loaded prefab field with the spawned instance; AnnullaPower
    /// destroys it and reloads the prefab, so a power still running is ended first.
    /// </summary>
    public  void CreaPower(string power)
    {
        if (this.power != "Clone")
            AnnullaPower();

        this.power = power;
        if (this.power == "Monster")
        {
           
            //destroyclone
            CreaMosnter();
        }

        if (this.power == "PowerTornado")
        {
            tornado = Instantiate(tornado, new Vector3(transform.position.x - 2.3f, transform.position.y, 0), transform.rotation);
        }
        if (this.power == "PowerUfo")
        {
            ufo = Instantiate(ufo, new Vector3(transform.position.x, transform.position.y + 3f, 0), transform.rotation);
        }
        
        // Every live clone gets the new power string and a tornado flag that is true only for
        // PowerTornado. tornadoPosition receives the tornado field, which holds the spawned
        // instance only in that case.
        for (int i = 0; i < conta; i++)
        {
            cloni[i].GetComponent<PlayerFrontCheck>().powerString = power;
            cloni[i].GetComponent<CloneBehaviour>().tornado = power == "PowerTornado";
            cloni[i].GetComponent<CloneBehaviour>().tornadoPosition = tornado;
        }

    }
    
    /// <summary>
    /// The monster is appended and made leader, then DestroyClone is called on each slot before it;
    /// the loop stops at the first slot holding the monster.
    /// </summary>
    public void CreaMosnter()
    {
        power = "Monster";
        cloni[conta] = Instantiate(monster, transform.position, transform.rotation);
        cloneManager = cloni[conta];
        conta += 1;
       
        for (int i = 0; i < conta && cloni[i] != cloneManager; i++)
        {
            
            cloni[i].GetComponent<CloneBehaviour>().DestroyClone();
        }

        monsterConta = 0;
    }

    /// <summary>
    /// Accumulates a count for the current monster; CreaMosnter sets it back to 0.
    /// </summary>
    public void MonsterConta( int m)
    {
        monsterConta += m ;
    }


    /// <summary>
    /// Ends the current power and resets powerTime. For Tornado and Ufo it destroys the instance
    /// and reloads the prefab so the next CreaPower can instantiate again. After the tornado,
    /// grounded is cleared on every clone, so Update won't pick that clone as leader and
    /// ClonePosition won't move it until it reports grounded again.
    /// </summary>
    public void AnnullaPower()
    {


        if (power == "PowerTornado")
        {
            Destroy(tornado.gameObject);

            tornado = Resources.Load("Tornado") as GameObject;

            for (int i = 0; i < conta; i++)
            {
                cloni[i].GetComponent<CloneBehaviour>().grounded = false;
                cloni[i].GetComponent<CloneBehaviour>().tornado = false;
                cloni[i].GetComponent<PlayerFrontCheck>().powerString = "Clone";
            }

        }
        if (power == "PowerUfo")
        {
            Destroy(ufo.gameObject);

            ufo = Resources.Load("Ufo") as GameObject;

            for (int i = 0; i < conta; i++)
            {
                cloni[i].GetComponent<PlayerFrontCheck>().powerString = "Clone";
            }

        }
        

        // Runs for every power, so Monster also returns the clones to "Clone".
        for (int i = 0; i < conta; i++)
        {           
            cloni[i].GetComponent<PlayerFrontCheck>().powerString = "Clone";
        }

        
        power = "Clone";
        powerTime = 0;
    }


    /// <summary>
    /// Entering a ShadowStart trigger copies the platform's end x (its x plus size, set in
    /// Informations.Start) into lenth and its y into yAsis.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag =="ShadowStart")
        {
            lenth = collision.gameObject.GetComponentInParent<Informations>().lenth;
            yAsis = collision.gameObject.GetComponentInParent<Informations>().height;

        }
    }


}
