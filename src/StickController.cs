/*
 * Spins a stick attached to a player and turns that spin into hits. FixedUpdate keeps the stick at
 * its player's position, reads that player's rotation axis and builds up rotateModifer. That value
 * is both the degrees turned per step and the strength of every hit, and PlayerController reads
 * the same field to slow its owner. OnCollisionEnter2D pushes other players and damages enemies.
 * It can also briefly freeze time through Time.timeScale, which Update then restores, and it
 * knocks the spin back on most impacts. Power-up flags set from outside change visuals, the speed
 * cap and hit strength.
 */
using UnityEngine;

public class StickController : MonoBehaviour

{
    public Transform PlayerStick;
    Transform ThisTrans;
    Rigidbody2D ThisBod;

    /// <summary>
    /// Spin speed: 1 while idle, reset to 0 on a direction change, raised by 0.155 per physics step
    /// (0.21 with Faster) and made negative by a bounce.
    /// </summary>
    public float rotateModifer;
   
    float floatyRotate;
    float IsSlow;

    public int Player;

    public bool Faster;
    public bool Harder;
    public bool Longer;

    /// <summary>
    /// Set on the extra stick from the one-up pickup; it is flipped vertically while following the
    /// same player.
    /// </summary>
    public bool altStick;

    /// <summary>
    /// hitPaused and HitPause hold a hit freeze and the realtime at which timeScale goes back to 1.
    /// </summary>
    bool hitPaused;
    float HitPause;

    /// <summary>
    /// Last spin direction, true for positive input; a change resets rotateModifer to 0 so spin
    /// never carries over between directions.
    /// </summary>
    bool dir;

    public SpriteRenderer Bee;
    public SpriteRenderer Slash;
    public SpriteRenderer DuctTape;

    public Sprite Rainbow;

    public GameObject Impact;
    public GameObject Blood;
    

    // Start is called before the first frame update
    void Start()
    {
        HitPause = 0;
        ThisTrans = GetComponent<Transform>();
        ThisBod = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
       
        if(Harder)
        {
            Bee.enabled = true;
        }
        
        if(Longer)
        {
            Slash.transform.localPosition = new Vector2(0.5f, -0.85f);

            DuctTape.enabled = true;
        }

        if(hitPaused)
        {
            // Uses realtime because Time.timeScale 0 stops scaled time; Update keeps running while
            // paused, so it can lift the freeze.
            if(HitPause > Time.realtimeSinceStartup)
            {
                Time.timeScale = 0;
            }
            else
            {
                hitPaused = false;
                Time.timeScale = 1;
            }


        }

        

    }

    void FixedUpdate()
    {
        // The slash effect shows only above 8, which takes 46 steps of build-up from 1 (1 + 46 ×
        // 0.155 ≈ 8.13).
        if(rotateModifer > 8)
        {
            Slash.enabled = true;
        }
        else
        {
            Slash.enabled = false;
        }

        int FasterMod = 0;
        if(Faster)
        {
            Slash.sprite = Rainbow;
            // Faster raises the cap from 25 to 35 as well as enlarging the step.
            FasterMod = 10;
        }
        if (PlayerStick != null)
        {
            if (altStick)
            {
                ThisTrans.position = new Vector2(PlayerStick.position.x, PlayerStick.position.y + 0.25f);
                ThisTrans.localScale = new Vector2(1, -1);

            }
            else
            {
                ThisTrans.position = new Vector2(PlayerStick.position.x, PlayerStick.position.y + 0.25f);
            }


        }

        

        float RotateValue = 0;

        if (Player == 1)
        {
            // Player 1 uses a 0.75 dead zone and player 2 the raw axis; below the threshold
            // RotateValue is 0, so the spin resets to 1.
            if(Mathf.Abs( Input.GetAxis("Horizontal2")) > 0.75f)
            {
                RotateValue = Input.GetAxis("Horizontal2");
            }
            else
            {
                RotateValue = 0;
            }
            
        }
        if (Player == 2)
        {
            
            float RawAxis = Input.GetAxisRaw("HorP2");
            if (Mathf.Abs(RawAxis) > 0.5f)
                RotateValue = RawAxis;
            else
                RotateValue = 0;
        }
        if (Player == 3)
        {
            if (Mathf.Abs(Input.GetAxis("P3Horizontal2")) > 0.5f)
            {
                RotateValue = Input.GetAxis("P3Horizontal2");
            }
            else
            {
                RotateValue = 0;
            }
        }
        if (Player == 4)
        {
            if (Mathf.Abs(Input.GetAxis("P4Horizontal2")) > 0.5f)
            {
                RotateValue = Input.GetAxis("P4Horizontal2");
            }
            else
            {
                RotateValue = 0;
            }
        }



        // Because each input is either 0 or past a dead zone of at least 0.5, the band between
        // 0.01 and 0.02 is never reached.
        if (Mathf.Abs(RotateValue) < 0.01f)
            rotateModifer = 1;
        if (RotateValue > 0.02f)
        {
            if (!dir)
                rotateModifer = 0;
            dir = true;
            // The cap is tested before adding, so the value can pass it by one step, e.g. 24.9
            // becomes 25.055.
            if (rotateModifer < 25 + FasterMod)
            {
                rotateModifer += 0.155f;
                if (Faster)
                {
                    rotateModifer += 0.055f;
                }
                    
                
            }

            if(IsSlow > Time.realtimeSinceStartup)
            {
                // rotateModifer is degrees per physics step; a slowed stick turns at 30% of that.
                ThisTrans.eulerAngles = new Vector3(0, 0, ThisTrans.eulerAngles.z + (0.3f * rotateModifer));
            }
            else
            {
                ThisTrans.eulerAngles = new Vector3(0, 0, ThisTrans.eulerAngles.z + (1 * rotateModifer));
            }
        }
        else if (RotateValue < -0.02f)
        {
            if (dir)
                rotateModifer = 0;

            dir = false;
            if (rotateModifer < 25 + FasterMod)
            {
                rotateModifer += 0.155f;
                if (Faster)
                {
                    rotateModifer += 0.055f;
                }
            }

            if (IsSlow > Time.realtimeSinceStartup)
            {
                ThisTrans.eulerAngles = new Vector3(0, 0, ThisTrans.eulerAngles.z - (0.3f * rotateModifer));
            }
            else
            {
                ThisTrans.eulerAngles = new Vector3(0, 0, ThisTrans.eulerAngles.z - (1 * rotateModifer));
            }
        }
    }





    void OnCollisionEnter2D(Collision2D coll)
    {
        int HarderMod = 1;
        if(Harder)
        {
            HarderMod = 2;
        }

        // Hit strength is a third of the spin, at least 1, and doubled by Harder: a spin of 24
        // gives 8, or 16 with Harder.
        float ApplyForce = rotateModifer / 3;
        if (ApplyForce < 1)
            ApplyForce = 1;

        ApplyForce *= HarderMod;

        // Pushes another player only if its object name does not contain this stick's player
        // number, e.g. stick 1 pushes Player2.
        if (coll.gameObject.GetComponent<Rigidbody2D>() != null && coll.gameObject.name.Contains("Player") && !coll.gameObject.name.Contains(Player.ToString()))
        {
            Debug.Log("Hit Player");
            coll.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2((coll.gameObject.transform.position.x - transform.position.x) * (ApplyForce), (coll.gameObject.transform.position.y - transform.position.y) * (ApplyForce)), ForceMode2D.Impulse);
        }

        if (coll.gameObject.tag == "Enemy")
        {

            // Only hits above a spin of 24 freeze the game, for 0.1 s of realtime.
            if (rotateModifer > 24)
            {
                hitPaused = true;
                HitPause = Time.realtimeSinceStartup + 0.1f;
                Time.timeScale = 0;
            }

            // If this hit's damage would take the boss below zero, other named player objects are
            // destroyed; each case lists two names, and a Player value with no case destroys none.
            if (BossController.Instance.Hitpoints > 0 && BossController.Instance.Hitpoints - (rotateModifer * HarderMod) < 0)
            {
                switch (Player)
                {


                    case 1:

                        if (GameObject.Find("Player2") != null)
                        {
                            Destroy(GameObject.Find("Player2"));
                        }
                        if (GameObject.Find("Player3") != null)
                        {
                            Destroy(GameObject.Find("Player3"));
                        }
                        break;
                    case 2:



                        if (GameObject.Find("Player1") != null)
                        {
                            Destroy(GameObject.Find("Player1"));
                        }
                        if (GameObject.Find("Player3") != null)
                        {
                            Destroy(GameObject.Find("Player3"));
                        }
                        break;
                    case 3:

                        if (GameObject.Find("Player2") != null)
                        {
                            Destroy(GameObject.Find("Player2"));
                        }
                        if (GameObject.Find("Player1") != null)
                        {
                            Destroy(GameObject.Find("Player1"));
                        }
                        break;

                }
            }



            // Damage is the current spin times HarderMod; e.g. a spin of 20 with Harder sends 40.
            coll.gameObject.SendMessage("HIT", rotateModifer * HarderMod);

            if (coll.gameObject.name.Contains("gum"))
            {
                // Hitting gum slows this stick's turning to 30% for 3 seconds and spawns a
                // randomly tinted Blood object at the stick.
                IsSlow = Time.realtimeSinceStartup + 3;
                GameObject NewBlood = Instantiate(Blood);
                NewBlood.transform.position = new Vector2(transform.position.x, transform.position.y);
                NewBlood.transform.localScale = new Vector2(Random.Range(0.8f, 1.2f), Random.Range(0.8f, 1.2f));
                if (Random.Range(0, 2) == 1)
                {
                    NewBlood.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    NewBlood.transform.localScale = new Vector3(-1, 1, 1);
                }

                NewBlood.GetComponent<SpriteRenderer>().color = new Color(Random.Range(0.01f, 0.99f), Random.Range(0.01f, 0.99f), Random.Range(0.01f, 0.99f));
            }

            if (coll.gameObject.name.Contains("bomb") || coll.gameObject.name.Contains("Player"))
            {
                if (coll.gameObject.GetComponent<Rigidbody2D>() != null)
                {
                    if (coll.gameObject.name.Contains("Player"))
                    {
                        Debug.Log("Hit Player");
                        // Player objects tagged Enemy are pushed 100 times harder than bombs.
                        ApplyForce *= 100;
                    }
                    coll.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2((coll.gameObject.transform.position.x - transform.position.x) * ApplyForce, (coll.gameObject.transform.position.y - transform.position.y) * ApplyForce), ForceMode2D.Impulse);
                }
            }

        }



        // Anything not tagged Swing, Spike or Player bounces the stick. The spin is multiplied by
        // -0.25, so 20 becomes -5, and the stick turns briefly backwards while the spin climbs
        // back up. Only spins above 6 also play a sound and leave an impact object.
        if (coll.gameObject.tag != "Swing" && coll.gameObject.tag != "Spike" && coll.gameObject.tag != "Player")
        {
            if(rotateModifer > 6)
            {
                SFXController.Instance.PlaySound("Heavy");
                GameObject NewImpact = Instantiate(Impact);
                NewImpact.transform.position = new Vector2(transform.position.x, transform.position.y);
                NewImpact.transform.rotation = transform.rotation;
                NewImpact.transform.Rotate(new Vector3(NewImpact.transform.rotation.x, NewImpact.transform.rotation.y, NewImpact.transform.rotation.z - 120));
            }
            


            rotateModifer *= -0.25f;
        }

    }

}
