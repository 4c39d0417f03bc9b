using UnityEngine;

public class CameraController : MonoBehaviour {

	public Transform Player;
	public Transform Player2;
	public Transform Player3;
	public Transform Player4;

	public GameObject Boss;

	private BossController BossStat;

	public AudioClip Alternate;

	public AudioSource ThisAudio;
	// Use this for initialization
	void Start () {
//		Set Boss Stats equal to boss staus
		BossStat = Boss.GetComponent<BossController>();

	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel(0);
		}

		float Newx = 0;
		float Newy = 0;

		int Visible = 0;
//		Check all the players if they are close enough to the camera to actually be visible before adding them to the stats 
		if (Player.transform.position.x < 500) {
			Visible++;
			Newx += Player.transform.position.x;
			Newy += Player.transform.position.y;
		}

		if (Player2.transform.position.x < 500) {
			Visible++;
			Newx += Player2.transform.position.x;
			Newy += Player2.transform.position.y;
		}

		if (Player3.transform.position.x < 500) {
			Visible++;
			Newx += Player3.transform.position.x;
			Newy += Player3.transform.position.y;
		}

		if (Player4.transform.position.x < 500) {
			Visible++;
			Newx += Player4.transform.position.x;
			Newy += Player4.transform.position.y;
		}

		Newx /= Visible;
		Newy /= Visible;

		if (BossStat.Hitpoints < 100) {
//			If boss hitpoints is low, camera follows boss
			Newx = Boss.transform.position.x;
			Newy = Boss.transform.position.y;

			Camera.main.orthographicSize = 4;
			if (ThisAudio.clip != Alternate) {
				ThisAudio.clip = Alternate;
				ThisAudio.Play ();
			}
		}

		if (Mathf.Abs(Newx - transform.position.x) > 1 || Mathf.Abs(Newy - transform.position.y) > 1) {
			transform.position = new Vector3 (Mathf.Lerp (transform.position.x, Newx, 0.01f), Mathf.Lerp (transform.position.y, Newy, 0.01f), transform.position.z);

		}
	}

	public void Shake(){
		float Offset = Random.Range (0, 2);
		if (Offset == 0) {
			Offset = -0.1f;
		} else {
			Offset = 0.1f;
		}
		transform.position = new Vector3 (transform.position.x, transform.position.y + Offset, -10);
	}

}
