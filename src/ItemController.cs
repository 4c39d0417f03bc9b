/*
 * Manages a pickup with a random skin from 1 to 7. A roll of 6 is rerolled once and becomes 1 if
 * it comes up again, so 6 has a 1/49 chance. set() re-arms it with the spawn animation and
 * switches to idle after 0.5 s. pop() disables it, plays pickup, and 0.5 s later moves it away;
 * 12341234 marks an idle timer.
 */
using UnityEngine;
using Spine.Unity;

public class ItemController : MonoBehaviour {

	public bool Taken;

	public int ItemType;

	private SkeletonAnimation ThisAnim;

	private float TillDead;

	private float TillLive;
	// Use this for initialization
	void Start () {
		ItemType = 2;
		TillDead = 12341234;
		TillLive = 12341234;
		ThisAnim = GetComponentInChildren<SkeletonAnimation> ();
		ItemType = Random.Range (1, 8);
		if (ItemType == 6) {

			ItemType = Random.Range (1, 8);
			if (ItemType == 6) {
				ItemType = 1;
			}
		}
		// The skin name is the number as text, such as "3".
		ThisAnim.initialSkinName = ItemType.ToString ();

		ThisAnim.skeleton.SetSkin (ItemType.ToString ());
	}
	
	// Update is called once per frame
	void Update () {
		if (TillDead < Time.realtimeSinceStartup) {
			TillDead = 12341234;
			transform.position = new Vector2 (1000, 5000);
		}

		if (TillLive < Time.realtimeSinceStartup) {
			TillLive = 12341234;
			ThisAnim.AnimationName = "idle";
		}
	}

	public void set(){
		GetComponent<CircleCollider2D>().enabled = true;
		Taken = false;
		TillDead = 12341234;
		ThisAnim.AnimationName = "spawn";
		TillLive = Time.realtimeSinceStartup + 0.5f;
		ItemType = Random.Range (1, 8);
		if (ItemType == 6) {
				
			ItemType = Random.Range (1, 8);
			if (ItemType == 6) {
				ItemType = 1;
			}
		}
		ThisAnim.initialSkinName = ItemType.ToString ();

		ThisAnim.skeleton.SetSkin (ItemType.ToString ());
	}

	public void pop(){
		GetComponent<CircleCollider2D>().enabled = false;
		Taken = true;
		ThisAnim.AnimationName = "pickup";
		TillDead = Time.realtimeSinceStartup + 0.5f;
	}
}
