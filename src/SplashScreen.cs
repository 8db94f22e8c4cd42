/*
 * Resets time scale, loads scene index 1 after five seconds, and plays a drop sound on each
 * collision.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

	public AudioClip Drop;
	
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Invoke ("NEXT", 5f);
	}
	
	public void NEXT() {
		Application.LoadLevel (1);
	}

	void OnCollisionEnter2D (Collision2D collider) {
		GetComponent<AudioSource> ().PlayOneShot (Drop);

	}

}
