/*
 * Controls an enemy held by a spring joint. Left alone, it drifts with a random impulse every 3–8
 * s. A Player-tagged trigger frees it from the spring and makes it chase that target. HIT kills a
 * non-bomb at once, while a bomb lights a 2 s fuse that explodes during the chase. On death it
 * moves off-screen with its collider off and comes back at SpawnLoc after 5–24 s; enemies the boss
 * summoned are destroyed instead.
 */
using UnityEngine;
using Spine.Unity;

public class EnemyBumpController : MonoBehaviour {

	/// <summary>
	/// Real time when a dead enemy returns.
	/// </summary>
	private float Respawn;

	public Vector2 SpawnLoc;

	public bool IsAlive;

	private Rigidbody2D ThisBod;

	private SpringJoint2D ThisSpring;

	private float randomiserTime;

	private bool Aggro;

	public bool IsBomb;

	/// <summary>
	/// Fuse deadline; 4234342 means the fuse is not lit.
	/// </summary>
	private float IsTicking;

	private Transform Target;

	public GameObject Explosion;

	private SkeletonAnimation ThisAnim;

	/// <summary>
	/// Set by BossController; these enemies are destroyed when they explode instead of waiting to
	/// respawn.
	/// </summary>
	public bool Summoned;
	// Use this for initialization
	void Start () {
		ThisAnim = GetComponentInChildren<SkeletonAnimation> ();

		Respawn = 4234342;
		IsAlive = true;
		IsTicking = 4234342;
		Aggro = false;
		ThisSpring = GetComponent<SpringJoint2D> ();
		randomiserTime = Time.realtimeSinceStartup + Random.Range (3f, 8f);
		ThisBod = GetComponent<Rigidbody2D> ();
		ThisBod.AddForce (new Vector2 (Random.Range (-3f, 3f), Random.Range (-3f, 3f)),ForceMode2D.Impulse);
	}
	
	// Update is called once per frame
	void Update () {
		if (IsAlive) {

			// The ±0.5 dead zone keeps the last facing at low speed.
			if (ThisBod.velocity.x > 0.5f) {
				transform.localScale = new Vector3 (-1, 1, 1);
			} else if (ThisBod.velocity.x < -0.5f) {
				transform.localScale = new Vector3 (1, 1, 1);
			}

			if (!Aggro) {
				//ANIMATION STATEZ
				if (IsTicking == 4234342) {
					ThisAnim.AnimationName = "walk";
				} else {
					if (ThisAnim.AnimationName != "hit") {
						ThisAnim.AnimationName = string.Empty;
						ThisAnim.AnimationName = "hit";
						ThisAnim.timeScale = 0.5f;
					}
				}
				if (randomiserTime < Time.realtimeSinceStartup) {
					randomiserTime = Time.realtimeSinceStartup + Random.Range (3f, 8f);
					ThisBod.AddForce (new Vector2 (Random.Range (-3f, 3f), Random.Range (-3f, 3f)),ForceMode2D.Impulse);
				}
			} else if (IsTicking < 4234342) {
				if (ThisAnim.AnimationName != "hit") {
					ThisAnim.AnimationName = string.Empty;
					ThisAnim.AnimationName = "hit";
					ThisAnim.timeScale = 0.5f;
				}
				// The fuse has run out, so this spawns Explosion at the enemy's position.
				if (IsTicking < Time.realtimeSinceStartup) {
					Debug.Log ("BOOM");
					GameObject NewExplosion = Instantiate (Explosion);
					NewExplosion.transform.position = transform.position;
					SFXController.Instance.PlaySound("EnemyBomb");
					if (Summoned) {
						Destroy (gameObject);
					}
					IsAlive = false;
					ClearStats ();
				}
			} else {
				ThisAnim.AnimationName = "agro";
				// The pull is a third of the offset each frame; a target 6 units away gives a
				// force of 2.
				ThisBod.AddForce (new Vector2 ((Target.position.x - transform.position.x)/3, (Target.position.y - transform.position.y)/3));
			}
		} else {
			
			// Respawning restores the collider and spring that death and the trigger turned off.
			if (Respawn < Time.realtimeSinceStartup) {
				IsTicking = 4234342;
				IsAlive = true;
				transform.position = SpawnLoc;
				randomiserTime = Time.realtimeSinceStartup + Random.Range (3f, 8f);
				GetComponent<CircleCollider2D>().enabled = true;
				ThisSpring.enabled = true;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Contains("Player")) {
			Target = other.transform;
			Aggro = true;
					if (ThisSpring != null) {
						ThisSpring.enabled = false;
					}


				}
	}

	public void HIT(){
		if (!IsBomb) {
			SFXController.Instance.PlaySound("EnemyGumbo");
			IsAlive = false;
			ClearStats ();
		} else {
			// A fuse that is already burning is not restarted.
			if (IsTicking == 4234342) {
				IsTicking = Time.realtimeSinceStartup + 2;
			}
		}
	}

	public void move(){
		
	}

	void ClearStats(){
		// The integer range gives a delay of 5 to 24 whole seconds.
		Respawn = Time.realtimeSinceStartup + Random.Range (5, 25);
		IsTicking = 4234342;
		Aggro = false;
		randomiserTime = Time.realtimeSinceStartup + Random.Range (3f, 8f);
		transform.position = new Vector2 (-1000, 1000);
		GetComponent<CircleCollider2D>().enabled = false;
	}
}
