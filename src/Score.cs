/*
 * Tracks a distance-based score and a saved high score, shows them as on-screen text during play,
 * and draws a pause button, a pause menu and a death panel with immediate-mode GUI. Update
 * recomputes the score each frame from the player's horizontal position, and OnGUI reads the same
 * fields. Both depend on the static BirdMovement.DEAD flag. Pausing works by setting
 * Time.timeScale to zero.
 */
using UnityEngine;

public class Score : MonoBehaviour {

	public Font font;

	public GameObject DeadScreen;
	public Texture2D pauseTex;

	private float StartPos;

	private float score;
	private float highScore;

	// Stuff for adding GPGS leaderboard.
	string leaderboard = "YOUR_LEADERBOARD_ID";

	public bool AuthDone = false, pause = false;
	private GameObject Player;

	// Use this for initialization
	void Start () {
		Player = GameObject.Find("PlayerBird");
		// The score counts whole units travelled: with a start x of 3.7 the base is 3, and at x
		// 15.2 the score is 15 - 3 = 12.
		StartPos = Mathf.Floor(Player.transform.position.x);

		score = 0;
		// The high score only rises during a run, and it is written back to PlayerPrefs while the
		// death panel is shown.
		highScore = PlayerPrefs.GetFloat("highScore", 0f);

		// Font size scales with screen height, for example 72 on a screen 1080 pixels high.
		GetComponent<GUIText>().fontSize = Screen.height / 15;
	}

	// Update is called once per frame
	void Update () {
		score = Mathf.Floor (Player.transform.position.x) - StartPos;
	
		if (score > highScore)
		{
			highScore = score;
		}

		if (!BirdMovement.DEAD) {
			GetComponent<GUIText>().text = "Score " + score + "\nHigh Score " + highScore;
		} else {
			// Clearing the text on death leaves the death panel's labels as the only score
			// display.
			GetComponent<GUIText>().text = "";
		}
	}

	void OnGUI()
	{
		// The PingPong periods differ (0.4 to 1.0), so each button's red-to-green colour cycles at
		// its own rate.
		float r1 = Mathf.PingPong(Time.time,  0.4f);
		float r2 = Mathf.PingPong(Time.time,  0.6f);
		float r3 = Mathf.PingPong(Time.time,  0.8f);
		float r4 = Mathf.PingPong(Time.time,  1.0f);

		GUIStyle labelGUIStyle = new GUIStyle();
		labelGUIStyle.fontSize = Screen.height / 15; 	
		labelGUIStyle.font = font;
		labelGUIStyle.normal.textColor = new Color (1f, 1f, 1f, 0.9f);
		labelGUIStyle.alignment = TextAnchor.MiddleCenter;

		GUIStyle buttonGUIStyle0 = new GUIStyle();
		buttonGUIStyle0.fontSize = Screen.height / 10; 	
		buttonGUIStyle0.font = font;
		buttonGUIStyle0.normal.textColor = Color.Lerp(new Color(1.0f,0.0f, 0.0f), new Color(0.0f,1.0f,0.0f), r1);
		buttonGUIStyle0.alignment = TextAnchor.MiddleCenter;

		GUIStyle buttonGUIStyle1 = new GUIStyle();
		buttonGUIStyle1.fontSize = Screen.height / 10; 	
		buttonGUIStyle1.font = font;
		buttonGUIStyle1.normal.textColor = Color.Lerp(new Color(1.0f,0.0f, 0.0f), new Color(0.0f,1.0f,0.0f), r2);
		buttonGUIStyle1.alignment = TextAnchor.MiddleCenter;

		GUIStyle buttonGUIStyle2 = new GUIStyle();
		buttonGUIStyle2.fontSize = Screen.height / 10; 	
		buttonGUIStyle2.font = font;
		buttonGUIStyle2.normal.textColor = Color.Lerp(new Color(1.0f,0.0f, 0.0f), new Color(0.0f,1.0f,0.0f), r3);
		buttonGUIStyle2.alignment = TextAnchor.MiddleCenter;

		GUIStyle buttonGUIStyle3 = new GUIStyle();
		buttonGUIStyle3.fontSize = Screen.height / 10; 	
		buttonGUIStyle3.font = font;
		buttonGUIStyle3.normal.textColor = Color.Lerp(new Color(1.0f,0.0f, 0.0f), new Color(0.0f,1.0f,0.0f), r4);
		buttonGUIStyle3.alignment = TextAnchor.MiddleCenter;

		if (BirdMovement.DEAD)
		{
			// This runs on every GUI pass while dead, so the same value is stored again and again.
			PlayerPrefs.SetFloat("highScore", highScore);
			GUILayout.BeginVertical ();

			GUI.Label(new Rect(Screen.width / 3f, Screen.height / 4f, Screen.width / 3, Screen.height / 25), "Score " + score, labelGUIStyle);
			GUI.Label(new Rect(Screen.width / 3f, Screen.height / 3f, Screen.width / 3, Screen.height / 25), "High Score " + highScore, labelGUIStyle);
			GUI.Label (new Rect ( Screen.width / 3f, Screen.height / 2.3f, Screen.width / 3, Screen.height / 25), "Dragon Eyes " + PlayerPrefs.GetInt("eye"), labelGUIStyle);
	
			// Retry and the pause menu's Restart both load scene index 3, and both Back buttons
			// load index 1.
			if (GUI.Button (new Rect ( Screen.width / 2.5f, Screen.height / 1.65f, Screen.width/5, Screen.height / 12), "Retry", buttonGUIStyle3)) {
				Application.LoadLevel (3);
			}
			if (GUI.Button (new Rect (Screen.width / 1.8f, Screen.height / 1.4f, Screen.width/5, Screen.height / 12), "Back", buttonGUIStyle1)) {
				Application.LoadLevel (1);
			}
			if (GUI.Button (new Rect (Screen.width / 4f, Screen.height / 1.4f , Screen.width/5, Screen.height / 12), "Exit", buttonGUIStyle2)) {
				Application.Quit ();
			}

			GUILayout.EndVertical ();

		}else if(!pause && GUI.Button (new Rect(Screen.width/2 - Screen.width/20,Screen.height / 1.1f ,Screen.width/10,Screen.height / 10),pauseTex)){
			// A zero timeScale stops physics steps and movement scaled by deltaTime, but OnGUI
			// keeps running, so the menu still responds.
			Time.timeScale = 0;
			pause = true;
		}else if(pause){
			// The menu is an else-if chain, so in a pass where one button is clicked, the buttons
			// below it are not drawn.
			if (GUI.Button (new Rect (Screen.width / 2.5f, Screen.height / 4f, Screen.width/5, Screen.height / 10), "Play", buttonGUIStyle3)) {
				// Play is the only path here that restores normal time.
				Time.timeScale = 1;
				pause = false;
			}
			else if (GUI.Button (new Rect(Screen.width / 2.5f,Screen.height / 2.7f, Screen.width/5,Screen.height / 10), "Restart", buttonGUIStyle3)) {
				Application.LoadLevel (3);
				pause = false;
			}
			else if (GUI.Button (new Rect(Screen.width / 2.5f, Screen.height / 2f, Screen.width/5,Screen.height / 10), "Back", buttonGUIStyle3)) {
				Application.LoadLevel (1);
			}
			else if (GUI.Button (new Rect(Screen.width / 2.5f, Screen.height / 1.6f, Screen.width/5,Screen.height / 10), "Exit", buttonGUIStyle3)) {
				Application.Quit ();
			}
		}
	}
}
