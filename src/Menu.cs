using UnityEngine;

public class Menu : MonoBehaviour {
	private float LoadTime;
	// Use this for initialization
	void Start () {
			LoadTime = 12341234;
	}
	
	// Update is called once per frame
	void Update () {
		if (LoadTime < Time.realtimeSinceStartup) {
			Application.LoadLevel(1);
		}
		if (Input.GetButton ("Fire1")) {
			SFXController.Instance.PlaySound("Win");
			LoadTime = Time.realtimeSinceStartup+ 1;
		}

		if (Input.GetKey (KeyCode.Space)) {
			SFXController.Instance.PlaySound("Win");
			LoadTime = Time.realtimeSinceStartup+ 1;
		}
	}
}
