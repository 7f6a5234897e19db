/*
 * Plays the example's scenes through Scenes.Load, Step and Touch, then checks three things: the
 * text lines in GUI.drawn from the last frame, SecuredPlayerPrefs values and component fields.
 * Prefs, Time and the object list are static, so the constructor resets them before each test.
 * Start loads a scene and plays one frame, so the scene's scripts have started before a test
 * presses anything.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a scene of the example's as a user would: presses, touches and frames.
/// </summary>
public class JobTests {

	public JobTests () {
		SecuredPlayerPrefs.DeleteAll();
		// Pausing tests leave it at 0, and Frame multiplies deltaTime by it, so game time would
		// otherwise stand still.
		Time.timeScale = 1;
	}

	static void Start (string scene) {
		Scenes.Load(scene);
		Scenes.Step();
	}

	static void Frames (int n) {
		for (int i = 0; i < n; i++)
			Scenes.Step();
	}

	/// <summary>
	/// A button made from a texture draws the texture's name, so a test can look for CarReset as
	/// well as for captions.
	/// </summary>
	static bool Drew (string text) { return GUI.drawn.Any(line => line.Contains(text)); }

	// The x and y at which the last frame drew that text.
	static int[] At (string text) {
		// For "label 256,680 3" it gives [256, 680]; Last takes the latest draw and throws if the
		// text never appeared.
		return GUI.drawn.Last(line => line.Contains(text)).Split(' ')[1].Split(',').Select(int.Parse).ToArray();
	}

	static T Get<T> (string name) where T : Component {
		// Finds an object by name even when it is inactive, unlike GameObject.Find, and takes the
		// first matching component.
		return (T)Engine.objects.Find(g => g.name == name).GetComponent(typeof(T));
	}

	static InGameMenu Menu { get { return Get<InGameMenu>("InGameGUI"); } }

	[Theory]
	[InlineData("Loading3", "Track3Scene")]
	[InlineData("LoadingMain", "Main")]
	public void ContinueLoadsTheLevelOrMain (string scene, string loaded) {
		Start(scene);
		Scenes.Step("Continue");
		Assert.Equal(loaded, Scenes.current);
	}

	[Fact]
	public void BannerSlidesInWaitsThreeSecondsAndSlidesOut () {
		SecuredPlayerPrefs.SetInt("LevelNumber", 4);
		Start("Track4Scene");
		Assert.Equal(new[] { 1260, 266 }, At("LEVEL 4"));
		// At 0.02 s a frame, the banner rests at x 0 after 64 frames, stays there 145 more frames
		// (2.9 s), then leaves.
		Frames(63);
		Assert.Equal(0, At("LEVEL 4")[0]);
		Frames(145);
		Assert.Equal(0, At("LEVEL 4")[0]);
		Frames(10);
		Assert.InRange(At("LEVEL 4")[0], 20, 200);
	}

	[Fact]
	public void TilesAboveTheHighestLevelAreLocked () {
		SecuredPlayerPrefs.SetInt("HighestLevel", 3);
		Start("Main");
		// Only tiles have a parent, and they come in BuildMain's order 1 to 10, so index 2 is
		// level 3 and index 3 is level 4.
		TextMesh[] tiles = Engine.objects.Where(g => g.transform.parent).Select(g => (TextMesh)g.GetComponent(typeof(TextMesh))).ToArray();
		Assert.Equal("", tiles[2].text);
		Assert.Equal("LOCKED", tiles[3].text);
	}

	[Fact]
	public void InfoPageOpensScrollsGlidesAndCloses () {
		Start("Main");
		Assert.False(Drew("Copyright"));
		Scenes.Step("Info");
		Scenes.Touch(TouchPhase.Began, 0);
		Assert.False(Drew("Info"));
		Scenes.Touch(TouchPhase.Moved, 30);
		// A move of dy 30 puts the page text at y -30.
		Assert.Equal(-30, At("Copyright")[1]);
		Scenes.Touch(TouchPhase.Ended, 0);
		Frames(1);
		// After release the page glides on past -50, then settles within 31 frames.
		Assert.True(At("Copyright")[1] < -50);
		Frames(30);
		int stopped = At("Copyright")[1];
		Frames(5);
		Assert.Equal(stopped, At("Copyright")[1]);
		Scenes.Step("Ok");
		Frames(1);
		Assert.True(Drew("Info"));
		Assert.False(Drew("Copyright"));
	}

	[Fact]
	public void TrackStartReadsProgressAndEquipment () {
		SecuredPlayerPrefs.SetInt("LevelNumber", 5);
		SecuredPlayerPrefs.SetInt("HighestLevel", 7);
		SecuredPlayerPrefs.SetInt("AWD", 1);
		SecuredPlayerPrefs.SetInt("ABS", 2);
		Start("Track5Scene");
		// These values come from the prefs: levels 5 and 7 reach the menu, a missing TC is stored
		// as 0, AWD 1 counts as bought and ABS 2 does not.
		Assert.Equal(5, Menu.levelNumber);
		Assert.Equal(7, Menu.highestLevel);
		Assert.False(Get<PayloadScript>("Payload").gameObject.active);
		Assert.True(SecuredPlayerPrefs.HasKey("TC"));
		Assert.Equal(0, SecuredPlayerPrefs.GetInt("TC", -1));
		Assert.True(Menu.AWDbought);
		Assert.False(Menu.ABSbought);
		Assert.Equal(2, Get<CarSettings>("Car").tractionAxle);
		Assert.Equal("(100.0, 12.8, 50.0)", Menu.checkPointPosition.ToString());
		Assert.Equal("(0.0, 90.0, 0.0)", Menu.checkPointEulerAngles.ToString());
	}

	[Fact]
	public void BoughtAidTogglesAndUnboughtAidStaysOffWithAdvice () {
		SecuredPlayerPrefs.SetInt("AWD", 1);
		Start("Track1Scene");
		CarSettings settings = Get<CarSettings>("Car");
		// With AWD bought, the AWD button leaves axle 1 and AWD_off switches it to 2.
		Scenes.Step("AWD");
		Assert.Equal(1, settings.tractionAxle);
		Scenes.Step("AWD_off");
		Assert.Equal(2, settings.tractionAxle);
		// ABS is not bought, so ABS_off clears even a forced true, pauses time and shows advice
		// until Ok is pressed.
		settings.abs = true;
		Scenes.Step("ABS_off");
		Assert.False(settings.abs);
		Frames(1);
		Assert.True(Drew("You need to purchase this equipment"));
		Assert.Equal(0, Time.timeScale);
		Scenes.Step("Ok");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CameraButtonMovesToTheNextView () {
		Start("Track1Scene");
		Scenes.Step("Camera");
		Assert.Equal(1, Get<CameraControl>("MainCamera").view);
	}

	[Fact]
	public void ResetPutsTheCarBackAndThePayloadOnTheTray () {
		SecuredPlayerPrefs.SetInt("hasPayload", 1);
		Start("Track1Scene");
		GameObject car = Menu.theCar, payload = Menu.payload;
		Assert.True(payload.active);
		car.transform.position = new Vector3(5, 40, 7);
		car.transform.localEulerAngles = new Vector3(10, 30, 80);
		car.transform.rigidbody.velocity = new Vector3(3, 0, 0);
		Get<CarMain>("Main").DisableCar();
		Menu.checkPointEulerAngles = new Vector3(0, 90, 15);
		Scenes.Step("CarReset");
		Assert.Contains("label 256,680 3", GUI.drawn);
		Frames(1);
		Assert.True(Drew("Reset Car?"));
		Scenes.Step("Yes");
		// Yes puts the car 0.5 above its 12.8 start, clears its velocity and spends a reset, 3 to
		// 2.
		Assert.Equal("(100.0, 13.3, 50.0)", car.transform.position.ToString());
		Assert.Equal("(0.0, 90.0, 0.0)", car.transform.localEulerAngles.ToString());
		Assert.Equal(Vector3.zero, car.transform.rigidbody.velocity);
		Assert.Equal(2, SecuredPlayerPrefs.GetInt("Car Resets", 0));
		// The payload is still hidden 95 frames after Yes and is back within 10 more, 0.5 above
		// the tray.
		Frames(95);
		Assert.False(payload.active);
		Frames(10);
		Assert.True(payload.active);
		Assert.Equal("(100.0, 14.1, 49.0)", payload.transform.position.ToString());
		Assert.True(Get<CarMain>("Main").carEnabled);
	}

	[Fact]
	public void ResetWorksInALevelWithoutAPayload () {
		SecuredPlayerPrefs.SetInt("hasPayload", 1);
		// No frame has played yet, so payload is null before the menu's Start runs.
		Scenes.Load("Track1Scene");
		Menu.payload = null;
		Frames(1);
		Menu.theCar.transform.position = new Vector3(5, 40, 7);
		Scenes.Step("CarReset");
		Scenes.Step("Yes");
		Assert.Equal("(100.0, 13.3, 50.0)", Menu.theCar.transform.position.ToString());
	}

	[Fact]
	public void ResetIsRefusedWhilePausedKeptOnNoAndAdvisedWithNoneLeft () {
		Start("Track1Scene");
		// While paused the button does nothing; No then keeps all three resets, with time running.
		Time.timeScale = 0;
		Scenes.Step("CarReset");
		Frames(1);
		Assert.False(Drew("Reset Car?"));
		Time.timeScale = 1;
		Scenes.Step("CarReset");
		Scenes.Step("No");
		Frames(1);
		Assert.False(Drew("Reset Car?"));
		Assert.Equal(3, SecuredPlayerPrefs.GetInt("Car Resets", 0));
		Assert.Equal(1, Time.timeScale);
		// With no resets left the button shows advice instead, and Ok closes it with time running.
		SecuredPlayerPrefs.SetInt("Car Resets", 0);
		Scenes.Step("CarReset");
		Frames(1);
		Assert.True(Drew("You don't have any car resets."));
		Scenes.Step("Ok");
		Frames(1);
		Assert.False(Drew("car resets"));
		Assert.Equal(1, Time.timeScale);
	}

	[Theory]
	[InlineData(3, 3, 4)]
	[InlineData(3, 6, 6)]
	public void LevelCompleteMovesOnAndLoadsTheNextTrack (int level, int highest, int newHighest) {
		SecuredPlayerPrefs.SetInt("LevelNumber", level);
		SecuredPlayerPrefs.SetInt("HighestLevel", highest);
		Start("Track3Scene");
		Get<ScoreKeeper>("InGameGUI").score = 70;
		// The score 70 becomes HighScore and LevelNumber goes from 3 to 4; HighestLevel rises only
		// when 4 beats it, so 3 becomes 4 and 6 stays 6.
		Menu.LevelComplete();
		Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drew("Level Complete!"));
		Assert.True(Drew("You Scored 70 Points!"));
		Assert.True(Drew("High Score: 70"));
		Assert.Equal(70, SecuredPlayerPrefs.GetInt("HighScore", 0));
		Assert.Equal(4, SecuredPlayerPrefs.GetInt("LevelNumber", 0));
		Assert.Equal(newHighest, SecuredPlayerPrefs.GetInt("HighestLevel", 0));
		Scenes.Step("Next Level");
		Assert.Equal("Track4Scene", Scenes.current);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void CompletingLevelTenStaysAtTenAndDoneLoadsMain () {
		SecuredPlayerPrefs.SetInt("LevelNumber", 10);
		Start("Track10Scene");
		// Level 10 has no next level: LevelNumber stays 10, and Done loads Main.
		Menu.LevelComplete();
		Frames(1);
		Assert.True(Drew("Congratulations!"));
		Assert.False(Drew("Next Level"));
		Assert.Equal(10, SecuredPlayerPrefs.GetInt("LevelNumber", 0));
		Scenes.Step("Done");
		Assert.Equal("Main", Scenes.current);
	}

	[Fact]
	public void TimeIsUpEndsTheGameAndKeepsTheHigherHighScore () {
		// The stored 90 beats 70, so determineHighscore shows 90 and writes nothing.
		SecuredPlayerPrefs.SetInt("HighScore", 90);
		Start("Track1Scene");
		Get<ScoreKeeper>("InGameGUI").score = 70;
		Menu.TimeIsUp();
		Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.False(Get<CarMain>("Main").carEnabled);
		Assert.True(Drew("Game Over"));
		Assert.True(Drew("You Scored 70 Points!"));
		Assert.True(Drew("High Score: 90"));
		Assert.Equal(90, SecuredPlayerPrefs.GetInt("HighScore", 0));
	}

	[Fact]
	public void OverlayFlagsFollowShowInGameGUI () {
		Start("Track1Scene");
		Assert.True(Get<HUD>("Car").showHUD && Get<ScoreKeeper>("InGameGUI").showScore && Get<FuelScript>("InGameGUI").showFuel);
		// With showInGameGUI off, the next frame draws no texture buttons and clears the three
		// show flags.
		Menu.showInGameGUI = false;
		Frames(1);
		Assert.False(Drew("CarReset"));
		Assert.False(Get<HUD>("Car").showHUD);
		Assert.False(Get<ScoreKeeper>("InGameGUI").showScore);
		Assert.False(Get<FuelScript>("InGameGUI").showFuel);
	}
}
