/*
 * Gives short-lived projectiles and pickups a lifetime based on their tag, tints player bullets to
 * match the stored dragon type, and settles trigger contacts between player attacks, shields and
 * enemy balls. Start runs once for each spawned object and schedules its removal, and the trigger
 * handler may remove it sooner. The handler checks the tag of the object carrying this script, so
 * the same component serves player attacks, pickups and enemy balls. Each clash plays one shared
 * sound through the player's audio source.
 */
using UnityEngine;

public class Killme : MonoBehaviour {
	
	GameObject Dragon;
	GameObject Player;
	public AudioClip bumpbullets;

	void Start () {
		
		// The player is looked up by tag and used only as the audio source for the clash sound, so
		// the scene needs an object tagged Player.
		Player = GameObject.FindGameObjectWithTag ("Player");
		Dragon = GameObject.FindGameObjectWithTag (PlayerPrefs.GetString ("DraType", "b1")); 

		// This branch and the next both give a ten-second life; Destroy with a delay only
		// schedules removal, so an immediate Destroy from a trigger still takes effect first.
		if (gameObject.tag == "bfBlack" || gameObject.tag == "bfBlue" || gameObject.tag == "bfRed" || gameObject.tag == "bfGreen" || gameObject.tag == "bfDGreen") {
			Destroy (gameObject, 10);
		} else if (gameObject.tag == "bfBrown" || gameObject.tag == "bfYellow" || gameObject.tag == "bfCyan" || gameObject.tag == "bfPink") {
			Destroy (gameObject, 10);
		} else if (gameObject.tag == "Bullets") {
			Color MyColor;
			// DraType is read here without a default, so when nothing is stored no case matches
			// and the bullet turns yellow, while the Dragon lookup above falls back to b1.
			if (PlayerPrefs.GetString ("DraType") == "r1") {
				MyColor = new Color (0.9f, 0.2f, 0f);
			} else if (PlayerPrefs.GetString ("DraType") == "r2") {
				MyColor = new Color (0.9f, 0.2f, 0f);
			} else if (PlayerPrefs.GetString ("DraType") == "r3") {
				MyColor = new Color (1f, 0.2f, 0f);
			} else if (PlayerPrefs.GetString ("DraType") == "b1") {
				MyColor = new Color (0.2f, 0.8f, 0.9f);
			} else if (PlayerPrefs.GetString ("DraType") == "b2") {
				MyColor = new Color (0.2f, 0.8f, 0.9f);
			} else if (PlayerPrefs.GetString ("DraType") == "b3") {
				MyColor = new Color (0.2f, 0.8f, 0.9f);
			} else if (PlayerPrefs.GetString ("DraType") == "g1") {
				MyColor = new Color(0f, 0.8f, 0.2f);
			} else if (PlayerPrefs.GetString ("DraType") == "g2") {
				MyColor = new Color(0f, 0.8f, 0.2f);
			} else if (PlayerPrefs.GetString ("DraType") == "g3") {
				MyColor = new Color(0f, 0.8f, 0.2f);
			} else if (PlayerPrefs.GetString ("DraType") == "black") {
				MyColor = new Color(0f, 0f, 0f,1f);
			} else {
				MyColor = new Color (1f, 1f, 0f, 1f);
			}

			// Reading material gives this object its own material instance, so the tint changes
			// only this bullet.
			GetComponent <Renderer> ().material.color = MyColor;

			// Bullets live five seconds, half the life of the tagged pickups and fliers above.
			Destroy (gameObject, 5);
		} else if (gameObject.tag == "DraFlyRed" || gameObject.tag == "DraFlyYel" || gameObject.tag == "DraFlyBlue" || gameObject.tag == "redSpider" || gameObject.tag == "colorSpider") {
			Destroy (gameObject, 10);
		} else if (gameObject.tag == "goldenBall") {
			Destroy (gameObject, 15);
		} else if (gameObject.tag == "BlackBall") {
			Destroy (gameObject, 20);
		}
		else {
			Destroy (gameObject, 5);
		}
	}

	void OnTriggerEnter2D (Collider2D collider) {
		// A bullet and an enemy ball cancel each other, so both are removed.
		if (gameObject.tag == "Bullets" && (collider.gameObject.tag == "enemyAcidBall" || collider.gameObject.tag == "enemyWaterBall" || collider.gameObject.tag == "enemyFireBall")){
			Destroy (collider.gameObject);
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);
			Destroy (gameObject);
		}else if(gameObject.tag == "BlackBall" && (collider.gameObject.tag == "enemyFireBall" || collider.gameObject.tag == "enemyAcidBall" || collider.gameObject.tag == "enemyWaterBall")){
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);
			Destroy (collider.gameObject);
		}else if(gameObject.tag == "iceAttack" && collider.gameObject.tag == "enemyFireBall"){
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);
			Destroy (collider.gameObject);
		}else if (gameObject.tag == "fireAttack" && collider.gameObject.tag == "enemyAcidBall") {
			Destroy(collider.gameObject);
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);

		}else if (gameObject.tag == "acidAttack" && collider.gameObject.tag == "enemyWaterBall") {
			Destroy(collider.gameObject);
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);

		}else if (collider.gameObject.tag == "shieldgreen" && (gameObject.tag == "enemyAcidBall" || gameObject.tag == "enemyWaterBall" || gameObject.tag == "enemyFireBall")) {
			Destroy (gameObject);
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);

		}else if (collider.gameObject.tag == "shieldred" && (gameObject.tag == "enemyAcidBall" || gameObject.tag == "enemyWaterBall" || gameObject.tag == "enemyFireBall")) {
			Destroy (gameObject);
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);

		}else if (collider.gameObject.tag == "shieldblue" && (gameObject.tag == "enemyAcidBall" || gameObject.tag == "enemyWaterBall" || gameObject.tag == "enemyFireBall")) {
			Destroy (gameObject);
			Player.GetComponent<AudioSource> ().PlayOneShot (bumpbullets, 0.2f);
		}
	}
}
