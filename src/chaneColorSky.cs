/*
 * Chooses background sprites for the far layer (sky1) and near layer (sky2) from the stored
 * location, tints the near layers one random colour, and cycles the far layer between two colours
 * outside the cave.
 */
using UnityEngine;

public class chaneColorSky : MonoBehaviour {

	public Sprite jungleNear;
	public Sprite jungleFar;
	public Sprite caveNear;
	public Sprite caveFar;
	public Sprite mountainNear;
	public Sprite mountainFar;

	public Color colorStart = Color.red;
	public Color colorEnd = Color.green;
	public float duration = 1f;

	string loc = "";

	// Use this for initialization
	void Start () {
		// When location is unset or unmatched, no branch runs and the sprite assigned in the scene
		// stays.
		if (gameObject.tag == "sky1" && PlayerPrefs.GetString ("location") == "jungle") {
			gameObject.GetComponent<SpriteRenderer> ().sprite = jungleFar;
		} else if (gameObject.tag == "sky1" && PlayerPrefs.GetString ("location") == "cave") {
			gameObject.GetComponent<SpriteRenderer> ().sprite = caveFar;
		} else if (gameObject.tag == "sky1" && PlayerPrefs.GetString ("location") == "mountain") {
			gameObject.GetComponent<SpriteRenderer> ().sprite = mountainFar;
		} else if (gameObject.tag == "sky2" && PlayerPrefs.GetString ("location") == "jungle") {
			gameObject.GetComponent<SpriteRenderer> ().sprite = jungleNear;
		} else if (gameObject.tag == "sky2" && PlayerPrefs.GetString ("location") == "cave") {
			gameObject.GetComponent<SpriteRenderer> ().sprite = caveNear;
		} else if (gameObject.tag == "sky2" && PlayerPrefs.GetString ("location") == "mountain") {
			gameObject.GetComponent<SpriteRenderer> ().sprite = mountainNear;
		}


		// This lookup defaults to cave, so with nothing stored the far layer does not animate in
		// Update.
		loc = PlayerPrefs.GetString ("location", "cave");

		float tempR = Random.Range (0.0f, 1f);
		float tempG = Random.Range (0.0f, 1f);
		float tempB = Random.Range (0.0f, 1f);

		Color randomColour = new Color (tempR, tempG, tempB, 1.0f);


		// Every object running this Start repaints all near layers with its own random colour, so
		// whichever Start runs last sets the final tint.
		GameObject[] nearSkies = GameObject.FindGameObjectsWithTag ("sky2");
		foreach (GameObject t in nearSkies) {
			t.GetComponent <Renderer> ().material.color = randomColour;
		}
	}

	// Update is called once per frame
	void Update () {
		if (gameObject.tag == "sky1" && loc != "cave") {
			// Dividing by duration maps the ping-pong to 0..1: with duration 1 at Time.time 1.5,
			// PingPong gives 0.5 and the colour sits halfway.
			float t = Mathf.PingPong (Time.time, duration) / duration;
			GetComponent<Renderer> ().material.color = Color.Lerp (colorStart, colorEnd, t);
		}
	}
}
