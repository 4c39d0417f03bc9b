// The host's part: builds each level's scene from the game's own components, wired through their public
// fields as Unity would load the level. Used by the start (Program.cs) and by the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UnityEngine;

public static class Scenes {
	// Registers the builders of level 0, the menu, and level 1, the arena.
	public static void Register() {
		Engine.Levels[0] = Menu;
		Engine.Levels[1] = Arena;
	}

	/// <summary>
	/// The sound effects are built before the Menu object, so the SFX object is already in the
	/// scene when the menu's scripts first run.
	/// </summary>
	static void Menu() {
		Sounds();
		new GameObject("Menu", typeof(Menu));
	}

	static void Arena() {
		Sounds();
		// The three effects, both enemies and the ground tile are turned into prefabs as soon as
		// they are built. They leave the scene and only their Instantiate clones play, which is
		// why tests look for names such as "gumbo(Clone)".
		GameObject explosion = Effect("Explosion");
		GameObject impact = Effect("Impact");
		GameObject blood = Effect("Blood");
		GameObject gumbo = Enemy("gumbo", false, explosion);
		GameObject bomber = Enemy("bomber", true, explosion);
		GameObject tile = new GameObject("GroundTile", typeof(BoxCollider2D));
		// The tile's sprite sits on a child, and Engine.Prefab takes the whole hierarchy out of
		// the scene, so the child is not left behind as a loose object.
		Child(tile, "Sprite", typeof(SpriteRenderer));
		Engine.Prefab(tile);

		var players = new GameObject[4];
		for (int n = 1; n <= 4; n++) {
			players[n - 1] = Animated("Player" + n, "Player", typeof(PlayerController), typeof(Rigidbody2D), typeof(CircleCollider2D));
			// Players stand 3 apart, centred on x 0: n = 1 gives -4.5, then -1.5, 1.5 and 4.5.
			players[n - 1].transform.position = new Vector3(3 * n - 7.5f, 0, 0);
			// Each stick is its own root object, not a child of its player. It is linked back only
			// through PlayerStick and Player, and the player reaches it through MyStick.
			var stick = new GameObject("Stick" + n, typeof(StickController), typeof(BoxCollider2D), typeof(Rigidbody2D)).GetComponent<StickController>();
			stick.Player = n;
			stick.PlayerStick = players[n - 1].transform;
			stick.Bee = Renderer(stick.gameObject, "Bee");
			stick.Slash = Renderer(stick.gameObject, "Slash");
			stick.DuctTape = Renderer(stick.gameObject, "DuctTape");
			stick.Rainbow = new Sprite { name = "Rainbow" };
			stick.Impact = impact;
			stick.Blood = blood;
			var player = players[n - 1].GetComponent<PlayerController>();
			player.PlayerNo = n;
			player.MyStick = stick;
		}

		// The boss carries the "Enemy" tag, the same tag the enemies get in Enemy.
		GameObject bossObject = Animated("Boss", "Enemy", typeof(BossController));
		var boss = bossObject.GetComponent<BossController>();
		boss.A = Child(bossObject, "A", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		boss.B = Child(bossObject, "B", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		boss.C = Child(bossObject, "C", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		boss.Smoke = Renderer(bossObject, "Smoke");
		// The Animator goes on the smoke renderer's own child object, not on the boss.
		boss.SmokeAnim = boss.Smoke.gameObject.AddComponent<Animator>();
		// Bombo and the map's Bomber are the same bomber prefab.
		boss.Bombo = bomber;

		var camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(CameraController)).GetComponent<CameraController>();
		camera.transform.position = new Vector3(0, 0, -10);
		camera.Player = players[0].transform;
		camera.Player2 = players[1].transform;
		camera.Player3 = players[2].transform;
		camera.Player4 = players[3].transform;
		camera.Boss = bossObject;
		camera.ThisAudio = camera.GetComponent<AudioSource>();
		// A 60-second clip, so once started it keeps isPlaying true for a long run.
		camera.Alternate = new AudioClip("Alternate", 60);

		var map = new GameObject("Map", typeof(MapController)).GetComponent<MapController>();
		map.Player1 = players[0];
		map.Player2 = players[1];
		map.Player3 = players[2];
		map.Player4 = players[3];
		map.Boss = boss;
		map.GroundTile = tile;
		map.Gumbo = gumbo;
		map.Bomber = bomber;

		var pickups = new GameObject("Pickups", typeof(PickupController)).GetComponent<PickupController>();
		pickups.Pickup1 = Animated("Item1", "Item", typeof(ItemController), typeof(CircleCollider2D));
		pickups.Pickup2 = Animated("Item2", "Item", typeof(ItemController), typeof(CircleCollider2D));
		pickups.Pickup3 = Animated("Item3", "Item", typeof(ItemController), typeof(CircleCollider2D));
		// The heart is a prefab template, and Hearts starts empty.
		pickups.Heart = Engine.Prefab(new GameObject("Heart", typeof(HeartController), typeof(SpriteRenderer)));
		pickups.Hearts = new List<GameObject>();

		var overlay = new GameObject("Overlay", typeof(SpriteRenderer), typeof(LoadOverlay)).GetComponent<LoadOverlay>();
		overlay.Over = overlay.GetComponent<SpriteRenderer>();
	}

	// Every level: the sound effects, with a clip for each of their AudioClip fields.
	static void Sounds() {
		var sfx = new GameObject("SFX", typeof(AudioSource), typeof(SFXController)).GetComponent<SFXController>();
		sfx.SoundPlayer = sfx.GetComponent<AudioSource>();
		// Each AudioClip field gets a clip named after the field, 0.5 s long. The tests identify
		// sounds by that name and wait out that length before a new sound can play.
		foreach (FieldInfo field in typeof(SFXController).GetFields()) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(sfx, new AudioClip(field.Name, 0.5f));
			}
		}
	}

	static GameObject Child(GameObject parent, string name, params Type[] parts) {
		var child = new GameObject(name, parts);
		// The child is attached while its parent still sits at the origin, so its local offset is
		// zero and it follows when the parent is moved later, as the players are.
		child.transform.parent = parent.transform;
		return child;
	}

	// A hidden renderer that the scripts show when needed.
	static SpriteRenderer Renderer(GameObject parent, string name) {
		var renderer = Child(parent, name, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		// Renderers start hidden.
		renderer.enabled = false;
		return renderer;
	}

	// An object drawn by a Spine skeleton in a child.
	static GameObject Animated(string name, string tag, params Type[] parts) {
		// The tag is set by the initializer after the constructor has already added the object to
		// the scene.
		var animated = new GameObject(name, parts) { tag = tag };
		Child(animated, "Skeleton", typeof(SkeletonAnimation));
		return animated;
	}

	static GameObject Enemy(string name, bool bomb, GameObject explosion) {
		GameObject enemy = Animated(name, "Enemy", typeof(EnemyBumpController), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(CircleCollider2D));
		enemy.GetComponent<EnemyBumpController>().IsBomb = bomb;
		enemy.GetComponent<EnemyBumpController>().Explosion = explosion;
		return Engine.Prefab(enemy);
	}

	/// <summary>
	/// Effects carry a ShortLifeController, which the tests expect to remove each clone after about
	/// 1.25 real seconds.
	/// </summary>
	static GameObject Effect(string name) {
		return Engine.Prefab(new GameObject(name, typeof(SpriteRenderer), typeof(ShortLifeController)));
	}
}
