using UnityEngine;

public class Menu : MonoBehaviour {
	private float test;
	// Use this for initialization
	void Start () {
			test = 12341234;
	}
	
	// Update is called once per frame
	void Update () {
		if (test < Time.realtimeSinceStartup) {
			Application.LoadLevel(1);
		}
		if (Input.GetButton ("Fire1")) {
			SFXController.Instance.PlaySound("Win");
			test = Time.realtimeSinceStartup+ 1;
		}

		if (Input.GetKey (KeyCode.Space)) {
			SFXController.Instance.PlaySound("Win");
			test = Time.realtimeSinceStartup+ 1;
		}
	}
}
