/*
 * Each test drives the game through text commands to a host ("pref", "scene", "wait", "spawn",
 * "touch", "tap", "click"), and each command returns the log text it caused. Assertions then read
 * that log, the engine's object list, the lines on screen, saved settings and component fields.
 * Run must come first in most tests, because settings are only read when scene 3 loads. The
 * helpers below only look objects up again by name, so they always reach what the current scene
 * holds.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of shared/jobs.md, each played through the host's own scenes and commands, then the rules
/// and branches that they rest on.
/// </summary>
public class JobTests {

	/// <summary>
	/// xUnit builds a fresh instance of this class for each test case, so each test sends its
	/// commands to its own Host.
	/// </summary>
	readonly Host host = new Host (null);

	/// <summary>
	/// Commands run in the given order, and their logs are joined into one string, so a test can
	/// search everything a sequence printed.
	/// </summary>
	string Play (params string[] commands) => string.Concat (commands.Select (host.Do));

	// Saves the settings, loads the game scene and runs its first frame.
	string Run (params string[] prefs) => Play (prefs.Select (p => "pref " + p).Append ("scene 3").Append ("wait 0.02").ToArray ());

	/// <summary>
	/// Touching the bird with the new object is how a pickup or hit happens; the log holds both the
	/// spawn and its effects, e.g. Eat ("bfBlue") sends "spawn bfBlue" then "touch PlayerBird
	/// bfBlue".
	/// </summary>
	string Eat (string tag) => Play ("spawn " + tag, "touch PlayerBird " + tag);

	// Three touches of the boss: two hearts, then the end of the run.
	string Die () => Play ("touch PlayerBird BossDra", "touch PlayerBird BossDra", "touch PlayerBird BossDra");

	/// <summary>
	/// Searched on every call rather than kept, because a reload replaces the objects.
	/// </summary>
	static GameObject Find (string name) => Engine.objects.Find (o => o.name == name);

	/// <summary>
	/// Read again on each use, so after "scene 3" it is the new bird's component.
	/// </summary>
	static BirdMovement Bird => Find ("PlayerBird").GetComponent<BirdMovement> ();

	static Color Tint (string name) => Find (name).GetComponent<Renderer> ().sharedMaterial.color;

	/// <summary>
	/// Lists instantiated names in log order, leaving out those starting with "enemy" so the boss's
	/// own shots don't upset counts; e.g. "Instantiate Bullets" then "Instantiate enemyFireBall"
	/// gives just { "Bullets" }.
	/// </summary>
	static string[] Made (string log) => Regex.Matches (log, @"Instantiate (\w+)").Select (m => m.Groups[1].Value).Where (n => !n.StartsWith ("enemy")).ToArray ();

	[Fact]
	public void SplashLoadsSceneOneAfterFiveSecondsAndSoundsWhenItLands () {
		// At 4.9 s the load must not have happened yet; 0.2 s more reaches 5.1 s, so the load
		// falls between.
		Assert.DoesNotContain ("LoadLevel", Play ("wait 4.9"));
		Assert.Contains ("Splash plays Drop", Play ("touch Splash Ground"));
		Assert.Contains ("LoadLevel 1", Play ("wait 0.2"));
	}

	[Fact]
	public void ARunStartsFromTheSavedSettings () {
		Run ("DraType r2", "classic 0", "music 0", "DraSpeed 3");
		Assert.True (Find ("r2").activeSelf);
		Assert.False (Find ("b1").activeSelf);
		Assert.False (Find ("BossDra").activeSelf);
		Assert.True (Find ("Music").activeSelf);
		Assert.Equal (2, Bird.Heart);
		Assert.Equal (3f, Bird.forwardSpeed);
		Assert.True (Bird.interstitial.IsLoaded ());
	}

	[Fact]
	public void ARunWithNothingSavedFliesTheFirstBlueDragonWithTheBossAndNoMusic () {
		Run ();
		Assert.True (Find ("b1").activeSelf);
		Assert.True (Find ("BossDra").activeSelf);
		Assert.False (Find ("Music").activeSelf);
		Assert.Equal (1.5f, Bird.forwardSpeed);
	}

	[Fact]
	public void ATapGivesOneFlapAndThePushStopsAtDeath () {
		Run ();
		Rigidbody2D body = Find ("PlayerBird").GetComponent<Rigidbody2D> ();
		// Only the upward speed gained on the first frame after the tap is kept, to check that
		// gravity then lowers it.
		Assert.Contains ("PlayerBird plays flap (0.2)", Play ("tap", "wait 0.02"));
		float up = body.velocity.y;
		Assert.True (up > 1.5f);
		Play ("wait 0.02");
		Assert.True (body.velocity.y < up);
		Assert.True (body.velocity.x > 0);
		Die ();
		float forward = body.velocity.x, fall = body.velocity.y;
		// After death a tap must add nothing: x stays the same, and y must equal the fall speed at
		// death plus 26 steps of 0.02 s under 9.81 times the body's gravityScale.
		Play ("tap", "wait 0.5");
		Assert.Equal (forward, body.velocity.x);
		Assert.Equal (fall - 9.81f * body.gravityScale * 0.02f * 26, body.velocity.y, 3);
	}

	[Fact]
	public void TheBlueButterflyGivesDragonMagicForFiveSeconds () {
		Run ();
		Assert.Contains ("Destroy bfBlue", Eat ("bfBlue"));
		Assert.Equal (12, Find ("PlayerBird").layer);
		Assert.Equal ("trans", Find ("b1").GetComponent<Renderer> ().sharedMaterial.name);
		Assert.Contains ("Dragon Magic", Engine.screen);
		// At 3.1 s the message is gone, but the layer and material wait until 5.1 s.
		Play ("wait 3.1");
		Assert.DoesNotContain ("Dragon Magic", Engine.screen);
		Play ("wait 2");
		Assert.Equal (9, Find ("PlayerBird").layer);
		Assert.Equal ("def", Find ("b1").GetComponent<Renderer> ().sharedMaterial.name);
	}

	[Theory]
	[InlineData ("g1", "bfGreen", "acidFlame")]
	[InlineData ("r3", "bfRed", "fireFlame")]
	[InlineData ("b2", "bfCyan", "iceFlame")]
	[InlineData ("golden", "bfYellow", "goldenFlame")]
	[InlineData ("black", "bfYellow", "blackFlame")]
	public void AMatchingButterflyLightsTheFlameForFlameSeconds (string dragon, string butterfly, string flame) {
		// The saved Flame of 2 sets the flame's time, so it is out after 2.1 s.
		Run ("DraType " + dragon, "Flame 2");
		Eat (butterfly);
		Assert.True (Find (flame).activeSelf);
		Assert.Equal (0, Bird.bulletCount);
		Play ("wait 2.1");
		Assert.False (Find (flame).activeSelf);
	}

	[Fact]
	public void AnyOtherDragonGetsTenBulletsAndATintedPopup () {
		Run ("DraType r1");
		Assert.Equal (new[] { "PointsFly" }, Made (Eat ("bfCyan")));
		Assert.Equal (10, Bird.bulletCount);
		SpriteRenderer popup = Find ("PointsFly(Clone)").GetComponent<SpriteRenderer> ();
		Assert.Equal ("s10", popup.sprite.name);
		Assert.Equal (Tint ("r1"), popup.sharedMaterial.color);
	}

	[Theory]
	[InlineData (1, "Poison Fart", 1.5f)]
	[InlineData (0, "Dragon Breeze", 5f)]
	public void TheDarkGreenButterflyIsGasInClassicAndADashOtherwise (int classic, string message, float speed) {
		Run ("classic " + classic);
		// Only classic 1 makes badGas; the other mode makes nothing and sets the faster speed
		// instead.
		Assert.Equal (classic == 1 ? new[] { "badGas" } : new string[0], Made (Eat ("bfDGreen")));
		Assert.Contains (message, Engine.screen);
		Assert.Equal (speed, Bird.forwardSpeed);
	}

	[Fact]
	public void ThePinkButterflyCallsAFriendAtItsPlace () {
		Run ();
		Assert.Equal (new[] { "FriendDra" }, Made (Eat ("bfPink")));
		Assert.Equal (-1f, Find ("FriendDra(Clone)").transform.position.x);
	}

	[Theory]
	[InlineData ("b1", "iceballCount", 3)]
	[InlineData ("b2", "iceballCount", 5)]
	[InlineData ("b3", "iceballCount", 10)]
	[InlineData ("g2", "acidballCount", 5)]
	[InlineData ("r3", "fireballCount", 10)]
	[InlineData ("golden", "goldenballCount", 5)]
	[InlineData ("black", "blackballCount", 3)]
	public void TheBrownButterflyGivesBallsByDragonTier (string dragon, string stock, int count) {
		Run ("DraType " + dragon);
		Eat ("bfBrown");
		// The stock field is picked by name through reflection, so one theory covers every ball
		// kind.
		Assert.Equal (count, typeof (BirdMovement).GetField (stock).GetValue (Bird));
	}

	[Fact]
	public void TheBlackButterflyDashesForThreeSeconds () {
		Run ();
		Eat ("bfBlack");
		Rigidbody2D body = Find ("PlayerBird").GetComponent<Rigidbody2D> ();
		// Comparing tuples checks speed, gravity and layer together, element by element.
		Assert.Equal ((5f, 0.1f, 12), (Bird.forwardSpeed, body.gravityScale, Find ("PlayerBird").layer));
		Play ("wait 3.1");
		Assert.Equal ((1.5f, 0.6f, 9), (Bird.forwardSpeed, body.gravityScale, Find ("PlayerBird").layer));
	}

	[Theory]
	[InlineData ("DraFlyYel", 3, "s3")]
	[InlineData ("DraFlyBlue", 5, "s5")]
	[InlineData ("DraFlyRed", 15, "s10")]
	public void ADragonflyIsEatenForBulletsAndGoesHalfASecondLater (string fly, int bullets, string points) {
		Run ();
		Eat (fly);
		Assert.Equal (bullets, Bird.bulletCount);
		Assert.True (Find (fly).GetComponent<Animator> ().GetBool ("eatBlast"));
		Assert.False (Find (fly).GetComponent<Collider2D> ().enabled);
		Assert.Equal (points, Find ("PointsFly(Clone)").GetComponent<SpriteRenderer> ().sprite.name);
		// The trailing newline makes the match end at the exact name.
		Assert.Contains ("Destroy " + fly + "\n", Play ("wait 0.6"));
	}

	[Fact]
	public void EyesOfTheRunAreAddedToTheSavedTotalAtDeath () {
		Run ("eye 2");
		Eat ("eye");
		Assert.Contains ("Dragon eye Obtained", Engine.screen);
		// The eaten eye is not saved yet; the saved total only grows at death, from 2 to 3.
		Assert.Equal (2, PlayerPrefs.GetInt ("eye"));
		Die ();
		Assert.Equal (3, PlayerPrefs.GetInt ("eye"));
	}

	[Theory]
	[InlineData ("colorSpider", "Bitten !!", 3)]
	[InlineData ("redSpider", "Bitten !!", 1)]
	[InlineData ("enemyWaterBall", "Ice Ball Hit !!", 2)]
	[InlineData ("enemyFireBall", "Fire Ball Hit", 3)]
	[InlineData ("enemyAcidBall", "Acid Ball Hit", 2)]
	public void AHitIsUndoneAfterItsTimeAndCostsNoHeartInClassic (string hazard, string message, float seconds) {
		Run ();
		Color tint = Tint ("b1");
		float forward = Find ("PlayerBird").GetComponent<Rigidbody2D> ().velocity.x;
		Eat (hazard);
		Assert.Contains (message, Engine.screen);
		Assert.Equal (2, Bird.Heart);
		Assert.NotEqual (tint, Tint ("b1"));
		if (hazard.EndsWith ("Spider")) {
			Assert.Equal (0f, Bird.forwardSpeed);
		} else {
			Assert.True (Find ("PlayerBird").GetComponent<Rigidbody2D> ().velocity.x < forward);
		}
		// 0.1 s before the hit's time the effect must still hold, either as zero speed or as a
		// changed tint; 0.2 s later both are back. E.g. redSpider with 1 s is checked at 0.9 s and
		// 1.1 s.
		Play ("wait " + (seconds - 0.1f));
		Assert.True (Bird.forwardSpeed == 0 || !tint.Equals (Tint ("b1")));
		Play ("wait 0.2");
		Assert.Equal ((1.5f, tint), (Bird.forwardSpeed, Tint ("b1")));
	}

	[Fact]
	public void InModeZeroEachHitCostsAHeartWithADashAndTheThirdEndsTheRun () {
		Run ("classic 0");
		Eat ("redSpider");
		Assert.Equal ((1, 5f), (Bird.Heart, Bird.forwardSpeed));
		Eat ("enemyFireBall");
		Assert.Equal (0, Bird.Heart);
		Assert.False (BirdMovement.DEAD);
		// The third hit takes the run from zero hearts to death; the extra 0.6 s lets the death
		// sound and the ad appear in the log.
		string end = Eat ("enemyAcidBall") + Play ("wait 0.6");
		Assert.True (BirdMovement.DEAD);
		Assert.Contains ("PlayerBird plays hitsnd (0.2)", end);
		Assert.Contains ("PlayerBird plays diesnd (0.2)", end);
		Assert.Contains ("interstitial ad", end);
		Assert.Equal ("deadDra", Find ("b1").GetComponent<SpriteRenderer> ().sprite.name);
		Assert.False (Find ("PlayerBird").GetComponent<Collider2D> ().enabled);
		// Once dead, a touched pickup is no longer destroyed.
		Assert.DoesNotContain ("Destroy bfBlack", Eat ("bfBlack"));
	}

	[Fact]
	public void BulletsWaitForTheBallsWhichGoInTheirOrderAndNothingFiresOnceDead () {
		Run ("classic 0");
		// Loading the scene again gives a new bird, whose stocks are set by hand below.
		Play ("scene 3");
		BirdMovement bird = Bird;
		bird.bulletCount = 2;
		bird.goldenballCount = bird.blackballCount = bird.acidballCount = bird.iceballCount = bird.fireballCount = 1;
		string[] shots = Made (Play ("wait 11.1"));
		// Over 11.1 s each stock of 1 fires once, in this fixed order, between the two bullets.
		Assert.Equal (new[] { "Bullets", "fireAttack", "iceAttack", "acidAttack", "BlackBall", "goldenBall", "Bullets" }, shots);
		Assert.Equal (0, bird.bulletCount + bird.fireballCount + bird.goldenballCount);
		bird.bulletCount = 5;
		Eat ("redSpider");
		Eat ("redSpider");
		Eat ("redSpider");
		// Three hits in mode 0 kill the bird, so five bullets left in stock still fire nothing.
		Assert.Empty (Made (Play ("wait 3")));
	}

	[Fact]
	public void TheRedDragonflyTriplesEachBulletForTenSeconds () {
		Run ("classic 0");
		Eat ("DraFlyRed");
		// The red dragonfly gives 15 bullets; the one shot fired in the first second makes three
		// Bullets objects and leaves 14.
		Assert.Equal (3, Made (Play ("wait 1")).Count (s => s == "Bullets"));
		Assert.Equal (14, Bird.bulletCount);
		Play ("wait 9");
		// After ten seconds the tripling ends, so a shot makes a single Bullets again.
		Assert.Single (Made (Play ("wait 1")), "Bullets");
	}

	[Fact]
	public void TheHudShowsAStarPerHeartAndTheMessage () {
		Run ();
		// The HUD prints one "*" line per heart, so losing a heart to the boss leaves one.
		Assert.Equal (2, Engine.screen.Count (l => l == "*"));
		Play ("touch PlayerBird BossDra");
		Assert.Single (Engine.screen, "*");
		Eat ("eye");
		Assert.Contains ("Dragon eye Obtained", Engine.screen);
	}

	[Fact]
	public void TheScoreCountsWholeUnitsFlownAndSavesTheBestWhileDead () {
		Run ("highScore 4");
		GUIText text = Find ("Score").GetComponent<GUIText> ();
		Play ("wait 1");
		// The score is the floor of the bird's x; while it is at most 4 the saved best of 4 is
		// shown.
		float score = Mathf.Floor (Find ("PlayerBird").transform.position.x);
		Assert.Equal ($"Score {score}\nHigh Score 4", text.text);
		Play ("wait 2");
		score = Mathf.Floor (Find ("PlayerBird").transform.position.x);
		Assert.True (score > 4);
		Assert.Equal ($"Score {score}\nHigh Score {score}", text.text);
		Die ();
		// Death empties the score text, and the best is saved by then.
		Assert.Equal ("", text.text);
		Assert.True (PlayerPrefs.GetFloat ("highScore") >= score);
	}

	[Theory]
	[InlineData ("Retry", "LoadLevel 3")]
	[InlineData ("Back", "LoadLevel 1")]
	[InlineData ("Exit", "Quit")]
	public void TheDeathMenuShowsTheResultsAndItsButtonsWork (string button, string result) {
		Run ("eye 7");
		Die ();
		Play ("wait 0.02");
		Assert.Contains ("Dragon Eyes 7", Engine.screen);
		Assert.Contains ("High Score " + PlayerPrefs.GetFloat ("highScore"), Engine.screen);
		Assert.Contains (result, Play ("click " + button));
	}

	[Fact]
	public void ThePauseButtonStopsTimeUntilPlay () {
		Run ();
		// Before pausing, the Play button is not on screen, and the host reports that.
		Assert.Contains ("no button Play", Play ("click Play"));
		Play ("click pauseTex");
		float time = Time.time;
		Play ("wait 1");
		// While paused, Time.time does not move.
		Assert.Equal (time, Time.time);
		Assert.Contains ("[Restart]", Engine.screen);
		Play ("click Play", "wait 0.02");
		Assert.Equal (1f, Time.timeScale);
		Assert.Contains ("[pauseTex]", Engine.screen);
	}

	[Theory]
	[InlineData ("Restart", "LoadLevel 3")]
	[InlineData ("Back", "LoadLevel 1")]
	[InlineData ("Exit", "Quit")]
	public void ThePauseMenuButtonsWork (string button, string result) {
		Run ();
		Play ("click pauseTex");
		Assert.Contains (result, Play ("click " + button));
	}

	[Theory]
	[InlineData ("bfBlack", 10)]
	[InlineData ("bfPink", 10)]
	[InlineData ("DraFlyBlue", 10)]
	[InlineData ("Bullets", 5)]
	[InlineData ("goldenBall", 15)]
	[InlineData ("BlackBall", 20)]
	[InlineData ("shieldred", 5)]
	public void SpawnedThingsGoAfterTheirTagsLifetime (string tag, float seconds) {
		Run ("classic 0");
		// 0.1 s before its lifetime the object still exists; within the next 0.2 s it is
		// destroyed.
		Play ("spawn " + tag, "wait " + (seconds - 0.1f));
		Assert.NotNull (Find (tag));
		Assert.Contains ("Destroy " + tag, Play ("wait 0.2"));
	}

	[Theory]
	[InlineData ("r1", 0.9f, 0.2f, 0f)]
	[InlineData ("r3", 1f, 0.2f, 0f)]
	[InlineData ("b2", 0.2f, 0.8f, 0.9f)]
	[InlineData ("g3", 0f, 0.8f, 0.2f)]
	[InlineData ("black", 0f, 0f, 0f)]
	[InlineData ("golden", 1f, 1f, 0f)]
	public void ABulletTakesTheColourOfTheSavedDragon (string dragon, float r, float g, float b) {
		Run ("DraType " + dragon);
		Play ("spawn Bullets", "wait 0.02");
		// Colors compare all four parts exactly, and the constructor gives alpha 1.
		Assert.Equal (new Color (r, g, b), Tint ("Bullets"));
	}

	[Theory]
	[InlineData ("Bullets", "enemyAcidBall", true, true)]
	[InlineData ("Bullets", "enemyWaterBall", true, true)]
	[InlineData ("Bullets", "enemyFireBall", true, true)]
	[InlineData ("iceAttack", "enemyFireBall", false, true)]
	[InlineData ("BlackBall", "enemyFireBall", false, true)]
	[InlineData ("shieldgreen", "enemyFireBall", false, true)]
	[InlineData ("fireAttack", "enemyWaterBall", false, false)]
	public void PlayerShotsClashWithEnemyBalls (string shot, string ball, bool shotGoes, bool ballGoes) {
		Run ("classic 0");
		// The log tells which side of the clash was destroyed, so both outcomes are checked from
		// one touch.
		string log = Play ("spawn " + shot, "spawn " + ball, "touch " + shot + " " + ball);
		Assert.Equal (ballGoes, log.Contains ("Destroy " + ball));
		Assert.Equal (shotGoes, log.Contains ("Destroy " + shot));
	}

	[Theory]
	[InlineData ("jungle", "jungleFar", "jungleNear", true)]
	[InlineData ("cave", "caveFar", "caveNear", false)]
	[InlineData ("mountain", "mountainFar", "mountainNear", true)]
	[InlineData ("desert", null, null, true)]
	public void TheSkyFollowsTheLocation (string location, string far, string near, bool cycles) {
		Run ("location " + location);
		Play ("wait 0.5");
		// With no sprite, ?. gives null, which is what the desert row expects.
		Assert.Equal (far, Find ("sky1").GetComponent<SpriteRenderer> ().sprite?.name);
		Assert.Equal (near, Find ("sky2").GetComponent<SpriteRenderer> ().sprite?.name);
		Assert.NotEqual (new Color (1, 1, 1), Tint ("sky2"));
		Assert.Equal (cycles, Find ("sky1").GetComponent<Renderer> ().sharedMaterial != null);
		if (cycles) {
			// A cycling sky is red blended to green by PingPong of the time; at Time.time 1.5, r =
			// 1.5 − floor (1.5 / 2) · 2 = 1.5, and 1 − |1.5 − 1| = 0.5, giving (0.5, 0.5, 0, 1).
			Assert.Equal (Color.Lerp (Color.red, Color.green, Mathf.PingPong (Time.time, 1)), Tint ("sky1"));
		}
	}

	[Fact]
	public void TheSkyDoesNotCycleWithNoLocationSaved () {
		Run ();
		Play ("wait 0.5");
		Assert.Null (Find ("sky1").GetComponent<Renderer> ().sharedMaterial);
	}

	[Fact]
	public void TheEnemyFiresItsElementEveryFiveSecondsAndFlies () {
		Run ("DraSpeed 1.5");
		string log = Play ("wait 7.1");
		Color tint = Tint ("BossDra");
		// The boss's element is read from its tint: full red means fire, full green means acid,
		// anything else water.
		string ball = tint.r == 1 ? "enemyFireBall" : tint.g == 1 ? "enemyAcidBall" : "enemyWaterBall";
		// Enemy balls are counted straight from the log, because Made leaves them out; 7.1 s holds
		// two shots.
		Assert.Equal (2, Regex.Matches (log, "Instantiate " + ball).Count);
		Assert.Equal (2, Regex.Matches (log, "plays woosh").Count);
		enemyDragon enemy = Find ("BossDra").GetComponent<enemyDragon> ();
		// offsetX and targetY are private, so they are read by reflection.
		float ahead = (float)typeof (enemyDragon).GetField ("offsetX", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (enemy);
		float high = (float)typeof (enemyDragon).GetField ("targetY", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (enemy);
		Assert.InRange (ahead, 2f, 3.4f);
		Assert.InRange (high, 5.3f, 8.2f);
		Vector3 before = enemy.transform.position;
		Play ("wait 0.02");
		Vector3 moved = enemy.transform.position - before;
		// At DraSpeed 1.5 one 0.02 s frame moves the boss 2 · 0.02 · 1.5 = 0.06, checked to three
		// decimals.
		Assert.Equal (2 * 0.02f * 1.5f, System.Math.Sqrt (moved.x * moved.x + moved.y * moved.y), 3);
	}

	[Theory]
	[InlineData ("Bullets", 1, true)]
	[InlineData ("acidAttack", 7, true)]
	[InlineData ("fireAttack", 7, true)]
	[InlineData ("iceAttack", 3, false)]
	[InlineData ("shieldgreen", 2, false)]
	[InlineData ("shieldred", 2, false)]
	[InlineData ("shieldblue", 2, false)]
	[InlineData ("goldenBall", 7, false)]
	[InlineData ("BlackBall", 7, false)]
	public void EachShotCostsTheEnemyItsDamage (string shot, int damage, bool usedUp) {
		Run ("Power 7");
		string log = Play ("spawn " + shot, "touch " + shot + " BossDra", "wait 0.2");
		// Life starts at 30, so with Power 7 a Bullets hit leaves 29 and a fireAttack 23.
		Assert.Equal (30 - damage, Find ("BossDra").GetComponent<enemyDragon> ().life);
		Assert.Equal (usedUp, log.Contains ("Destroy " + shot));
	}

	[Fact]
	public void TheEnemyDropsOneEyeFallsAndGoesAtNoLife () {
		// Power 30 lets a single fireAttack empty the boss's life.
		Run ("Power 30", "DraSpeed 1.5");
		string log = Play ("spawn fireAttack", "touch fireAttack BossDra", "wait 0.5");
		Assert.Single (Made (log), "eye");
		GameObject boss = Find ("BossDra");
		Assert.Equal ("deadDra", boss.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Equal (0.5f, boss.GetComponent<Rigidbody2D> ().gravityScale);
		Assert.False (boss.GetComponent<Collider2D> ().enabled);
		float height = boss.transform.position.y;
		Play ("wait 0.02");
		// One frame's drop equals its vertical speed times 0.02 s, to four decimals.
		Assert.Equal (boss.GetComponent<Rigidbody2D> ().velocity.y * 0.02f, boss.transform.position.y - height, 4);
		Assert.Contains ("Destroy BossDra", Play ("wait 0.6"));
	}

	[Fact]
	public void TheEyeBlinksAtTenSecondsThenEveryTwenty () {
		Run ();
		// Black at 10.04 s, white 0.1 s later, black again near 30 s.
		Play ("wait 10.04");
		Assert.Equal (new Color (0, 0, 0), Tint ("dragonEye"));
		Play ("wait 0.1");
		Assert.Equal (new Color (1, 1, 1), Tint ("dragonEye"));
		Play ("wait 19.9");
		Assert.Equal (new Color (0, 0, 0), Tint ("dragonEye"));
	}
}
