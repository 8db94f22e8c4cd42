using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code the scenes that the scripts look up, the splash (0) and the game (3), as the editor
/// would have set them up. There are no scene files; art and sound are blank placeholders named after
/// the field that holds them.
/// </summary>
public static class Scenes {

	static readonly Type[] assets = { typeof (AudioClip), typeof (Sprite), typeof (Font), typeof (Texture2D), typeof (Material) };
	static readonly string[] dragons = { "b1", "b2", "b3", "g1", "g2", "g3", "r1", "r2", "r3", "golden", "black" };

	public static void Build (int index) {
		if (index == 0) {
			Splash ();
		} else if (index == 3) {
			Game ();
		} else {
			Engine.Log ("scene " + index + " is not in this project: the scene is empty");
		}
	}

	static void Splash () {
		GameObject splash = new GameObject ("Splash");
		Fill (splash.AddComponent<SplashScreen> ());
		splash.AddComponent<AudioSource> ();
		splash.AddComponent<Collider2D> ();
		new GameObject ("Ground").AddComponent<Collider2D> ();
	}

	static void Game () {
		GameObject player = Body ("PlayerBird", "Player", 0.6f, false);
		player.layer = 9;
		player.AddComponent<AudioSource> ();
		BirdMovement bird = Fill (player.AddComponent<BirdMovement> ());
		foreach (string name in dragons) {
			GameObject body = new GameObject (name) { tag = name };
			body.AddComponent<SpriteRenderer> ().sharedMaterial = new Material { name = "def", color = Tint (name) };
			body.AddComponent<Animator> ();
			body.SetActive (false);
			typeof (BirdMovement).GetField (name).SetValue (bird, body);
		}
		bird.fireFlame = bird.fire = Inactive ("fireFlame");
		bird.iceFlame = bird.ice = Inactive ("iceFlame");
		bird.acidFlame = bird.acid = Inactive ("acidFlame");
		bird.goldenFlame = Inactive ("goldenFlame");
		bird.blackFlame = Inactive ("blackFlame");
		bird.Music = Inactive ("Music");
		bird.friendDraPos = new GameObject ("friendDraPos").transform;
		bird.friendDraPos.position = new Vector3 (-1, 1, 0);

		GameObject boss = Body ("BossDra", "BossDra", 0, false);
		boss.transform.position = new Vector3 (3, 6, 0);
		boss.AddComponent<Animator> ();
		enemyDragon enemy = Fill (boss.AddComponent<enemyDragon> ());

		GameObject score = new GameObject ("Score");
		score.AddComponent<GUIText> ();
		Fill (score.AddComponent<Score> ());
		foreach (string sky in new[] { "sky1", "sky2" }) {
			GameObject layer = new GameObject (sky) { tag = sky };
			layer.AddComponent<SpriteRenderer> ();
			Fill (layer.AddComponent<chaneColorSky> ());
		}
		GameObject eye = new GameObject ("dragonEye");
		eye.AddComponent<Renderer> ();
		eye.AddComponent<eyeCloseScript> ();

		bird.bulletPrefab = enemy.bulletPrefab = Prefab ("Bullets");
		bird.fireBallPrefab = Prefab ("fireAttack");
		bird.iceBallPrefab = Prefab ("iceAttack");
		bird.acidBallPrefab = Prefab ("acidAttack");
		bird.blackBallPrefab = Prefab ("BlackBall");
		bird.goldenBallPrefab = Prefab ("goldenBall");
		bird.badGasPrefab = Prefab ("badGas");
		enemy.acidBallPrefab = Prefab ("enemyAcidBall");
		enemy.iceBallPrefab = Prefab ("enemyWaterBall");
		enemy.fireBallPrefab = Prefab ("enemyFireBall");
		enemy.eye = Prefab ("eye").gameObject;
		bird.PointsFly = Prefab ("PointsFly").gameObject;
		bird.FriendDra = Prefab ("FriendDra", false).gameObject;
	}

	/// <summary>
	/// Puts a thing with that tag just ahead of the player, as the level's spawner would.
	/// </summary>
	public static void Spawn (string tag) {
		Vector3 player = (GameObject.Find ("PlayerBird") ?? throw new ArgumentException ("no player in this scene")).transform.position;
		GameObject thing = Body (tag, tag, 0, true);
		thing.transform.position = new Vector3 (player.x + 1, player.y, 0);
		thing.AddComponent<Animator> ();
		Fill (thing.AddComponent<Killme> ());
	}

	static GameObject Body (string name, string tag, float gravityScale, bool trigger) {
		GameObject body = new GameObject (name) { tag = tag };
		body.AddComponent<Rigidbody2D> ().gravityScale = gravityScale;
		body.AddComponent<Collider2D> ().isTrigger = trigger;
		body.AddComponent<SpriteRenderer> ();
		return body;
	}

	/// <summary>
	/// A prefab is kept out of the scene: only its copies run.
	/// </summary>
	static Rigidbody2D Prefab (string tag, bool killme = true) {
		GameObject prefab = Body (tag, tag, 0, true);
		if (killme) {
			Fill (prefab.AddComponent<Killme> ());
		}
		Engine.objects.Remove (prefab);
		return prefab.GetComponent<Rigidbody2D> ();
	}

	static GameObject Inactive (string name) {
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	static Color Tint (string dragon) {
		if (dragon == "golden") {
			return new Color (1f, 0.8f, 0.2f);
		} else if (dragon == "black") {
			return new Color (0.2f, 0.2f, 0.2f);
		}
		return dragon[0] == 'b' ? new Color (0.5f, 0.7f, 1f) : dragon[0] == 'g' ? new Color (0.5f, 1f, 0.5f) : new Color (1f, 0.5f, 0.5f);
	}

	/// <summary>
	/// Sets each empty public art or sound field of a script to a placeholder named after the field.
	/// </summary>
	static T Fill<T> (T script) where T : MonoBehaviour {
		foreach (FieldInfo field in typeof (T).GetFields ().Where (f => assets.Contains (f.FieldType) && f.GetValue (script) == null)) {
			UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance (field.FieldType);
			asset.name = field.Name;
			field.SetValue (script, asset);
		}
		return script;
	}
}
