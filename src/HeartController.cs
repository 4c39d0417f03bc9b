/*
 * Glides the sprite toward Target at a rate that varies per instance and fades it over the last 20
 * units. Within 3 units it jumps to x=±20, on the side opposite Target, at a random height.
 */
using UnityEngine;

public class HeartController : MonoBehaviour {

	public Vector2 Target;

	private SpriteRenderer SR;

	private float mod;
	// Use this for initialization
	void Start () {
		SR = GetComponent<SpriteRenderer> ();
		mod = Random.Range (0.0001f, 0.001f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector2 (Mathf.Lerp (transform.position.x, Target.x, 0.001f+mod), Mathf.Lerp (transform.position.y, Target.y, 0.001f+mod));
		float Distance = Vector2.Distance (transform.position, Target);
		if (Distance < 20) {
						SR.color = new Color (1, 1, 1, (Distance / 20));
						if (Distance < 3) {
								if (Target.x > 0) {
										transform.position = new Vector2 (-20, Random.Range (-12f, 12f));
								} else {
										transform.position = new Vector2 (20, Random.Range (-12f, 12f));
								}
						}
				}
	}
}
