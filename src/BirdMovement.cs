/*
 * Drives the player dragon in a Unity 2D side-scroller: it pushes the body forward every physics
 * step, flaps on tap or Space, eats pickups and takes hits through trigger tags, fires timed
 * shots, and draws hearts and pop-up messages with the immediate-mode GUI. Start reads saved
 * PlayerPrefs to pick the mode, dragon skin, speed and flame time, and starts the repeating
 * shooters. Trigger handlers mostly change counters and flags, such as bulletCount, the ball
 * counts, redDragonFlies and forwardSpeed. The repeating shooters and delayed Invoke callbacks
 * consume those values or restore them later. When the last heart is gone, PlayerKilled freezes
 * the dragon, saves collected eyes and shows an interstitial ad.
 */
using GoogleMobileAds.Api;

using UnityEngine;

public class BirdMovement : MonoBehaviour
{
    /// <summary>
    /// Ad unit passed to InterstitialAd each time RequestInterstitial builds a new ad.
    /// </summary>
    private string adUnitId = "ca-app-pub-0000000000000000/0000000000";

    /// <summary>
    /// The one active skin object, chosen in Start from the "DraType" preference. Every renderer,
    /// material and animator change in this class goes through it.
    /// </summary>
    private GameObject Dragon;
    /// <summary>
    /// Shared spawn position. Update refreshes it each frame, and the shoot methods and the
    /// bfDGreen branch add offsets to it. Offsets applied in the same frame, before the next
    /// Update, stack on each other.
    /// </summary>
    private Vector3 pos = new Vector3();

    public float flapSpeed = 100f;
    public float speed = 0.1f;
    public float forwardSpeed = 1.5f;
    /// <summary>
    /// Baseline forward force. spiderFunc and speedFunc reset forwardSpeed to this after a
    /// slow-down or a boost.
    /// </summary>
    public float startforwardSpeed = 1.5f;

    public Material trans;
    public Material def;

    //Sound
    public AudioClip diesnd;
    public AudioClip hitsnd;
    public AudioClip flap;
    public AudioClip butterflyeat;
    public AudioClip dragonflyeat;
    public AudioClip badeat;
    public AudioClip enemyBallHit;
    public AudioClip eyeSnd;

    //------DragonTypes------//
    public GameObject fire;
    public GameObject ice;
    public GameObject acid;
    public GameObject Music;

    public GameObject b1;
    public GameObject b2;
    public GameObject b3;

    public GameObject g1;
    public GameObject g2;
    public GameObject g3;

    public GameObject r1;
    public GameObject r2;
    public GameObject r3;

    public GameObject golden;
    public GameObject black;

    public GameObject PointsFly;
    /// <summary>
    /// Original skin colour, captured in Start. spiderFunc puts it back after a hit tint, and it
    /// tints the PointsFly pop-ups.
    /// </summary>
    private Color prev;
    public Sprite s3;
    public Sprite s5;
    public Sprite s10;
    public Sprite spit;

    public InterstitialAd interstitial;

    /// <summary>
    /// Eyes collected this run. On death it is added to the saved "eye" total.
    /// </summary>
    private int eyeCount = 0;
    /// <summary>
    /// Extra lives. Each lethal hit spends one until it reaches 0, and OnGUI draws one star per
    /// heart.
    /// </summary>
    public int Heart = 0;

    public Sprite deadDra;

    /// <summary>
    /// 1 when the "classic" preference is 1 (the default). Only mode 0 sends spider and enemy-ball
    /// hits to PlayerKilled.
    /// </summary>
    private int mode = 0;
    private GUIStyle myStyle = new GUIStyle();
    private GUIStyle myStyle1 = new GUIStyle();
    private string theMsg;
    private bool showMsg = false;
    /// <summary>
    /// While true, each single-bullet shot fires three bullets. Set by eating a red dragonfly and
    /// cleared by MouthFire.
    /// </summary>
    private bool redDragonFlies = false;

    /// <summary>
    /// Static, so it outlives scene reloads; Start resets it. The repeating shooters check it,
    /// while physics and triggers check the instance flag dead.
    /// </summary>
    public static bool DEAD = false;

    public int friendDra = 0;

    public int bulletCount = 0;
    public int goldenballCount = 0;
    public int blackballCount = 0;
    public int iceflameCount = 0;
    public int acidflameCount = 0;
    public int fireflameCount = 0;
    public int goldenflameCount = 0;
    public int blackflameCount = 0;
    public int iceballCount = 0;
    public int acidballCount = 0;
    public int fireballCount = 0;
    public int badgasCount = 0;
    public int speedsterCount = 0;

    public bool didFlap = false;
    /// <summary>
    /// True while shootEnergyBalls still has balls to fire. It pauses shootSingleBullet, so bullets
    /// wait until every ball count is empty.
    /// </summary>
    public bool EnergyBall = false;
    public bool dead = false;

    public Rigidbody2D bulletPrefab;
    public Rigidbody2D fireBallPrefab;
    public Rigidbody2D iceBallPrefab;
    public Rigidbody2D acidBallPrefab;
    public Rigidbody2D blackBallPrefab;
    public Rigidbody2D goldenBallPrefab;
    public Rigidbody2D badGasPrefab;

    public GameObject fireFlame;
    public GameObject iceFlame;
    public GameObject acidFlame;
    public GameObject blackFlame;
    public GameObject goldenFlame;

    public GameObject FriendDra;

    public AudioClip bigBall;
    public AudioClip powerBall;
    public AudioClip bullets;
    public AudioClip badGas;
    public AudioClip magicSnd;

    /// <summary>
    /// Seconds a mouth flame stays active before MouthFire turns it off. Read from the "Flame"
    /// preference, default 5.
    /// </summary>
    private float flameStop = 0;

    public Transform friendDraPos;

    public bool randGot = false;

    public Font font;
    public Font fon28;

    private void Start()
    {
        RequestInterstitial();
        // The same "classic" preference both sets the mode and, below, decides whether the tagged
        // BossDra object stays active. Heart starts at 2 in either branch.
        mode = PlayerPrefs.GetInt("classic", 1);
        GameObject BossDra = GameObject.FindGameObjectWithTag("BossDra");
        if (PlayerPrefs.GetInt("classic", 1) == 1)
        {
            BossDra.SetActive(true);
            Heart = 2;
        }
        else
        {
            BossDra.SetActive(false);
            Heart = 2;
        }
        flameStop = PlayerPrefs.GetFloat("Flame", 5f);
        int mus = PlayerPrefs.GetInt("music", 1);
        // Background music is enabled only when the saved "music" value is 0.
        if (mus == 0)
        {
            Music.SetActive(true);
        }
        else
        {
            Music.SetActive(false);
        }
        Time.timeScale = 1;
        // DEAD is static, so a previous run's death would otherwise still block shooting after a
        // reload.
        DEAD = false;
        forwardSpeed = PlayerPrefs.GetFloat("DraSpeed", 1.5f);
        startforwardSpeed = forwardSpeed;
        string t = PlayerPrefs.GetString("DraType", "b1");
        // Each of the eleven "DraType" keys selects the matching skin object. The default "b1"
        // applies when nothing is saved.
        if (t == "b1") { Dragon = b1; }
        else if (t == "b2") { Dragon = b2; }
        else if (t == "b3") { Dragon = b3; }
        else if (t == "g1") { Dragon = g1; }
        else if (t == "g2") { Dragon = g2; }
        else if (t == "g3") { Dragon = g3; }
        else if (t == "r1") { Dragon = r1; }
        else if (t == "r2") { Dragon = r2; }
        else if (t == "r3") { Dragon = r3; }
        else if (t == "golden") { Dragon = golden; }
        else if (t == "black") { Dragon = black; }
        Dragon.SetActive(true);
        prev = Dragon.GetComponent<Renderer>().material.color;
        // Negating the x scale mirrors the sprite horizontally.
        Vector3 temp = transform.localScale;// flip the sprite
        temp.x *= -1;
        transform.localScale = temp;
        // Both shooters start immediately. Single bullets repeat every second and energy balls
        // every 2 seconds, until DEAD makes them return early.
        InvokeRepeating("shootSingleBullet", 0.0f, 1f);
        InvokeRepeating("shootEnergyBalls", 0.0f, 2f);
        myStyle.font = fon28;
        // Text scales with the screen; at 1080 pixels high the font is 108.
        myStyle.fontSize = Screen.height / 10;
        myStyle.normal.textColor = new Color(1f, 0f, 0f);

        myStyle1.font = font;
        myStyle1.fontSize = Screen.height / 10;
        myStyle1.normal.textColor = new Color(1f, 0.2f, 0.2f);
        myStyle1.alignment = TextAnchor.MiddleCenter;
    }

    private void Update()
    {
        pos = transform.position;
        // Input is polled per frame but applied in FixedUpdate. didFlap carries the tap across, so
        // a tap between physics steps is not lost.
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            didFlap = true;
            GetComponent<AudioSource>().PlayOneShot(flap, 0.2f);
        }
    }

    private void FixedUpdate()
    {
        // After death, no more forward or flap force is added.
        if (dead)
        {
            return;
        }
        // Forward force is added every physics step, so speed builds until other forces or drag
        // balance it. Setting forwardSpeed to 0 stops the push but not the momentum.
        GetComponent<Rigidbody2D>().AddForce(Vector2.right * forwardSpeed);
        if (didFlap)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * flapSpeed);
            // Clearing the flag makes one tap give exactly one upward impulse.
            didFlap = false;
        }
    }

    /// <summary>
    /// Dispatches on the collider's tag; each branch requires the dragon to be alive. Pickups are
    /// destroyed at once, but dragonflies and spiders are destroyed after 0.5 s so their "eatBlast"
    /// animation can play.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if ((collider.gameObject.tag == "bfBlue") && (!dead))
        {
            // transFunc runs 5 s later and restores the default material and layer 9.
            Invoke("transFunc", 5f);
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            gameObject.layer = 12;
            Dragon.GetComponent<Renderer>().material = trans;
            Destroy(collider.gameObject);
            theMsg = "Dragon Magic";
            showMsg = true;
            Invoke("stopShowMsg", 3);
        }
        else if ((collider.gameObject.tag == "bfGreen") && (!dead))
        {
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            Destroy(collider.gameObject);
            // A matching green skin gets the acid flame for flameStop seconds and returns early,
            // skipping the +10 pop-up. Every other skin gets 10 bullets instead.
            if ((Dragon == g1) || (Dragon == g2) || (Dragon == g3))
            {
                acidFlame.SetActive(true);
                Invoke("MouthFire", flameStop);
                theMsg = "Melting Acid Flame";
                showMsg = true;
                Invoke("stopShowMsg", 3);
                return;
            }
            else if ((Dragon == b1) || (Dragon == b2) || (Dragon == b3))
            {
                bulletCount = bulletCount + 10;
            }
            else if ((Dragon == r1) || (Dragon == r2) || (Dragon == r3))
            {
                bulletCount = bulletCount + 10;
            }
            else if (Dragon == golden)
            {
                bulletCount = bulletCount + 10;
            }
            else
            {
                bulletCount = bulletCount + 10;
            }
            // The PointsFly pop-up shows the s10 sprite in the dragon's original colour.
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s10;
            p.GetComponent<Renderer>().material.color = prev;
        }

        else if ((collider.gameObject.tag == "bfDGreen") && (!dead))
        {
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            Destroy(collider.gameObject);
            // In mode 1 a bad-gas body is spawned half a unit behind the last cached position and
            // pushed right. In mode 0 the same pickup gives the blackButterFly boost.
            if (mode == 1)
            {
                pos.x -= 0.5f;
                Rigidbody2D poison = Instantiate(badGasPrefab, pos, transform.rotation) as Rigidbody2D;
                poison.AddForce(Vector2.right * 10f);
                theMsg = "Poison Fart";
                showMsg = true;
                Invoke("stopShowMsg", 3);
            }
            else
            {
                blackButterFly();
                theMsg = "Dragon Breeze";
                showMsg = true;
                Invoke("stopShowMsg", 3);
            }
        }
        else if ((collider.gameObject.tag == "bfPink") && (!dead))
        {
            Destroy(collider.gameObject);
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            GetComponent<AudioSource>().PlayOneShot(magicSnd);
            // A FriendDra is spawned at the friendDraPos marker, not at the dragon.
            Instantiate(FriendDra, friendDraPos.position, transform.rotation);
            theMsg = "Calling the Juniors ";
            showMsg = true;
            Invoke("stopShowMsg", 3);
        }
        else if ((collider.gameObject.tag == "eye") && (!dead))
        {
            Destroy(collider.gameObject);
            GetComponent<AudioSource>().PlayOneShot(eyeSnd, 0.3f);
            // Counted only in memory; PlayerKilled saves it to PlayerPrefs when the run ends.
            eyeCount = eyeCount + 1;
            theMsg = "Dragon eye Obtained";
            showMsg = true;
            Invoke("stopShowMsg", 3);
        }
        else if ((collider.gameObject.tag == "bfRed") && (!dead))
        {
            Destroy(collider.gameObject);
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            // Same pattern as bfGreen: red skins get the fire flame and return early, others get
            // 10 bullets and a pop-up.
            if ((Dragon == r1) || (Dragon == r2) || (Dragon == r3))
            {
                fireFlame.SetActive(true);
                Invoke("MouthFire", flameStop);
                theMsg = "Burning Fire Flame";
                showMsg = true;
                Invoke("stopShowMsg", 3);
                return;
            }
            else if ((Dragon == g1) || (Dragon == g2) || (Dragon == g3))
            {
                bulletCount = bulletCount + 10;
            }
            else if ((Dragon == b1) || (Dragon == b2) || (Dragon == b3))
            {
                bulletCount = bulletCount + 10;
            }
            else if (Dragon == golden)
            {
                bulletCount = bulletCount + 10;
            }
            else
            {
                bulletCount = bulletCount + 10;
            }
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s10;
            p.GetComponent<Renderer>().material.color = prev;
        }
        else if ((collider.gameObject.tag == "bfCyan") && (!dead))
        {
            Destroy(collider.gameObject);
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            // Blue skins get the ice flame; other skins get 10 bullets.
            if ((Dragon == b1) || (Dragon == b2) || (Dragon == b3))
            {
                iceFlame.SetActive(true);
                Invoke("MouthFire", flameStop);
                theMsg = "Hydro Jet Stream";
                showMsg = true;
                Invoke("stopShowMsg", 3);
                return;
            }
            else if ((Dragon == g1) || (Dragon == g2) || (Dragon == g3))
            {
                bulletCount = bulletCount + 10;
            }
            else if ((Dragon == r1) || (Dragon == r2) || (Dragon == r3))
            {
                bulletCount = bulletCount + 10;
            }
            else if (Dragon == golden)
            {
                bulletCount = bulletCount + 10;
            }
            else
            {
                bulletCount = bulletCount + 10;
            }
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s10;
            p.GetComponent<Renderer>().material.color = prev;
        }
        else if ((collider.gameObject.tag == "bfYellow") && (!dead))
        {
            Destroy(collider.gameObject);
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            // Both golden and black skins get a flame here, each its own, under the same message.
            // All remaining skins get 10 bullets.
            if ((Dragon == golden) || (Dragon == black))
            {
                if (Dragon == golden)
                {
                    goldenFlame.SetActive(true);
                }
                else
                {
                    blackFlame.SetActive(true);
                }
                Invoke("MouthFire", flameStop);
                theMsg = "Golden Dust Stream";
                showMsg = true;
                Invoke("stopShowMsg", 3);
                return;
            }
            else if ((Dragon == g1) || (Dragon == g2) || (Dragon == g3))
            {
                bulletCount = bulletCount + 10;
            }
            else if ((Dragon == r1) || (Dragon == r2) || (Dragon == r3))
            {
                bulletCount = bulletCount + 10;
            }
            else
            {
                bulletCount = bulletCount + 10;
            }
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s10;
            p.GetComponent<Renderer>().material.color = prev;
        }

        else if ((collider.gameObject.tag == "bfBrown") && (!dead))
        {
            Destroy(collider.gameObject);
            // Gives stock to the ball shooter and plays no eat sound. Tier 1, 2 or 3 skins of a
            // colour get 3, 5 or 10 balls of that colour. Golden gets 5 golden balls, and the last
            // branch gives 3 black balls.
            if ((Dragon == b1) || (Dragon == b2) || (Dragon == b3))
            {
                if (Dragon == b1)
                {
                    iceballCount = iceballCount + 3;
                }
                else if (Dragon == b2)
                {
                    iceballCount = iceballCount + 5;
                }
                else if (Dragon == b3)
                {
                    iceballCount = iceballCount + 10;
                }
                theMsg = "Wave Whirl";
                showMsg = true;
                Invoke("stopShowMsg", 3);
            }
            else if ((Dragon == g1) || (Dragon == g2) || (Dragon == g3))
            {
                if (Dragon == g1)
                {
                    acidballCount = acidballCount + 3;
                }
                else if (Dragon == g2)
                {
                    acidballCount = acidballCount + 5;
                }
                else if (Dragon == g3)
                {
                    acidballCount = acidballCount + 10;
                }
                theMsg = "Acid Bomb";
                showMsg = true;
                Invoke("stopShowMsg", 3);
            }
            else if ((Dragon == r1) || (Dragon == r2) || (Dragon == r3))
            {
                if (Dragon == r1)
                {
                    fireballCount = fireballCount + 3;
                }
                else if (Dragon == r2)
                {
                    fireballCount = fireballCount + 5;
                }
                else if (Dragon == r3)
                {
                    fireballCount = fireballCount + 10;
                }
                theMsg = "Fire Ball";
                showMsg = true;
                Invoke("stopShowMsg", 3);
            }
            else if (Dragon == golden)
            {
                theMsg = "Legendary Flame Shuriken";
                showMsg = true;
                Invoke("stopShowMsg", 3);
                goldenballCount = goldenballCount + 5;
            }
            else
            {
                theMsg = "The Big Black Hole";
                showMsg = true;
                Invoke("stopShowMsg", 3);
                blackballCount = blackballCount + 3;
            }
        }
        else if ((collider.gameObject.tag == "bfBlack") && (!dead))
        {
            // Uses the same 3-second boost that a spent heart triggers in PlayerKilled.
            blackButterFly();
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            Destroy(collider.gameObject);
            theMsg = "Dragon Breeze";
            showMsg = true;
            Invoke("stopShowMsg", 3);
        }
        else if ((collider.gameObject.tag == "DraFlyYel") && (!dead))
        {
            Animator anim = collider.GetComponent<Animator>();
            anim.SetBool("eatBlast", true);
            GetComponent<AudioSource>().PlayOneShot(dragonflyeat, 0.2f);
            bulletCount = bulletCount + 3;
            Destroy(collider.gameObject, 0.5f);
            // Disabling the collider at once keeps the dragonfly from triggering again during its
            // 0.5 s delayed destroy.
            collider.gameObject.GetComponent<Collider2D>().enabled = false;
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s3;
            p.GetComponent<Renderer>().material.color = prev;
        }
        else if ((collider.gameObject.tag == "DraFlyBlue") && (!dead))
        {
            Animator anim = collider.GetComponent<Animator>();
            anim.SetBool("eatBlast", true);
            bulletCount = bulletCount + 5;
            GetComponent<AudioSource>().PlayOneShot(dragonflyeat, 0.2f);
            collider.gameObject.GetComponent<Collider2D>().enabled = false;
            Destroy(collider.gameObject, 0.5f);
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s5;
            p.GetComponent<Renderer>().material.color = prev;
        }
        else if ((collider.gameObject.tag == "DraFlyRed") && (!dead))
        {
            Animator anim = collider.GetComponent<Animator>();
            GetComponent<AudioSource>().PlayOneShot(dragonflyeat, 0.2f);
            anim.SetBool("eatBlast", true);
            bulletCount = bulletCount + 15;
            collider.gameObject.GetComponent<Collider2D>().enabled = false;
            Destroy(collider.gameObject, 0.5f);
            GameObject p = Instantiate(PointsFly, this.transform.position, this.transform.rotation) as GameObject;
            p.GetComponent<SpriteRenderer>().sprite = s10;
            p.GetComponent<Renderer>().material.color = prev;
            // Triple shot stays on until MouthFire runs 10 s later. An earlier MouthFire from a
            // flame pickup also clears it, and this call also turns off any active flame.
            redDragonFlies = true;
            Invoke("MouthFire", 10);
        }
        else if ((collider.gameObject.tag == "colorSpider") && (!dead))
        {
            // The dragon stops being pushed forward and is tinted red. spiderFunc restores speed,
            // material and colour after 3 s (1 s for the red spider).
            Invoke("spiderFunc", 3f);
            GetComponent<AudioSource>().PlayOneShot(badeat);
            Animator anim = collider.GetComponent<Animator>();
            anim.SetBool("eatBlast", true);
            forwardSpeed = 0f;
            Destroy(collider.gameObject, 0.5f);
            theMsg = "Bitten !!";

            Dragon.GetComponent<Renderer>().material.color = new Color(1f, 0f, 0f, 0.7f);
            showMsg = true;
            Invoke("stopShowMsg", 3);
            // Only mode 0 turns a bite into a lost heart or death; in mode 1 it is just the
            // slow-down.
            if (mode == 0)
            {
                PlayerKilled();
            }
        }
        else if ((collider.gameObject.tag == "redSpider") && (!dead))
        {
            Color changeDra = new Color(1f, 0f, 0f, 0.7f);
            GetComponent<AudioSource>().PlayOneShot(badeat);
            Dragon.GetComponent<Renderer>().material.color = changeDra;
            Invoke("spiderFunc", 1f);
            Animator anim = collider.GetComponent<Animator>();
            anim.SetBool("eatBlast", true);
            forwardSpeed = 0f;
            Destroy(collider.gameObject, 0.5f);
            theMsg = "Bitten !!";
            showMsg = true;
            Invoke("stopShowMsg", 3);
            if (mode == 0)
            {
                PlayerKilled();
            }
        }

        else if ((collider.gameObject.tag == "enemyWaterBall") && (!dead))
        {
            Color changeDra = new Color(0.2f, 0.2f, 1f, 0.7f);
            GetComponent<AudioSource>().PlayOneShot(enemyBallHit);
            // The impulse of -50 knocks the dragon backward, and the tint is cleared by spiderFunc
            // 2 s later.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -50f);
            Dragon.GetComponent<Renderer>().material.color = changeDra;
            Invoke("spiderFunc", 2f);
            Destroy(collider.gameObject);
            theMsg = "Ice Ball Hit !!";
            showMsg = true;
            Invoke("stopShowMsg", 3);
            if (mode == 0)
            {
                PlayerKilled();
            }
        }
        else if ((collider.gameObject.tag == "enemyFireBall") && (!dead))
        {
            Color changeDra = new Color(1f, 0.2f, 0.2f, 0.7f);
            GetComponent<AudioSource>().PlayOneShot(enemyBallHit);
            // Same knock-back as the water ball, but the tint lasts 3 s.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -50f);
            Dragon.GetComponent<Renderer>().material.color = changeDra;
            Invoke("spiderFunc", 3f);
            Destroy(collider.gameObject);
            theMsg = "Fire Ball Hit";
            showMsg = true;
            Invoke("stopShowMsg", 3);
            if (mode == 0)
            {
                PlayerKilled();
            }
        }
        else if ((collider.gameObject.tag == "enemyAcidBall") && (!dead))
        {
            Color changeDra = new Color(0.2f, 1f, 0.2f, 0.7f);
            GetComponent<AudioSource>().PlayOneShot(enemyBallHit);
            // Same knock-back; the tint is cleared after 2 s.
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -50f);
            Dragon.GetComponent<Renderer>().material.color = changeDra;
            Invoke("spiderFunc", 2f);
            Destroy(collider.gameObject);
            theMsg = "Acid Ball Hit";
            showMsg = true;
            Invoke("stopShowMsg", 3);
            if (mode == 0)
            {
                PlayerKilled();
            }
        }
    }

    private void OnGUI()
    {
        // One star per heart, at x = i * width / 20. On a 1920-wide screen the two starting hearts
        // sit at 96 and 192.
        if (Heart > 0)
        {
            for (int i = 1; i <= Heart; i++)
            {
                GUI.Label(new Rect(i * Screen.width / 20, Screen.height / 12, Screen.height / 20, Screen.height / 20), "*", myStyle);
            }
        }
        // showMsg is set by triggers and cleared 3 s later by stopShowMsg. Each newer message
        // replaces the text, but the first timer to expire hides it.
        if (showMsg)
        {
            GUI.Label(new Rect(Screen.width / 2.5f, Screen.height / 4f, Screen.width / 5.3f, Screen.height / 12), theMsg, myStyle1);
        }
    }

    void OnCollisionEnter2D(Collision2D collider)
    {
        // Touching the boss ignores mode and always goes through PlayerKilled.
        if ((collider.gameObject.tag == "BossDra") && (!dead))
        {
            GetComponent<AudioSource>().PlayOneShot(butterflyeat);
            PlayerKilled();
        }
    }

    /// <summary>
    /// Ends the bfBlue effect by restoring the default material and moving back to layer 9.
    /// </summary>
    private void transFunc()//transparent type function
    {
        Dragon.GetComponent<Renderer>().material = def;
        gameObject.layer = 9;
    }

    /// <summary>
    /// Undoes a spider or enemy-ball hit. The speed is reset even when the hit did not change it.
    /// </summary>
    private void spiderFunc()
    {
        Dragon.GetComponent<Renderer>().material = def;
        forwardSpeed = startforwardSpeed;
        Dragon.GetComponent<Renderer>().material.color = prev;
    }

    private void speedFunc()// speed function
    {
        // Finds the body through the "PlayerBird" object name, not this component's own
        // Rigidbody2D, and puts gravity back to 0.6 after the boost.
        GameObject.Find("PlayerBird").GetComponent<Rigidbody2D>().gravityScale = 0.6f;
        Dragon.GetComponent<Renderer>().material = def;
        gameObject.layer = 9;
        forwardSpeed = startforwardSpeed;
    }
    /// <summary>
    /// A 3-second boost: forward force 5, gravity 0.1, the trans material and layer 12. speedFunc
    /// reverses all of these.
    /// </summary>
    public void blackButterFly()
    {
        GetComponent<AudioSource>().PlayOneShot(magicSnd);
        gameObject.layer = 12;
        forwardSpeed = 5f;
        GameObject.Find("PlayerBird").GetComponent<Rigidbody2D>().gravityScale = 0.1f;
        Invoke("speedFunc", 3f);
        Dragon.GetComponent<Renderer>().material = trans;
    }
    private void diesoundFunc()
    {
        GetComponent<AudioSource>().PlayOneShot(diesnd, 0.2f);
    }

    private void PlayerKilled()
    {
        // With hearts left, a lethal hit costs one heart and gives the boost instead of ending the
        // run. For example, Heart 2 means the third lethal hit kills.
        if (Heart > 0)
        {
            blackButterFly();
            Heart--;
        }
        else
        {
            // Adds this run's eyes to the saved total, e.g. a saved 4 plus 3 collected stores 7.
            PlayerPrefs.SetInt("eye", PlayerPrefs.GetInt("eye", 0) + eyeCount);
            GetComponent<AudioSource>().PlayOneShot(hitsnd, 0.2f);
            Invoke("diesoundFunc", 0.5f);
            dead = true;
            DEAD = true;
            // Disabling the animator keeps it from overwriting the dead sprite set on the next
            // line.
            Dragon.GetComponent<Animator>().enabled = false;
            Dragon.GetComponent<SpriteRenderer>().sprite = deadDra;
            // With the collider off, no further triggers or collisions reach this object.
            GetComponent<Collider2D>().enabled = false;
            showInterstitial();
        }
    }

    /// <summary>
    /// Called once a second by InvokeRepeating. It skips while the dragon is dead, has no bullets,
    /// or still has energy balls to fire.
    /// </summary>
    public void shootSingleBullet()
    {
        if (DEAD)
        {
            return;
        }
        if (!(bulletCount > 0)||EnergyBall)
        {
            return;
        }
        pos = transform.position;
        // The bullet spawns 0.6 units ahead and 0.08 up from the dragon.
        pos.x += 0.6f;
        pos.y += 0.08f;
        Rigidbody2D bulletInstance = Instantiate(bulletPrefab, pos, transform.rotation) as Rigidbody2D;
        bulletInstance.AddForce(Vector3.right * 150f);
        if (redDragonFlies)
        {
            // The two extra bullets get ±15 vertical force, spreading into a three-way fan.
            Rigidbody2D bulletInstance1 = Instantiate(bulletPrefab, pos, transform.rotation) as Rigidbody2D;
            bulletInstance1.AddForce(Vector3.right * 150f);
            bulletInstance1.AddForce(Vector3.up * 15f);
            Rigidbody2D bulletInstance2 = Instantiate(bulletPrefab, pos, transform.rotation) as Rigidbody2D;
            bulletInstance2.AddForce(Vector3.right * 150f);
            bulletInstance2.AddForce(Vector3.up * -15f);
        }
        // One bullet count is spent per volley, whether one or three bullets fly; 10 bullets last
        // 10 seconds.
        bulletCount = bulletCount - 1;
    }
    /// <summary>
    /// Called every 2 s. It fires one ball from the first non-empty stock, in order fire, ice,
    /// acid, black, golden. Each shot sets EnergyBall so single bullets pause.
    /// </summary>
    public void shootEnergyBalls()
    {
        if (DEAD)
        {
            return;
        }
        // Lowers the shared position half a unit. It is not reset here, so it builds on any offset
        // already applied this frame.
        pos.y -= 0.5f;
        EnergyBall = true;
        Rigidbody2D bullInstance;
        if (fireballCount > 0)
        {
            bullInstance = Instantiate(fireBallPrefab, pos, transform.rotation) as Rigidbody2D;
            fireballCount = fireballCount - 1;
            bullInstance.AddForce(Vector3.right * 120f);
            GetComponent<AudioSource>().PlayOneShot(powerBall);
        }
        else if (iceballCount > 0)
        {
            bullInstance = Instantiate(iceBallPrefab, pos, transform.rotation) as Rigidbody2D;
            iceballCount = iceballCount - 1;
            bullInstance.AddForce(Vector3.right * 120f);
            GetComponent<AudioSource>().PlayOneShot(bigBall);
        }
        else if (acidballCount > 0)
        {
            bullInstance = Instantiate(acidBallPrefab, pos, transform.rotation) as Rigidbody2D;
            acidballCount = acidballCount - 1;
            bullInstance.AddForce(Vector3.right * 120f);
            GetComponent<AudioSource>().PlayOneShot(powerBall);
        }
        else if (blackballCount > 0)
        {
            // Black balls get a stronger push (140) and play no sound.
            bullInstance = Instantiate(blackBallPrefab, pos, transform.rotation) as Rigidbody2D;
            blackballCount = blackballCount - 1;
            bullInstance.AddForce(Vector3.right * 140f);
        }
        else if (goldenballCount > 0)
        {
            GetComponent<AudioSource>().PlayOneShot(bigBall);
            bullInstance = Instantiate(goldenBallPrefab, pos, transform.rotation) as Rigidbody2D;
            goldenballCount = goldenballCount - 1;
            bullInstance.AddForce(Vector3.right * 100f);
        }
        else
        {
            // Only when every ball count is empty does single-bullet fire resume.
            EnergyBall = false;
            return;
        }
    }
    /// <summary>
    /// Shared end-of-effect callback: it switches off all five flames and the triple shot,
    /// whichever pickup scheduled it.
    /// </summary>
    void MouthFire()
    {
        fireFlame.SetActive(false);
        iceFlame.SetActive(false);
        acidFlame.SetActive(false);
        goldenFlame.SetActive(false);
        blackFlame.SetActive(false);
        redDragonFlies = false;
    }

    private void stopShowMsg()
    {
        showMsg = false;
    }

    /// <summary>
    /// Creates a fresh interstitial with an empty AdRequest and starts loading it. Called in Start
    /// and after each show attempt.
    /// </summary>
    void RequestInterstitial()
    {
        this.interstitial = new InterstitialAd(adUnitId);
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
    }

    void showInterstitial()
    {
        // If the ad has not finished loading, nothing is shown; a new request is made either way.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        RequestInterstitial();
    }
}
