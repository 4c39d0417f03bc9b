/*
 * Loads NewOverlay.png from StreamingAssets at start and shows it on Over as a 3840×2160 sprite.
 * It uses point filtering, a centred pivot and 100 pixels per unit.
 */
using UnityEngine;
using System.IO;

public class LoadOverlay : MonoBehaviour {

	private Sprite OverlaySprite;
	public SpriteRenderer Over;
	// Use this for initialization
	void Start () {
		LoadPNG (Application.dataPath + "//StreamingAssets//NewOverlay.png");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public void LoadPNG(string filePath)
	{
		
		Texture2D tex = null;
		
		if (File.Exists(filePath))
		{
			byte[] fileData = File.ReadAllBytes(filePath);
			tex = new Texture2D(3840,2160);
			tex.filterMode = FilterMode.Point;
			tex.LoadImage(fileData); 
		}
		OverlaySprite = Sprite.Create(tex, new Rect(0, 0 , 3840, 2160), new Vector2(0.5f , 0.5f ),100.0f);
		Over.sprite = OverlaySprite;
		
	}
}
