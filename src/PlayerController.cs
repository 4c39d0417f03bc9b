/*
 * Drives one player's body from its own pair of input axes and runs its death, respawn and pickup
 * handling. Each frame Update first advances any fall in progress. While no fall is running, it
 * pushes the Rigidbody2D with a force that shrinks as the linked StickController's rotateModifer
 * grows. Last, it teleports the player to SpawnLocation once the respawn time passes.
 * OnCollisionEnter2D starts falls on spikes, reacts to enemies and applies item power-ups, several
 * of which change fields on MyStick. Falling and Respawn are timestamps against
 * Time.realtimeSinceStartup, with fixed large values that the checks treat as no pending event.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    Rigidbody2D ThisBod;

    /// <summary>
    /// Realtime at which the player reappears at SpawnLocation; Start and the respawn itself set it
    /// to large constants so the check in Update stays false until a fall schedules it.
    /// </summary>
    float Respawn;

     public StickController MyStick;

    /// <summary>
    /// Realtime until which movement is slowed; 0 from Start means not slowed.
    /// </summary>
    float IsSlow;

    public Vector2 SpawnLocation;

    public int PlayerNo;

    /// <summary>
    /// Power-up flags set by item pickups and never cleared here; UpDuctTape and UpOneUp also guard
    /// their one-time stick changes.
    /// </summary>
    bool UpDuctTape;
    bool UpBeeStick;
    bool UpRainbow;
    bool UpFlower;
    bool UpOneUp;
    bool UpOrbit;
    bool UpMint;

    /// <summary>
    /// Either 12341234, which both checks in Update treat as no fall in progress, or the realtime
    /// at which the current fall ends.
    /// </summary>
    float Falling;
    bool Sinking;

    Spine.Unity.SkeletonAnimation ThisAnim;


    // Start is called before the first frame update
    void Start()
    {
        
        Sinking = false;
        Falling = 12341234;
        ThisAnim = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        IsSlow = 0;
        Respawn = 234232130;
        ThisBod = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Falling != 12341234)
        {
            // The fall has ended: the player is parked at (1000, 0), respawn is scheduled two
            // seconds later, and the collider and scale that lava changed are restored.
            if(Falling < Time.realtimeSinceStartup)
            {
                Falling = 12341234;
                transform.position = new Vector3(1000, 0, 0);
                Respawn = Time.realtimeSinceStartup + 2f;
                Sinking = false;
                ThisAnim.AnimationName = "idle";
                GetComponent<CircleCollider2D>().enabled = true;
                transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                ThisAnim.AnimationName = "hit";

                if(Sinking)
                {
                    // Lava falls shrink the body by 1% per frame, so after 60 frames the scale is
                    // about 0.99^60 ≈ 0.55.
                    transform.localScale = new Vector3(transform.localScale.x * 0.99f, transform.localScale.y * 0.99f, transform.localScale.z * 0.99f);
                }
            }
        }


        // The stick's spin speed, clamped to 10..25, divides the movement force. An idle stick
        // (rotateModifer 1) clamps to 10 for a divisor of 1 and a force of 2 per full axis; a
        // stick at 25 gives 2 / 2.5 = 0.8. A slowed player adds 2 to the divisor, so 2 / 3 ≈ 0.67
        // at best.
        float FixedRotMod = MyStick.rotateModifer;
        if(FixedRotMod < 10)
        {
            FixedRotMod = 10;
        }
        if (FixedRotMod > 25)
        {
            FixedRotMod = 25;
        }


        float FlowerBonus = 0;
        if(UpFlower)
        {
            // Flower adds 0.5 to the base force, e.g. 2.5 instead of 2 with an idle stick.
            FlowerBonus = 0.5f;
        }

        if(Falling == 12341234)
        {if (PlayerNo == 1)
        {
                // Only player 1 switches animations here: idle by default, run while an axis
                // passes the 0.5 dead zone.
                ThisAnim.AnimationName = "idle";
                if (Mathf.Abs(Input.GetAxis("P1Horizontal")) > 0.5f)
            {
                    if (IsSlow > Time.realtimeSinceStartup)
                    {
                        ThisAnim.AnimationName = "run";
                        ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P1Horizontal") / (2 + (FixedRotMod / 10)), 0));
                    }
                        
                    else
                    {
                        ThisAnim.AnimationName = "run";
                        ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P1Horizontal") / ((FixedRotMod / 10)), 0));
                    }
                        
            }
            if (Mathf.Abs(Input.GetAxis("P1Vertical")) > 0.5f)
            {
                    if (IsSlow > Time.realtimeSinceStartup)
                    {
                        ThisAnim.AnimationName = "run";
                        ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P1Vertical") / (2 + (FixedRotMod / 10))));
                    }
                        
                    else
                    {
                        ThisAnim.AnimationName = "run";
                        ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P1Vertical") / ((FixedRotMod / 10))));
                    }
                        
            }
        }
        // Players 2 to 4 use the same force formula with their own axis names but leave the
        // animation alone.
        if (PlayerNo == 2)
        {
            if (Mathf.Abs(Input.GetAxis("P2Horizontal")) > 0.5f)
            {
                if (IsSlow > Time.realtimeSinceStartup)
                    ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P2Horizontal") / (2 + (FixedRotMod / 10)), 0));
                else
                    ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P2Horizontal") / ((FixedRotMod / 10)), 0));
            }
            if (Mathf.Abs(Input.GetAxis("P2Vertical")) > 0.5f)
            {
                if (IsSlow > Time.realtimeSinceStartup)
                    ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P2Vertical") / (2 + (FixedRotMod / 10))));
                else
                    ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P2Vertical") / ((FixedRotMod / 10))));
            }
        }
        if (PlayerNo == 3)
        {
            
            if (Mathf.Abs(Input.GetAxis("P3Horizontal")) > 0.5f)
            {
                if (IsSlow > Time.realtimeSinceStartup)
                    ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P3Horizontal") / (2 + (FixedRotMod / 10)), 0));
                else
                    ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P3Horizontal") / ((FixedRotMod / 10)), 0));
            }
            if (Mathf.Abs(Input.GetAxis("P3Vertical")) > 0.5f)
            {
                if (IsSlow > Time.realtimeSinceStartup)
                    ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P3Vertical") / (2 + (FixedRotMod / 10))));
                else
                    ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P3Vertical") / ((FixedRotMod / 10))));
            }
        }
        if (PlayerNo == 4)
        {
            if (Mathf.Abs(Input.GetAxis("P4Horizontal")) > 0.5f)
            {
                if (IsSlow > Time.realtimeSinceStartup)
                    ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P4Horizontal") / (2 + (FixedRotMod / 10)), 0));
                else
                    ThisBod.AddForce(new Vector2((2 + FlowerBonus) * Input.GetAxis("P4Horizontal") / ((FixedRotMod / 10)), 0));
            }
            if (Mathf.Abs(Input.GetAxis("P4Vertical")) > 0.5f)
            {
                if (IsSlow > Time.realtimeSinceStartup)
                    ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P4Vertical") / (2 + (FixedRotMod / 10))));
                else
                    ThisBod.AddForce(new Vector2(0, (2 + FlowerBonus) * Input.GetAxis("P4Vertical") / ((FixedRotMod / 10))));
            }
        }

        }
        // Respawn fires once; resetting it to a large value keeps this from running again until
        // the next fall schedules it.
        if (Respawn < Time.realtimeSinceStartup)
        {
            transform.position = SpawnLocation;
            SFXController.Instance.PlaySound("Spawn");
            Respawn = 23421340;
        }
    }

     

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Spike")
        {

            if(ThisAnim.AnimationName != "landing")
                SFXController.Instance.PlaySound("Death");


            ThisAnim.AnimationName = "hit";
            // Starts a one-second fall; Update completes it and schedules the respawn.
            Falling = Time.realtimeSinceStartup + 1;
            if (coll.gameObject.name == "lava")
            {
                // Lava disables the collider, snaps the body 0.24 units up and right of the lava
                // object, and turns on the shrinking in Update.
                GetComponent<CircleCollider2D>().enabled = false;
                transform.position = new Vector2(coll.gameObject.transform.position.x + 0.24f, coll.gameObject.transform.position.y + 0.24f);
                Sinking = true;
            }
        }
        if (coll.gameObject.tag == "Enemy")
        {
            
            // Every enemy contact sends HIT with 0.1 to the enemy.
            coll.gameObject.SendMessage("HIT", 0.1f);

            if(coll.gameObject.name.Contains("gum"))
            {
                // Gum slows this player's movement for 3 seconds through IsSlow.
                IsSlow = Time.realtimeSinceStartup + 3;
            }

            if(coll.gameObject.name.Contains("bomb"))
            {
                if (coll.gameObject.GetComponent<Rigidbody2D>() != null)
                {

                    Debug.Log(new Vector2((transform.position.x - coll.gameObject.transform.position.x), (transform.position.y - coll.gameObject.transform.position.y)));
                    // The impulse is the offset from player to bomb, not normalized, so a bomb 2
                    // units away is pushed with magnitude 2.
                    coll.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2((coll.gameObject.transform.position.x - transform.position.x), (coll.gameObject.transform.position.y - transform.position.y)), ForceMode2D.Impulse);
                }
            }

            

        }
        if (coll.gameObject.tag == "Item")
        {
            
            SFXController.Instance.PlaySound("Pickup");

            switch(coll.gameObject.GetComponent<ItemController>().ItemType)
            {

                case 1:
                    // Guarded so the collider only grows once; without it each extra duct tape
                    // would multiply the height by another 1.5.
                    if(!UpDuctTape)
                    {
                        MyStick.Longer = true;
                        MyStick.gameObject.GetComponent<BoxCollider2D>().size = new Vector2(MyStick.gameObject.GetComponent<BoxCollider2D>().size.x, MyStick.gameObject.GetComponent<BoxCollider2D>().size.y * 1.5f);
                        MyStick.gameObject.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1);
                    }
                    
                    UpDuctTape = true;
                    break;
                case 2:
                    
                    UpBeeStick = true;
                    MyStick.Harder = true;
                    break;

                case 3:
                   
                    MyStick.Faster = true;
                    UpRainbow = true;
                    break;

                case 4:
                    UpFlower = true;
                    break;

                case 5:
                    if(!UpOneUp)
                    {
                        // The copy is a second stick with altStick set, which StickController
                        // mirrors vertically; it is made only on the first pickup of this type.
                        GameObject ExtraOne = Instantiate(MyStick.gameObject);
                        ExtraOne.GetComponent<StickController>().altStick = true;
                        ExtraOne.layer = 12;
                    }
                    
                    UpOneUp = true;
                    break;

                case 6:
                    UpOrbit = true;
                    break;

                case 7:
                    UpMint = true;
                    // Retagging as Swing makes sticks skip their bounce-back and impact effect
                    // when they hit this player.
                    gameObject.tag = "Swing";
                    break;

            }

            coll.gameObject.SendMessage("pop");
        }
    }
}
