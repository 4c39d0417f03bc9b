using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class MapController : MonoBehaviour {

	public int[,,] Map = new int[90,50,8];
	public GameObject Player1;
	public GameObject Player2;
	public GameObject Player3;
	public GameObject Player4;
	public GameObject Gumbo;
	public GameObject Bomber;
	public BossController Boss;
	private int playerSpawns;
	public Sprite[] GroundSprites = new Sprite[20];
	public GameObject GroundTile;

	private float Times;

	private int bossSpots;

	private List<GameObject> ControlPoints = new List<GameObject>();
	
	// Use this for initialization
	void Start () {

		// Auto detect controllers
		int Lol = 0;
		foreach (string name in Input.GetJoystickNames()){
			Lol++;




		}
		playerSpawns = 0;
		LoadPNG (Application.dataPath + "//StreamingAssets//" + "TilesetFinal.png");
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load (Application.dataPath + "//StreamingAssets//" + "MapFinal.tmx");

		int X = 0;
		int Y = 44;
		int Z = 0;
		foreach(XmlNode Lux in xmlDoc.DocumentElement.ChildNodes)
		{

			if (Lux.Name.ToString() == "layer") {
					Debug.Log(Lux.Attributes["name"].Value.ToString());
						foreach(XmlNode Lix in Lux.ChildNodes)
					    {
				
						foreach(XmlNode Liz in Lix.ChildNodes)
						{
						if (int.Parse(Liz.Attributes["gid"].Value.ToString()) == 0) {
							Map [X, Y, Z] = 1;
						} else {
							Map [X, Y, Z] = int.Parse (Liz.Attributes ["gid"].Value.ToString()) - 16;
						}


							X += 1;


							if (X == 80) {
								Y -= 1;
								X = 0;
							}
				}
					}
						Z += 1;
				Y = 44;
				X = 0;
			}
			
		}

		for (int k = 1; k < 7; k++) {
				for (int i = 0; i < 80; i++) {
						for (int j = 0; j < 45; j++) {
								switch (Map [i, j, k]) {
								case 0:
										break;
								case 1:
					//safe

										GameObject Collidwiggle = Instantiate (GroundTile);
										Collidwiggle.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										Collidwiggle.transform.parent = transform;
					Collidwiggle.GetComponent<BoxCollider2D>().enabled = false;
					Collidwiggle.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [0];
					Collidwiggle.GetComponentInChildren<SpriteRenderer>().sortingOrder = 0;
										break;
								case 2:
					//safe and not collidebile

										GameObject Collidwiggles = Instantiate (GroundTile);
										Collidwiggles.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										Collidwiggles.transform.parent = transform;
					Collidwiggles.GetComponent<BoxCollider2D>().enabled = false;
					Collidwiggles.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [1];
					Collidwiggles.GetComponentInChildren<SpriteRenderer>().sortingOrder = 0;
										break;
								case 3:
					//MIXED safe
				
										GameObject NoForce = Instantiate (GroundTile);
										NoForce.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										NoForce.transform.parent = transform;

					NoForce.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [2];
					NoForce.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
					NoForce.layer = 13;
										break;
								case 4:
										break;
								case 5:
					//Swing
					
										GameObject force = Instantiate (GroundTile);
										force.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										force.transform.parent = transform;

					force.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [4];
					force.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
					force.layer = 4;
					force.tag = "Swing";
					break;
				case 6:
					//Lava

					GameObject other = Instantiate (GroundTile);
					other.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					other.transform.parent = transform;
					other.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [5];
					other.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
					other.layer = 8;
					other.name = "lava";
					other.tag = "Spike";

					break;
				case 9:
					//Players
					if(playerSpawns < Lol){
				switch(playerSpawns){
				case 0:				
					Player1.GetComponent<PlayerController>().SpawnLocation = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					break;
				case 1:				
					Player2.GetComponent<PlayerController>().SpawnLocation = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					break;
				case 2:				
					Player3.GetComponent<PlayerController>().SpawnLocation = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					break;
				case 3:				
					Player4.GetComponent<PlayerController>().SpawnLocation = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					break;
				}
				playerSpawns ++;
					}
					break;
				case 10:
					//Boss spawn
					switch(bossSpots){
						case 0:
						Boss.Location1 = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
						break;
						case 1:
						Boss.Location2 = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
						break;
						case 2:
						Boss.Location3 = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
						break;
						case 3:
						Boss.Location4 = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
						break;
						case 4:
						Boss.Location5 = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
						break;
						case 5:
						Boss.Location6 = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
						break;
					}
					bossSpots += 1;
					break;
				case 11:
					//Bomber

					GameObject Bombz = Instantiate (Bomber);
					Bombz.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					Bombz.GetComponent<EnemyBumpController>().SpawnLoc = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					Bombz.GetComponent<SpringJoint2D> ().connectedAnchor = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					break;
				case 12:
					//Gumbo

					GameObject Gumboz = Instantiate (Gumbo);
					Gumboz.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					Gumboz.GetComponent<EnemyBumpController>().SpawnLoc = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					Gumboz.GetComponent<SpringJoint2D> ().connectedAnchor = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));

					break;
								}
						}
				}
		}

		if (Lol < 4) {
			Player4.GetComponent<PlayerController>().enabled = false;
						Player4.transform.position = new Vector2 (1000, 0);
				}
		if (Lol < 3) {
			Player3.GetComponent<PlayerController>().enabled = false;
			Player3.transform.position = new Vector2 (1000, 0);
		}
		
		if (Lol < 2) {
			Player2.GetComponent<PlayerController>().enabled = false;
			Player2.transform.position = new Vector2 (1000, 0);
		}

		Times = Time.realtimeSinceStartup + 3;
		Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (Times < Time.realtimeSinceStartup) {
			Time.timeScale = 1;
			Times = 213421343.0f;				
		}
	}



	public void LoadPNG(string filePath)
	{
		
		Texture2D tex = null;
		
		if (File.Exists(filePath))
		{
			byte[] fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(192, 192);
			tex.filterMode = FilterMode.Point;
			tex.LoadImage(fileData); 
		}
		int Count = 0;
		for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 4; j++) {
								GroundSprites [Count] = Sprite.Create (tex, new Rect (j * 48, 144 - (i * 48), 47, 47), new Vector2 (0,0), 100.0f );
						Count ++;
						}

		}
	}
}
