/*
 * Moves one runner clone to the right at the GameController's speed and gives it jumps and glides
 * that replay the player's input at fixed x positions. A press records the x of the cloneManager
 * object in one of three rotating slots. Every clone later jumps when its own x reaches that
 * slot's value, so clones behind the leader repeat its jump at the same spot. Holding the press
 * records where the glide ends, and Floating replays the glide between those two x values. Update
 * applies gravity and the active slot's vertical speed, while trigger callbacks set grounded and
 * stop forward motion at layer 10 objects.
 */
using UnityEngine;

public class CloneBehaviour : MonoBehaviour
{
    [SerializeField] public float jumpForce;
    bool jumpCheck=true;
    float speed;
    [SerializeField] float floatForce;
    [SerializeField] float gravity;
    [SerializeField] float floatVelocity;
    [SerializeField] float minimumGravity;
    [SerializeField] float accelerazione;
    GameController myGameController;
    public bool grounded;
    float[] jumpPosition;
    float[] floatPosition;
    float[] floatRunPosition;
    bool floatCheck;
    int jumpConta;
    float movimentoCasuale;
    public bool movePermition;
    [SerializeField] float minimamHeight;
    PadController myPadController;
    /// <summary>
    /// Three jump slots. dy is the vertical speed per slot and floatLift is the glide lift per slot.
    /// </summary>
    float[] dy;
    float[] floatLift;
    int activeJump;
    GameObject colide;
    public bool tornado;
    public GameObject tornadoPosition;
    private void Start()
    {
        dy = new float[3];
        floatLift = new float[3];
        this.transform.position = new Vector3(transform.position.x, transform.position.y+1, transform.position.z);
        myPadController = GameObject.FindGameObjectWithTag("PadController").GetComponent<PadController>();
        myGameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // +1000 puts every slot far ahead, so no jump fires until a press overwrites it;
        // floatPosition -10 likewise keeps Floating idle while x is above -10.
        jumpPosition = new float[] { transform.position.x + 1000, transform.position.x + 1000, transform.position.x + 1000 };
        floatPosition = new float[] { -10, -10, -10 };
        floatRunPosition = new float[3];
        // Random.Range on ints excludes the upper bound and gives -1, 0 or 1, so the clone sits at
        // z -0.5, 0 or +0.5.
        int rndm = Random.Range(-1, 2);
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        if (rndm == -1)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y , transform.position.z - 0.5f);
        }
        else if(rndm == 1)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y , transform.position.z + 0.5f);
        }
        movePermition = true;
        // Takes the tornado state from the first clone in the GameController list, if that clone
        // still exists.
        if (myGameController.cloni[0])
        {
            tornado = myGameController.cloni[0].GetComponent<CloneBehaviour>().tornado;
            tornadoPosition = myGameController.cloni[0].GetComponent<CloneBehaviour>().tornadoPosition;
        }
    }
    void Update()
    {
        if (!grounded)
        {
            if(this.transform.position.y < minimamHeight)
            {
                Destroy(this.gameObject);
            }
        }
        
        speed = myGameController.speed;
        if (movePermition || colide == null)
        {
            transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);
        }
        else
        {
            // While blocked, the clone still closes in until it is within 0.05 of the obstacle's
            // x, and is then held at that x.
            if (transform.position.x < colide.transform.position.x - 0.05f)
            {
                transform.position = new Vector3(transform.position.x + speed * Time.deltaTime, transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(colide.transform.position.x, transform.position.y, transform.position.z);
            }
        }

        // Every slot falls at gravity per second but never below minimumGravity, which acts as the
        // fastest fall speed.
        dy[0] -= gravity * Time.deltaTime;
        dy[1] -= gravity * Time.deltaTime;
        dy[2] -= gravity * Time.deltaTime;
        if (dy[0] < minimumGravity)
        {
            dy[0] = minimumGravity;
        }
        if (dy[1] < minimumGravity)
        {
            dy[1] = minimumGravity;
        }
        if (dy[2] < minimumGravity)
        {
            dy[2] = minimumGravity;
        }
        if (!tornado)
        {
            if (!grounded)
            {
                // Only the slot of the latest jump (activeJump) moves the clone.
                transform.position += new Vector3(movimentoCasuale, dy[activeJump] * Time.deltaTime, 0);
            }
            else
            {
                dy[0] = 0;
                dy[1] = 0;
                dy[2] = 0;
            }
        }
        else
        {
            grounded = true;
            if (tornadoPosition)
            {
                transform.position = new Vector3(transform.position.x, tornadoPosition.transform.position.y, 0);
            }
        }
 
        // colide compares equal to null once the obstacle is destroyed, which re-enables movement
        // here.
        if(!movePermition && colide == null)
        {
            movePermition = true;
        }
    }
    private void FixedUpdate()
    {
        // jumpCheck lets only the first FixedUpdate of a press count; it is re-armed when the
        // touch is released.
        if (myPadController.downTouch && jumpCheck && myGameController.cloneManager && myGameController.ground)
        {

            // Cycles the slot through 0, 1, 2, 0; since jumpConta starts at 0, the first press
            // uses slot 1.
            if (jumpConta >= 2)
            {
                jumpConta = -1;
            }
            jumpConta++;

            jumpCheck = false;
            floatCheck = true;
            jumpPosition[jumpConta] = myGameController.cloneManager.transform.position.x;
            floatRunPosition[jumpConta] = jumpPosition[jumpConta];
            // With the Clone power and a count of 4 or more, each jump drifts sideways by -1, 0 or
            // +1 times 0.2 times the step time, added to x every Update frame while airborne.
            if (myGameController.power == "Clone" && myGameController.conta >= 4)
            {
                movimentoCasuale = 0.2f * Time.deltaTime;
                movimentoCasuale = movimentoCasuale * Random.Range(-1, 2);
            }
            else
            {
                movimentoCasuale = 0;
            }
        }
        if (myPadController.downTouch && floatCheck && !myGameController.cloneManager && !myGameController.ground && jumpConta <= 2)
        {
            floatPosition[jumpConta] = transform.position.x;
        }    
        // A clone ahead of the leader is past the recorded float x, so Floating would skip it;
        // while the press is held it glides directly when above y 0.4, with lift decaying at 1.5
        // times floatForce per second.
        if (myPadController.downTouch && floatCheck && myGameController.cloneManager && !myGameController.ground)
        {
            if (jumpConta <= 2)
            {
                floatPosition[jumpConta] = myGameController.cloneManager.transform.position.x;
            }
            if (transform.position.x > myGameController.cloneManager.transform.position.x)
            {
                if (transform.position.y > 0.4f)
                {
                    floatLift[jumpConta] -= floatForce * 1.5f * Time.deltaTime;
                    if (dy[jumpConta] < floatForce * 1 && floatLift[jumpConta] > 0)
                    {
                        dy[jumpConta] = floatLift[jumpConta];
                    }
                    if (dy[jumpConta] < 0)
                    {
                        dy[jumpConta] += floatVelocity;
                    }
                }
            }
        }
        // All three slots are checked every step, so a jump recorded in one slot is not lost when
        // a later press fills another slot.
        Salto(0);
        Salto(1);
        Salto(2);
        Floating(0);
        Floating(1);
        Floating(2);
        if (!myPadController.downTouch)
        {
            jumpCheck = true;
            floatCheck = false;
        }
        
    }
    void Salto(int j)
    {
        if (transform.position.x >= jumpPosition[j] && grounded)
        {
            activeJump = j;
            dy[j] = jumpForce;
            floatLift[j] = floatForce;
            grounded = false;
            // Pushing the slot 1000 ahead makes each recorded jump fire only once.
            jumpPosition[j] = transform.position.x + 1000;
        }
        else if(!movePermition && this.gameObject != myGameController.cloneManager && grounded)
        {
            if (transform.position.x + 10 >= jumpPosition[j])
            {
                activeJump = j;
                dy[j] = jumpForce;
                floatLift[j] = floatForce;
                this.transform.position += new Vector3(0, 0.1f, 0);
                grounded = false;
                jumpPosition[j] = transform.position.x + 1000;
            }
        }
    }
    /// <summary>
    /// Replays the glide only between the x where slot f's jump was recorded and the last x
    /// recorded while holding. Lift decays at 1.3 times floatForce per second, and while dy is at
    /// or below 0 it is nudged up by floatVelocity each step.
    /// </summary>
    void Floating(int f)
    {
        if (floatRunPosition[f] <= transform.position.x)
        {
            if (transform.position.x <= floatPosition[f])
            {
                floatLift[f] -= floatForce * 1.3f * Time.deltaTime;
                if (dy[f] < floatForce * 1 && floatLift[f] > 0)
                {
                    dy[f] = floatLift[f];
                }
                if (dy[f] <= 0)
                {
                    dy[f] += floatVelocity;
                }
            }
        }
    }
    public void DestroyClone()
    {
        Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering counts as staying, so landing and blocking apply from the first contact.
        OnTriggerStay2D(collision);
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // A clone that is not rising lands on the ground tile it touches.
        if (collision.tag == "Ground" && dy[activeJump] <= 0)
        {
            grounded = true;
        }
        if (collision.gameObject.layer == 10)
        {
            colide = collision.gameObject;
            movePermition = false;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Ground")
        {
            grounded = false;
        }
        // Only the flag is restored; colide keeps the last obstacle until another one replaces it.
        if (collision.gameObject.layer == 10)
        {
            movePermition = true;
        }
    }
}
