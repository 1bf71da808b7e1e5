/*
 * Each test drives the game through Game.Run as typed commands, then checks tagged scene objects,
 * static engine state and PlayerPrefs. PlayerPrefs and the scripts' statics survive from test to
 * test, so tests that count saved players read the count first, and tests that need known lives or
 * score load scene 2 first, which saves a score of 0 and 3 lives.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, driven through the example's commands. The engine's state is
// static, so these run one at a time, in this one class.
public class JobTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one; static fields such
	/// as BigAsteroidHealth would otherwise carry over a value an earlier test lowered.
	/// </summary>
	public JobTests()
	{
		// Undo what an earlier test held or changed.
		Time.timeScale = 1;
		Input.held.Clear();
		Input.horizontal = 0;
		BallController.BigAsteroidHealth = 10;
	}

	static void Play(params string[] commands)
	{
		foreach(string command in commands)
		{
			Game.Run(command);
		}
	}

	/// <summary>
	/// Only objects in the scene match, in scene order, so prefabs and destroyed objects are never
	/// returned.
	/// </summary>
	static GameObject[] Tagged(string tag) => GameObject.scene.Where(go => go.tag == tag).ToArray();

	// The level with its first ball launched, scene 2 having saved 3 lives.
	static Rigidbody Launch(int level)
	{
		// The first ball appears 60 to 62 frames after a level loads (see the lives test), so 62
		// frames always leaves exactly one ball and 2 lives.
		Play("scene 2", "frames 1", "scene " + level, "frames 62");
		return Tagged("Ball").Single().rigidbody;
	}

	[Fact]
	public void RegisterSavesANewPlayerAndLoadsSceneZero()
	{
		// Saved players persist across tests, so the new player is expected at the index equal to
		// the earlier count.
		int count = PlayerPrefsX.GetStringArray("Usernames").Length;
		// Because Run splits into at most three words, field 1 receives the whole of "Mary Ann,
		// Jr.", spaces and comma included; the fields map 1 to Names, 2 to Surnames and 3 to
		// Usernames.
		Play("scene 1", "type 1 Mary Ann, Jr.", "type 2 Lee", "type 3 annlee", "click Register", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal("annlee", PlayerPrefsX.GetStringArray("Usernames")[count]);
		Assert.Equal("Mary Ann, Jr.", PlayerPrefsX.GetStringArray("Names")[count]);
		Assert.Equal("Lee", PlayerPrefsX.GetStringArray("Surnames")[count]);
		Assert.Equal(0, PlayerPrefsX.GetIntArray("Scores")[count]);
	}

	[Fact]
	public void RegisterRefusesABlankFieldAndAnExistingUsername()
	{
		Play("scene 1", "type 1 Bob", "type 2 Ray", "type 3 bobray", "click Register", "frames 1");
		int count = PlayerPrefsX.GetStringArray("Usernames").Length;
		// The username differs from the saved one only in case, and the scene stays at 1, so the
		// match ignores case.
		Play("scene 1", "type 1 Rob", "type 2 Ray", "type 3 BobRay", "click Register", "frames 1");
		Assert.Equal(1, Application.loadedLevel);
		// Field 2 gets two spaces, so it holds only whitespace and counts as blank.
		Play("type 2   ", "type 3 robray", "click Register", "frames 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(count, PlayerPrefsX.GetStringArray("Usernames").Length);
		Assert.Equal(count, PlayerPrefsX.GetIntArray("Scores").Length);
	}

	[Fact]
	public void ALevelStartsWith28Asteroids()
	{
		Play("scene 2", "frames 1");
		// Four rows of seven, 3 apart, give 28 asteroids, expected row by row from y = 2.
		var expected = from y in new[] { 2, 4, 6, 8 } from x in new[] { -9, -6, -3, 0, 3, 6, 9 } select new Vector3(x, y, 5);
		Assert.Equal(expected, Tagged("Bricks").Select(asteroid => asteroid.transform.position));
	}

	[Fact]
	public void ABallIsLaunchedForEachLifeUntilGameOver()
	{
		Play("scene 2", "frames 60");
		Assert.Empty(Tagged("Ball"));
		Play("frames 2");
		Assert.Single(Tagged("Ball"));
		Assert.Equal(2, PlayerPrefs.GetInt("lives"));
		Play("out Ball");
		Assert.Empty(Tagged("Ball"));
		Play("frames 62");
		Assert.Equal(1, PlayerPrefs.GetInt("lives"));
		Play("out Ball", "frames 62");
		// Each launch spends a life: 3 saved, 2 after the first ball, 1 after the second, and
		// losing the third requests level 11.
		Assert.Equal(11, Application.loadedLevel);
	}

	[Fact]
	public void TheBallSpeedsUpToTheLevelSpeedAndShowsFireBelowAndIceAbove()
	{
		Rigidbody ball = Launch(2);
		ball.velocity = new Vector3(1, 1, 0);
		Play("frames 1");
		// Each component grows toward the level's limit, 8 in scene 2 and 12 in scene 6, keeping
		// its sign as the next test checks.
		Assert.Equal(new Vector3(2, 2, 0), ball.velocity);
		Play("frames 10");
		Assert.Equal(new Vector3(8, 8, 0), ball.velocity);
		Assert.Equal("Fire", ball.renderer.material.GetTexture("_MainTex").name);
		ball.transform.position = new Vector3(0, 3, 0);
		Play("frames 1");
		Assert.Equal("Ice", ball.renderer.material.GetTexture("_MainTex").name);

		ball = Launch(6);
		ball.velocity = new Vector3(11, 11, 0);
		Play("frames 2");
		Assert.Equal(new Vector3(12, 12, 0), ball.velocity);
	}

	[Fact]
	public void TheBallSpeedsUpMovingUpLeftAndDownRight()
	{
		Rigidbody ball = Launch(2);
		ball.velocity = new Vector3(-3, 3, 0);
		Play("frames 1");
		Assert.Equal(new Vector3(-4, 4, 0), ball.velocity);
		ball.velocity = new Vector3(3, -3, 0);
		Play("frames 1");
		Assert.Equal(new Vector3(4, -4, 0), ball.velocity);
	}

	[Fact]
	public void AHitInSceneTwoBreaksTheAsteroidDropsADiamondAndScores()
	{
		Launch(2);
		Vector3 at = Tagged("Bricks")[0].transform.position;
		Play("collide Ball Bricks");
		Assert.Equal(27, Tagged("Bricks").Length);
		// The diamond takes the asteroid's x and y but z 8.
		Assert.Equal(new Vector3(at.x, at.y, 8), Tagged("Diamond").Single().transform.position);
		Assert.Contains(GameObject.scene, go => go.name == "SmallExplosion");
		Assert.Equal(1, PaddleController.score);
		Assert.Equal(1, PlayerPrefs.GetInt("playerScore"));
	}

	[Fact]
	public void AnAsteroidInSceneFourTakesTwoHits()
	{
		Launch(4);
		GameObject asteroid = Tagged("Bricks")[0];
		Play("collide Ball Bricks");
		Assert.Equal(28, Tagged("Bricks").Length);
		Assert.Empty(Tagged("Diamond"));
		Assert.Equal("Asteroid2", asteroid.renderer.material.GetTexture("_MainTex").name);
		Assert.Equal("Asteroid1", Tagged("Bricks")[1].renderer.material.GetTexture("_MainTex").name);
		Play("collide Ball Bricks");
		// The implicit bool reads false for a destroyed object even though the reference is still
		// held.
		Assert.False(asteroid);
		Assert.Single(Tagged("Diamond"));
	}

	[Fact]
	public void TheBigAsteroidGoesOnTheTenthHitAndSceneSixLeadsToTen()
	{
		Launch(6);
		int score = PaddleController.score;
		for(int i = 0; i < 9; i++)
		{
			Play("collide Ball Bricks");
		}
		Assert.Single(Tagged("Bricks"));
		Play("collide Ball Bricks");
		Assert.Empty(Tagged("Bricks"));
		Assert.Contains(GameObject.scene, go => go.name == "BigExplosion");
		Assert.Equal(10, Tagged("Diamond").Length);
		Assert.Equal(score + 10, PaddleController.score);
		Play("frames 1");
		// With the big asteroid gone, the level does not change while its 10 diamonds remain; once
		// all are out, level 10 is requested.
		Assert.Equal(6, Application.loadedLevel);
		for(int i = 0; i < 10; i++)
		{
			Play("out Diamond");
		}
		Play("frames 1");
		Assert.Equal(10, Application.loadedLevel);
	}

	[Fact]
	public void ACaughtDiamondScoresThreeAndAMissedOneGoes()
	{
		Launch(2);
		Play("collide Ball Bricks", "collide Diamond Paddle");
		Assert.Empty(Tagged("Diamond"));
		// 1 for the asteroid plus 3 for the caught diamond gives 4; the next asteroid adds 1 and
		// the missed diamond nothing, giving 5.
		Assert.Equal(4, PaddleController.score);
		Assert.Equal(4, PlayerPrefs.GetInt("playerScore"));
		Play("collide Ball Bricks", "out Diamond");
		Assert.Empty(Tagged("Diamond"));
		Assert.Equal(5, PaddleController.score);
	}

	[Fact]
	public void ThePaddleMovesByTheAxisAndStaysInView()
	{
		Play("scene 2", "axis 1", "frames 6");
		Transform paddle = Tagged("Paddle")[0].transform;
		// moveSpeed 10 × 1/60 × 6 frames is 1 unit, and the paddle moves toward negative x for a
		// positive axis.
		Assert.Equal(-1, paddle.position.x, 3);
		// The view's right edge is at 32/3, and the paddle is 2 wide.
		Play("axis -1", "frames 120");
		// Half the view's width is orthographicSize 8 × 800 / 600 = 32/3, and the paddle's centre
		// stops half its width, 1, inside it.
		Assert.Equal(32 / 3.0 - 1, paddle.position.x, 3);
	}

	[Fact]
	public void FHeldRunsFiveTimesFasterAndEscapePausesUntilPressedAgain()
	{
		Play("scene 2", "hold f", "frames 1");
		Assert.Equal(5, Time.timeScale);
		Play("release f", "hold escape", "frames 1");
		// Escape had to be newly pressed, since Input.down only holds keys not held in the frame
		// before; that is also why it is released and held again to resume.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("ESC - resume", GUI.labels.Last());
		Play("frames 100");
		// At timeScale 0 deltaTime and Time.time stay put, so 100 frames never reach the ball's
		// launch.
		Assert.Empty(Tagged("Ball"));
		Play("release escape", "frames 1", "hold escape", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("ESC - pause", GUI.labels.Last());
	}

	[Fact]
	public void TheDisplayShowsHighScoreScoreLivesAndPause()
	{
		Play("scene 2", "frames 1");
		// The labels come from the last frame's OnGUI, in drawing order.
		Assert.Equal(new[] { "Your high score: 0", "Score: 0", "Lives: 3", "ESC - pause" }, GUI.labels);
	}

	[Fact]
	public void AClearedLevelLoadsTheNextWhichStartsFromTheSavedScoreAndLives()
	{
		Launch(2);
		for(int i = 0; i < 28; i++)
		{
			// Sending out each diamond leaves none behind, so clearing the 28 asteroids alone
			// decides when the next level is requested.
			Play("collide Ball Bricks", "out Diamond");
		}
		Play("frames 1");
		Assert.Equal(3, Application.loadedLevel);
		Play("scene 4", "frames 1");
		// Scene 4 starts from the score and lives scene 2 saved, and loading scene 2 again resets
		// them.
		Assert.Equal(28, PaddleController.score);
		Assert.Equal(3, Tagged("Paddle")[0].GetComponent<PaddleController>().lives);
		Play("scene 2", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("playerScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("lives"));
	}

	[Fact]
	public void ALevelPlaysItsOwnMusic()
	{
		Play("scene 4");
		// No frame runs here, so the music must start while Load sends Awake.
		AudioSource music = GameObject.Find("BackgroundMusic").audio;
		Assert.Equal("Level4", music.clip.name);
		Assert.True(music.isPlaying);
	}
}
