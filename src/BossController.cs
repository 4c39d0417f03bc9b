/*
 * Runs the boss on a repeating 10-second real-time cycle. In the last 2 s before NextTransition it
 * picks one of six locations at random, plays jump and then landing, drifts toward the spot and
 * snaps onto it when the deadline passes. After landing it plays a spawn animation and creates one
 * Bombo enemy tethered at its position; otherwise it idles or shows the hit reaction that HIT
 * starts. HIT takes damage with a short cooldown and shakes the camera, and at zero hitpoints the
 * death animation plays.
 */
using UnityEngine;
using Spine.Unity;

public class BossController : MonoBehaviour {

	/// <summary>
	/// Real time before which HIT ignores damage; it starts at 0, so the first hit always counts.
	/// </summary>
	private float timetillhit;

	public float Hitpoints;

	public ParticleSystem A;
	public ParticleSystem B;
	public ParticleSystem C;

	public Vector2 Location1;
	public Vector2 Location2;
	public Vector2 Location3;
	public Vector2 Location4;
	public Vector2 Location5;
	public Vector2 Location6;

	/// <summary>
	/// Makes decider roll only once per transition window; it is cleared on arrival.
	/// </summary>
	private bool decided;

	public bool Shake;

	private Vector2 ToPos;

	private float NextTransition;

	public GameObject Bombo;

	private SkeletonAnimation ThisAnim;

	/// <summary>
	/// Index 0–5 into Location1..Location6; the integer Random.Range excludes its upper bound 6.
	/// </summary>
	private int decider;

	public SpriteRenderer Smoke;
	public Animator SmokeAnim;

	/// <summary>
	/// End of the post-landing summon window; 12341234 marks no window pending.
	/// </summary>
	private float Spawner;

	/// <summary>
	/// Set on the first landing frame and used once afterwards to start the summon window.
	/// </summary>
	private bool JustLanded;

	public static BossController Instance;

	/// <summary>
	/// Limits each cycle to one Bombo; it is reset when the boss arrives.
	/// </summary>
	private bool Summoned;

	/// <summary>
	/// End time of the hit reaction; 12341234 marks none active.
	/// </summary>
	private float hit;
	void Start () {
		Instance = this;
		A.Stop ();
		B.Stop ();
		C.Stop ();

		hit = 12341234;

		ThisAnim = GetComponentInChildren<SkeletonAnimation> ();
		NextTransition = Time.realtimeSinceStartup + 10;

		Hitpoints = 1000;
		Spawner = 12341234;
	}
	
	// Update is called once per frame
	void Update () {
		// The death animation keeps playing between 0 and -100 hitpoints; the scene only changes
		// once further hits go below -100.
		if (Hitpoints < -100) {
			Application.LoadLevel (2);
		}

		if (Hitpoints > 0) {
			// The window covers the final 2 s. For example, with NextTransition at 20 it runs from
			// t=18 to t=20, and particle emission is off throughout.
			if (NextTransition < Time.realtimeSinceStartup+2) {
				A.enableEmission = false;
			B.enableEmission = false;
			C.enableEmission = false;
			if (!decided) {
					decided = true;
					decider = Random.Range (0, 6);
				}
				Vector2 ToBe = Vector2.zero;
				// The last 0.25 s (t≥19.75) is landing. The name check makes JustLanded and the
				// sound fire only on the frame the animation switches.
				if (NextTransition < Time.realtimeSinceStartup+0.25f) {
					if (ThisAnim.AnimationName != "landing") {
						JustLanded = true;

						if (SFXController.Instance.SoundPlayer.clip!=SFXController.Instance.Land){
						SFXController.Instance.SoundPlayer.Stop();
						SFXController.Instance.PlaySound("Land");
						}
					}
						SmokeAnim.SetBool ("land", true);
				ThisAnim.AnimationName = "landing";

						Smoke.enabled = true;
				} else {
					if (ThisAnim.AnimationName != "jumping") {

						SFXController.Instance.PlaySound("Jump");



					}
				ThisAnim.AnimationName = "jumping";
				}

				switch (decider) {
				case 0:
					ToBe = Location1;
					break;
				case 1:
					ToBe = Location2;
					break;
				case 2:
					ToBe = Location3;
					break;
				case 3:
					ToBe = Location4;
					break;
				case 4:
					ToBe = Location5;
					break;
				case 5:
					ToBe = Location6;
					break;
				}
				ToPos = ToBe;
				// Movement covers only the last 1.5 s, closing 2% of the remaining gap each frame.
				if (NextTransition < Time.realtimeSinceStartup+1.5f) {
					transform.position = new Vector2 (Mathf.Lerp (transform.position.x, ToPos.x, 0.02f), Mathf.Lerp (transform.position.y, ToPos.y, 0.02f));
				}
				// The spawn offset below reads this facing.
				if (ToBe.x < transform.position.x) {
					transform.localScale = new Vector3 (1, 1, 1);
				} else {
					transform.localScale = new Vector3 (-1, 1, 1);
				}
				// Past the deadline the boss lands exactly on the spot and the next cycle starts
				// 10 s later.
				if (NextTransition < Time.realtimeSinceStartup) {
					decided = false;
					ThisAnim.AnimationName = "landing";
					NextTransition = Time.realtimeSinceStartup + 10;
					Summoned = false;
					switch (decider) {
					case 0:
						transform.position = Location1;
						break;
					case 1:
						transform.position = Location2;
						break;
					case 2:
						transform.position = Location3;
						break;
					case 3:
						transform.position = Location4;
						break;
					case 4:
						transform.position = Location5;
						break;
					case 5:
						transform.position = Location6;
						break;
					}

				}
			} else {
				if (NextTransition > Time.realtimeSinceStartup+1.5f) {
					// Landing starts a 3 s summon window. Otherwise, with no summon pending, the
					// hit timer chooses idle, the end of the hit reaction, or hit with particles.
					if (JustLanded){
						Spawner = Time.realtimeSinceStartup+3;
						ThisAnim.AnimationName = "enemySpawn"; 
						JustLanded = false;
					}else if(Spawner == 12341234){
					if (hit == 12341234) {
						SmokeAnim.SetBool ("land", false);
						Smoke.enabled = false;
						ThisAnim.AnimationName = "idle"; 
					} else if (hit < Time.realtimeSinceStartup) {
							hit = 12341234;
					} else {
							ThisAnim.AnimationName = "hit"; 
							A.enableEmission = true;
							B.enableEmission = true;
							C.enableEmission = true;
						}
					}
				}

				// Fires once, 2.75 s after landing. The enemy goes 1.25 units to the right when
				// scale x is 1 and to the left otherwise, 0.25 units up, with its spring anchor at
				// the boss.
				if (Spawner < Time.realtimeSinceStartup + 0.25f&&!Summoned) {
					Summoned = true;
					GameObject NewBomber = Instantiate (Bombo);
					NewBomber.GetComponent<EnemyBumpController>().Summoned = true;
					if (transform.localScale.x == 1) {
						NewBomber.transform.localPosition = new Vector2 (transform.position.x + 1.25f, transform.position.y + 0.25f);
					} else {
						NewBomber.transform.localPosition = new Vector2 (transform.position.x - 1.25f, transform.position.y + 0.25f);
					}
					NewBomber.GetComponent<EnemyBumpController>().SpawnLoc = transform.position;
					NewBomber.GetComponent<SpringJoint2D> ().connectedAnchor = transform.position;
				}
				// Resetting Spawner lets the idle/hit branch run again.
				if (Spawner < Time.realtimeSinceStartup) {
					Debug.Log ("POOPDONE");
				Spawner = 12341234;
				}
					}
		} else {
			//DEEEEAT
			ThisAnim.loop = false;
			// Runs every frame while hitpoints are at or below zero.
			ThisAnim.AnimationName = "death"; 
			SFXController.Instance.PlaySound("Win");
		}
	}

	/// <summary>
	/// Only amounts above 2 count. For example, Amount 5 at t=10 sets the hit reaction until 10.5
	/// and blocks damage until 10.1; Shake moves the camera y by ±0.1.
	/// </summary>
	public void HIT(float Amount){
		if (Amount > 2 && timetillhit < Time.realtimeSinceStartup) {
			ThisAnim.AnimationName = "hit";
			hit = Time.realtimeSinceStartup+0.5f;
			Hitpoints -= Amount;
			timetillhit = Time.realtimeSinceStartup + 0.1f;
			Debug.Log ("Hit for : " + Amount + " which leaves remaining : " + Hitpoints + " / 1000");
			Camera.main.GetComponent<CameraController>().SendMessage("Shake");
		}
	}
}
