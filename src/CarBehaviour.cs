/*
 * Runs a car that counts hits toward maxConta and shows the tally as "conta / maxConta" in a UI
 * Text. It creeps forward while hits keep topping up its speed, and it tips its sprite once half
 * the hits are reached. When the count reaches maxConta it waits 0.2 seconds, asks the
 * GameController for a new clone, plays the crash sound and destroys itself. CreaCoin turns the
 * car into a grid of coins and reports progress to the QuestManager.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarBehaviour : MonoBehaviour
{
    [SerializeField] int maxConta;
    int conta =0;
    [SerializeField] Text cloneneeds;
    [SerializeField] GameObject sprite;
    float speed = 0f;
    float angle = 0f;
    float crashDelay;
    bool crashing = false;
    [SerializeField] GameObject coin;
    void Start()
    {
        cloneneeds.text = conta.ToString() + " / " + maxConta.ToString();
        coin = Resources.Load("Coin") as GameObject;
    }

    void Update()
    {
        
        if (!crashing)
        {
            // Euler z reads back in the range 0 to 360, so a tilt that has gone below zero reads
            // above 180 and is reset to flat. Tilt only grows while under 50 degrees. A z of
            // exactly 0 also resets, which keeps the sprite flat until AumentaConta sets z to 1.
            if(sprite.transform.localEulerAngles.z> 0 && sprite.transform.localEulerAngles.z < 180)
            {
                if(sprite.transform.localEulerAngles.z < 50)
                {
                    sprite.transform.localEulerAngles = new Vector3(0, 0, sprite.transform.localEulerAngles.z + angle);
                }
            }
            else
            {
                sprite.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
          
            // Before half the hits, angle keeps falling at 5 per second and turns the sprite back
            // toward flat; after that it falls only while positive and is clamped at 0.
            if (angle > 0 || conta < maxConta / 2)
            {
                angle -= 5 * Time.deltaTime;
            }
            else if (angle < 0)
            {
                angle = 0;
            }
            speed -= 0.02F * Time.deltaTime;
            if (speed < 0)
            {
                speed = 0;
            }
            // speed is a per-frame distance that decays at 0.02 per second and never drops below
            // 0.
            transform.position = new Vector3(transform.position.x + speed, transform.position.y, transform.position.z);
        }
        if (crashing)
        {
            crashDelay -= Time.deltaTime;
            if (crashDelay <= 0)
            {
                GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>().NewClone();
                GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("crash");
                Destroy(this.gameObject);
            }
        }
        
        // This check comes after the crash branch, so the 0.2 second countdown starts on the next
        // frame; once crashing, AumentaConta and DiminuisciConta do nothing.
        if (conta >= maxConta && !crashing)
        {
            crashing = true;
            crashDelay = 0.2f;
        }
    }
    public void AumentaConta()
    {
        if (!crashing)
        {
            GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("hit");
            conta++;

            cloneneeds.text = conta.ToString() + " / " + maxConta.ToString();
            // The boost only applies below 0.02, so speed stays under 0.04; for example, 0.015
            // becomes 0.035.
            if (speed < 0.02F)
            {
                speed += 0.02F;
            }
            if (angle < 0)
            {
                angle = 0;
            }
            // maxConta / 2 is integer division: with maxConta 5 the tilt starts on the second hit,
            // and with maxConta 6 on the third.
            if (conta >= maxConta / 2)
            {

                if (maxConta <= 4)
                {
                    angle += 2;
                }
                else if (maxConta > 4)
                {
                    angle++;
                }

            }
            if (conta == maxConta / 2)
            {
                sprite.transform.localEulerAngles = new Vector3(0, 0, 1);
            }
        }     
    }
    public void DiminuisciConta()
    {
        if (!crashing)
        {
            conta--;
            cloneneeds.text = conta.ToString() + " / " + maxConta.ToString();
        }
    }
    public void CreaCoin()
    {
        GameObject.FindGameObjectWithTag("GameController").GetComponent<QuestManager>().AumentaStatoAttuale("KeyTransformIntoCoins", 1);
        GameObject.FindGameObjectWithTag("GameController").GetComponent<QuestManager>().AumentaStatoAttuale("KeyTransformIntoCoinsAll", 1);
        GameObject parent = new GameObject("CoinsParent");
        parent.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        parent.AddComponent<Destroy>().distance = 20;
        for (int i = 0; i > -2; i--)
        {
            // Two rows of maxConta / 2 coins each: with maxConta 6, the x offsets are 0.5, about
            // 1.33 and about 2.17, and the y offsets are -0.2 and about -1.03.
            for(int j=0;j<maxConta/2;j++)
            {
                GameObject clone = Instantiate(coin, new Vector3(transform.position.x+GetPosition(j)+0.5f, transform.position.y + GetPosition(i) -0.2f, transform.position.z), transform.rotation);
                clone.transform.parent = parent.transform;
            }
        }
    }
    float GetPosition(float pos)
    {
        return pos / 1.2f;
    }
    public void DestroyCar()
    {
        Destroy(gameObject);
    }
}
