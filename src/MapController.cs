/*
 * Builds the level at start. It counts joysticks, cuts the tileset into GroundSprites, and reads
 * the tile layers of a TMX map into Map. It then instantiates tiles and sets player, boss and
 * enemy spawns from layers 1–6, and hides players beyond the controller count. Time stays frozen
 * for a 3 s real-time countdown. Cell (i,j) maps to world position (-19.56+0.48i, -11.22+0.48j).
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class MapController : MonoBehaviour {

	/// <summary>
	/// Each layer fills only 80×45 cells; a map with more than 8 layers would index past Z.
	/// </summary>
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

	private float CountdownEnd;

	private int bossSpots;

	private List<GameObject> ControlPoints = new List<GameObject>();
	
	// Use this for initialization
	void Start () {

		// Auto detect controllers
		int Controllers = 0;
		// The number of names returned limits player spawns and decides which players are
		// disabled.
		foreach (string name in Input.GetJoystickNames()){
			Controllers++;




		}
		playerSpawns = 0;
		LoadPNG (Application.dataPath + "//StreamingAssets//" + "TilesetFinal.png");
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.Load (Application.dataPath + "//StreamingAssets//" + "MapFinal.tmx");

		int X = 0;
		int Y = 44;
		int Z = 0;
		foreach(XmlNode Layer in xmlDoc.DocumentElement.ChildNodes)
		{

			// Each layer element takes the next Z. Tiles are listed from the top row down, so the
			// first goes to (0,44), the 80th to (79,44) and the 81st to (0,43).
			if (Layer.Name == "layer") {
					Debug.Log(Layer.Attributes["name"].Value);
						foreach(XmlNode Data in Layer.ChildNodes)
					    {
				
						foreach(XmlNode Tile in Data.ChildNodes)
						{
						// gid 0 becomes code 1. Other gids drop by 16, so gid 25 becomes 9, a
						// player spawn.
						if (int.Parse(Tile.Attributes["gid"].Value) == 0) {
							Map [X, Y, Z] = 1;
						} else {
							Map [X, Y, Z] = int.Parse (Tile.Attributes ["gid"].Value) - 16;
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

		// Layers 0 and 7 are skipped, and codes 0, 4 or unlisted produce nothing.
		for (int k = 1; k < 7; k++) {
				for (int i = 0; i < 80; i++) {
						for (int j = 0; j < 45; j++) {
								switch (Map [i, j, k]) {
								case 0:
										break;
								case 1:
					//safe

										GameObject SafeTile = Instantiate (GroundTile);
										// Set before parenting, so this acts as a world position,
										// which parenting keeps. For example, i=10 and j=5 give
										// (-14.76, -8.82).
										SafeTile.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										SafeTile.transform.parent = transform;
					// Codes 1 and 2 differ only in sprite; both have no collider and draw at
					// sortingOrder 0.
					SafeTile.GetComponent<BoxCollider2D>().enabled = false;
					SafeTile.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [0];
					SafeTile.GetComponentInChildren<SpriteRenderer>().sortingOrder = 0;
										break;
								case 2:
					//safe and not collidebile

										GameObject SafeOpenTile = Instantiate (GroundTile);
										SafeOpenTile.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										SafeOpenTile.transform.parent = transform;
					SafeOpenTile.GetComponent<BoxCollider2D>().enabled = false;
					SafeOpenTile.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [1];
					SafeOpenTile.GetComponentInChildren<SpriteRenderer>().sortingOrder = 0;
										break;
								case 3:
					//MIXED safe
				
										GameObject MixedTile = Instantiate (GroundTile);
										MixedTile.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										MixedTile.transform.parent = transform;

					MixedTile.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [2];
					MixedTile.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
					MixedTile.layer = 13;
										break;
								case 4:
										break;
								case 5:
					//Swing
					
										GameObject SwingTile = Instantiate (GroundTile);
										SwingTile.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
										SwingTile.transform.parent = transform;

					SwingTile.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [4];
					SwingTile.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
					SwingTile.layer = 4;
					SwingTile.tag = "Swing";
					break;
				case 6:
					//Lava

					GameObject LavaTile = Instantiate (GroundTile);
					LavaTile.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					LavaTile.transform.parent = transform;
					LavaTile.GetComponentInChildren<SpriteRenderer>().sprite = GroundSprites [5];
					LavaTile.GetComponentInChildren<SpriteRenderer>().sortingOrder = 1;
					LavaTile.layer = 8;
					LavaTile.name = "lava";
					LavaTile.tag = "Spike";

					break;
				case 9:
					//Players
					if(playerSpawns < Controllers){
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

					GameObject NewBomber = Instantiate (Bomber);
					NewBomber.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					// Map enemies spawn, respawn and anchor their spring at the same cell.
					NewBomber.GetComponent<EnemyBumpController>().SpawnLoc = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					NewBomber.GetComponent<SpringJoint2D> ().connectedAnchor = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					break;
				case 12:
					//Gumbo

					GameObject NewGumbo = Instantiate (Gumbo);
					NewGumbo.transform.localPosition = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					NewGumbo.GetComponent<EnemyBumpController>().SpawnLoc = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));
					NewGumbo.GetComponent<SpringJoint2D> ().connectedAnchor = new Vector2 (-19.56f + (i * 0.48f), -11.22f + (j * 0.48f));

					break;
								}
						}
				}
		}

		// Unused players move to x=1000, which CameraController's x<500 test leaves out of the
		// camera average.
		if (Controllers < 4) {
			Player4.GetComponent<PlayerController>().enabled = false;
						Player4.transform.position = new Vector2 (1000, 0);
				}
		if (Controllers < 3) {
			Player3.GetComponent<PlayerController>().enabled = false;
			Player3.transform.position = new Vector2 (1000, 0);
		}
		
		if (Controllers < 2) {
			Player2.GetComponent<PlayerController>().enabled = false;
			Player2.transform.position = new Vector2 (1000, 0);
		}

		CountdownEnd = Time.realtimeSinceStartup + 3;
		// realtimeSinceStartup keeps counting while timeScale is 0, which lets the countdown end.
		Time.timeScale = 0;
	}
	
	// Update is called once per frame
	void Update () {

		if (CountdownEnd < Time.realtimeSinceStartup) {
			Time.timeScale = 1;
			// Pushing the deadline far ahead makes the unfreeze happen once.
			CountdownEnd = 213421343.0f;				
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
		// Cuts a 4×4 grid of 48-pixel cells into GroundSprites[0..15], with rows counted from the
		// top because texture y runs upward. For example, Count 5 (i=1, j=1) uses rect (48,96).
		// Each cut is 47×47 with a bottom-left pivot.
		for (int i = 0; i < 4; i++) {
				for (int j = 0; j < 4; j++) {
								GroundSprites [Count] = Sprite.Create (tex, new Rect (j * 48, 144 - (i * 48), 47, 47), new Vector2 (0,0), 100.0f );
						Count ++;
						}

		}
	}
}
