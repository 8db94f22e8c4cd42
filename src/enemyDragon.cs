/*
 * Runs an enemy dragon that hovers ahead of the player, fires the ball type matching its random
 * tint, loses life to player attacks, and on death drops one eye and falls. Awake fixes the type,
 * OnEnable resets life and starts a once-a-second retarget, and Update moves toward that target
 * and fires until life runs out. The static instance field points to the most recently awakened
 * enemy.
 */
using UnityEngine;

public class enemyDragon : MonoBehaviour {

	public AudioClip killed, woosh;
	
	public Sprite deadDra, blood;

	public Rigidbody2D acidBallPrefab;
	public Rigidbody2D iceBallPrefab;
	public Rigidbody2D fireBallPrefab;
	public Rigidbody2D bulletPrefab;

	public int life;
	public int maxlife;

	public static enemyDragon instance;

	public float speed = 2;
	float targetY;
	float offsetX;
	float step;
	float shootTime = 2;
	float powerBall;

	Vector3 target = new Vector3();
	
	GameObject Player;

	public float DraSpeed;
	int rand;
	bool greenHit;
	bool eyeBool;

	Color randomColour;
	int mode;

	public GameObject eye;
	
	void Awake (){
		// Only mode 0 consumes golden and black balls on contact; the default is 1.
		mode = PlayerPrefs.GetInt ("classic",1);
		powerBall = PlayerPrefs.GetFloat ("Power", 5);
		// With no stored value this reads 0, so the enemy moves only while the player's
		// forwardSpeed is exactly 5.
		DraSpeed = PlayerPrefs.GetFloat ("DraSpeed");
		// The integer Range excludes its upper bound, so rand is 1, 2 or 3 and selects both the
		// tint and the projectile type in Fire.
		rand = Random.Range (1,4);
		if (rand == 1){
			randomColour = new Color (0.7f, 1.0f, 0.7f, 1.0f);
		}else if (rand == 2){
			randomColour = new Color (0.8f, 0.8f, 1.0f, 1.0f);
		}else{
			randomColour = new Color (1.0f, 0.5f, 0.5f, 1.0f);
		}

		GetComponent <Renderer> ().material.color = randomColour;

		instance = this;
		Player = GameObject.Find ("PlayerBird");
	}
	
	void OnEnable() {
		// Life is reset on every enable, so a reused enemy starts at full life.
		life = 30;
		maxlife = 30;
		InvokeRepeating("Retarget",1f,1f);
	}
	
	void Update () {
		Fire ();
		if (life > 0) {
			// Both branches set the same target and differ only in the speed factor: with speed 2
			// and a 0.02 s frame, the first branch moves 0.2 units.
			if(Player.GetComponent<BirdMovement>().forwardSpeed == 5){
				target.y = targetY ;
				target.z = transform.position.z;
				target.x = Player.transform.position.x + offsetX;
				step = speed * Time.deltaTime*5;
			}else{
				target.y = targetY ;
				target.z = transform.position.z;
				target.x = Player.transform.position.x + offsetX;
				step = speed * Time.deltaTime * DraSpeed;
			}
			// MoveTowards never overshoots, so the enemy settles on the target instead of
			// oscillating around it.
			transform.position = Vector3.MoveTowards(transform.position, target, step);

		} else if (life <= 0) {

			// The death branch runs every frame until removal, and eyeBool keeps it to a single
			// eye.
			if(!eyeBool){
			Instantiate (eye,transform.position,transform.rotation);
				eyeBool = true;
			}
			gameObject.GetComponent<Animator>().enabled = false;
			gameObject.GetComponent<SpriteRenderer> ().sprite = deadDra;
			gameObject.GetComponent<Collider2D> ().enabled = false;
			// Turning off the collider and adding gravity makes the body drop without taking
			// further hits before it is destroyed.
			gameObject.GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
			Destroy(gameObject,1);
		}
	}

	void OnTriggerEnter2D (Collider2D collider){

		if (collider.gameObject.tag == "Bullets") {
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50);
			Destroy (collider.gameObject,0.1f);
			// The bullet shows a blood sprite for the 0.1 seconds before its delayed removal.
			collider.GetComponent<SpriteRenderer>().sprite = blood;
			life-=1;
		}else if(collider.gameObject.tag == "acidAttack"){
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 150);
			Destroy (collider.gameObject);
			greenHit = true;
			// The cast truncates the power: at the default 5, acid and fire take 5 life, so six
			// such hits kill a 30-life enemy.
			life-= (int)powerBall;
		}else if(collider.gameObject.tag == "iceAttack"){
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			gameObject.GetComponent<Rigidbody2D>().mass = 1;
			gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 150);
			// Ice is not consumed, costs (int)(5 / 2) = 2 life at default power, and pushes the
			// enemy up or down by a random force.
			gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(-150,150));
			life-= (int)(powerBall / 2);
		}else if(collider.gameObject.tag == "fireAttack"){
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			Destroy (collider.gameObject);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 250);
			life-= (int)powerBall;
		}else if(collider.gameObject.tag == "shieldgreen" ){
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 50);
			life-= 2;
		}else if(collider.gameObject.tag == "shieldred" ){
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 50);
			life-= 2;
		}else if(collider.gameObject.tag == "shieldblue" ){
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 50);
			life-= 2;
		}else if(collider.gameObject.tag == "goldenBall"){
			// Outside mode 0 the golden ball survives the hit and can go on striking other
			// enemies.
			if(mode == 0){Destroy(collider.gameObject);}
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 50);
			life-= (int)powerBall;
		}else if(collider.gameObject.tag == "BlackBall"){
			if(mode == 0){Destroy(collider.gameObject);}
			Player.GetComponent<AudioSource>().PlayOneShot(killed,0.2f);
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 50);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 50);
			life-= (int)powerBall;
		}
		
	}

	void Retarget() {

		// The integer range gives 20 to 34, so the enemy aims 2.0 to 3.4 units ahead of the
		// player.
		offsetX = Random.Range (20, 35) / 10f;
		// After an acid hit the height is frozen. greenHitOff clears the flag 3 seconds later, and
		// each call while the flag is set schedules another clear.
		if (!greenHit) {
			targetY = Random.Range (5.3f, 8.2f);
		}else{
			Invoke("greenHitOff",3f);
		}
	}

	void Fire () {
		// The first shot comes once Time.time reaches 2; after that the enemy fires every 5
		// seconds while it has life.
		if (Time.time >= shootTime && life > 0) {
			Vector3 spawnPos = gameObject.transform.position;
			// Shots spawn slightly left of and above the enemy's centre and are pushed left toward
			// the player.
			spawnPos.x -= 0.2f;
			spawnPos.y += 0.3f;
			Rigidbody2D attack;
			if(rand == 1){
				attack = Instantiate (acidBallPrefab, spawnPos, transform.rotation) as Rigidbody2D;
				attack.AddForce (Vector3.left * 10);
			}else if(rand == 2){
				attack = Instantiate (iceBallPrefab, spawnPos, transform.rotation) as Rigidbody2D;
				attack.AddForce (Vector3.left * 10);
			}else{
				attack = Instantiate (fireBallPrefab, spawnPos, transform.rotation) as Rigidbody2D;
				attack.AddForce (Vector3.left * 10);
			}
			Player.GetComponent<AudioSource>().PlayOneShot(woosh,0.5f);
			// The next shot is scheduled five seconds after this one.
			shootTime = Time.time + 5;
			

		}
	}
	void greenHitOff() {
		greenHit = false;
	}
}
