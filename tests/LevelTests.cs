/*
 * Drives scene 5 through command strings passed to Game.Run ("frames N", "axis", "hold",
 * "release", "click", "touch", "mouse") and asserts on scene objects looked up by name. Most tests
 * call Play to get past the opening fade before giving input. The tests that check timing start
 * the scene with Game.Start and count frames themselves. State carries from step to step through
 * PlayerPrefs and the live scene, so the order of commands and each frame count matter: counts are
 * chosen to land just before or just after a timed change. The static properties look their
 * objects up again on every access, so none of them holds a reference from before a reload.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The plain level (scene 5 here): start, walking, heat and death, pause, level end, camera and HUD.
public class LevelTests
{
	static Transform Player => GameObject.Find("Player").transform;
	static playerHealthSystemJS Health => Game.Find<playerHealthSystemJS>("Player");
	static NonPhysicsPlayerTester Control => Game.Find<NonPhysicsPlayerTester>("Player");
	/// <summary>
	/// Reads the name of the event system's current selection, which is how the menu tests follow
	/// pad and click navigation.
	/// </summary>
	static string Selected => EventSystem.current.currentSelectedGameObject.name;
	/// <summary>
	/// Alpha of the fade sprite: the tests expect 1 while the screen is covered and 0 once it has
	/// faded in.
	/// </summary>
	static float Fade => Game.Find<SpriteRenderer>("FadeObject").color.a;

	/// <summary>
	/// Holds the button for one frame and releases it, then waits a frame, so the press and the
	/// release land on separate frames and the effect has a frame to show.
	/// </summary>
	static void Press(string button) { Game.Run("hold " + button, "frames 1", "release " + button, "frames 1"); }

	/// <summary>
	/// A short push followed by one centred frame, so each call makes a single menu step; returns
	/// the selection after that step.
	/// </summary>
	static string Pad(string axis, int value)
	{
		Game.Run("axis " + axis + " " + value, "frames 2", "axis " + axis + " 0", "frames 1");
		return Selected;
	}

	/// <summary>
	/// The tag sets how the player reacts to the box: in these tests "hotWall" heats, "stationary"
	/// blocks, "spike" kills and "projectileEnemyBullet" kills and is itself destroyed.
	/// </summary>
	static GameObject Place(string name, string tag, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		((BoxCollider2D)go.AddComponent(typeof(BoxCollider2D))).size = new Vector2(width, height);
		return go;
	}

	// Starts scene 5 and runs past the level-start fade.
	static void Play() { Game.Start(5); Game.Run("frames 80"); }

	[Fact]
	public void LevelStartsAtTheStartDoorWithControlsOffUntilTheCameraHasFadedIn()
	{
		// Uses Game.Start instead of Play so the first frames, before the fade ends, can be
		// checked.
		Game.Start(5);
		Game.Run("frames 1");
		Gun gun = Game.Find<Gun>("Gun");
		Assert.Equal(-5f, Player.position.x);
		Assert.False(Control.isControllable || gun.shooterEnabled);
		Assert.Equal(1f, Fade);
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
		// The start door's x is saved as the checkpoint as soon as the level starts.
		Assert.Equal(-5f, PlayerPrefs.GetFloat("XPosition"));
		// After 1 + 69 = 70 frames the controls are still off, and after 72 they are on, so
		// control returns at frame 71 or 72, well inside Play's 80 frames.
		Game.Run("frames 69");
		Assert.False(Control.isControllable);
		Game.Run("frames 2");
		Assert.True(Control.isControllable && gun.shooterEnabled);
		Assert.Equal(0f, Fade);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ContinuingPutsThePlayerAtTheSavedCheckpointUnlessAnotherLevelWasSaved()
	{
		Play();
		PlayerPrefs.SetFloat("XPosition", 3);
		PlayerPrefs.SetFloat("YPosition", 2);
		// Reloads scene 5 after the checkpoint has been changed; 223 frames covers the fade-out,
		// the load and the fade-in.
		Game.Find<loadScript>("loadingScreen").load(5, 0, true);
		Game.Run("frames 223");
		Assert.Equal(3f, Player.position.x);
		Assert.True(Player.position.y > 1.9f && Control.isControllable);
		// A saved level that differs from the loaded one makes the saved position be ignored, so
		// the player starts at the door again and is still inside the start fade.
		PlayerPrefs.SetInt("CurrentLevel", 7);
		Game.Find<loadScript>("loadingScreen").load(5, 0, true);
		Game.Run("frames 223");
		Assert.Equal(-5f, Player.position.x);
		Assert.False(Control.isControllable);
	}

	[Fact]
	public void HorizontalWalksJumpJumpsAndGravityLandsThePlayerOnTheGround()
	{
		Play();
		Game.Run("axis Horizontal 1", "frames 20");
		Assert.True(Player.position.x > -3);
		Assert.True(Game.Find<Animator>("Player").GetCurrentAnimatorStateInfo(0).IsName("Run"));
		Assert.Equal(1f, Game.Find<Animator>("character").GetFloat("Speed"));
		Assert.NotNull(Game.Playing("walkLoop"));
		// A one-frame pulse on the right trigger is enough to start the melt sound.
		Game.Run("axis ControllerRT 1", "frames 1", "axis ControllerRT 0");
		Assert.NotNull(Game.Playing("meltStart"));
		// Facing is shown by the sign of localScale.x, and it flips on the same frame as the
		// input.
		Game.Run("axis Horizontal -1", "frames 1");
		Assert.Equal(-1f, Player.localScale.x);
		Game.Run("axis Horizontal 1", "frames 1");
		Assert.Equal(1f, Player.localScale.x);
		// Jump is held for 10 frames while standing still; the 60 frames that follow let gravity
		// bring the player down to ground height, about 0.83, and stop the walk loop.
		Game.Run("axis Horizontal 0", "hold Jump", "frames 10", "release Jump");
		Assert.True(Player.position.y > 2);
		Game.Run("frames 60");
		Assert.InRange(Player.position.y, 0.82f, 0.84f);
		Assert.True(Game.Find<CharacterController2Djs>("Player").isGrounded);
		Assert.Null(Game.Playing("walkLoop"));
	}

	[Fact]
	public void ControllerStopsAtWallsAndCeilingsAndHotWallsAndRedBricksHeatThePlayer()
	{
		Play();
		// The wall is centred at x = -3 and is 1 wide, so its left face is at -3.5; the player
		// stops at -3.82, which leaves 0.32 between the player's centre and that face.
		Place("wall", "hotWall", -3, 1, 1, 4);
		Game.Run("axis Horizontal 1", "frames 30");
		Assert.Equal(-3.82f, Player.position.x, 3);
		Assert.True(Health.curHeat > 3);
		// The ceiling's bottom face is at 3 - 0.5 = 2.5; the 100 frames let the player settle
		// before the jump, and the loop records the highest y reached over 20 frames.
		Place("ceiling", "stationary", -5, 3, 4, 1);
		Game.Run("axis Horizontal 0", "frames 100", "hold Jump");
		float top = 0;
		for (int i = 0; i < 20; i++) { Game.Run("frames 1"); top = Mathf.Max(top, Player.position.y); }
		Assert.Equal(1.68f, top, 3);
		Game.Run("release Jump", "frames 30");
		Assert.InRange(Player.position.y, 0.82f, 0.84f);
		// A brick from the gun's prefab, set to type "R", placed left of the start; walking into
		// it must both block the player and heat them.
		GameObject brick = Object.Instantiate(Game.Find<Gun>("Gun").brickPrefab, new Vector3(-7, 0.5f, 0), Quaternion.identity);
		((BrickBehaviour)brick.GetComponent(typeof(BrickBehaviour))).SetBrickType("R");
		Game.Run("axis Horizontal -1", "frames 60");
		Assert.Equal(-6.53f, Player.position.x, 3);
		Assert.True(Health.curHeat > 3);
	}

	[Fact]
	public void ARunningJumpIntoAPlatformsSideStopsAtThatSide()
	{
		Play();
		// The platform's left face is at -3.2 - 1 = -4.2, and a running jump stops at -4.52: the
		// same 0.32 gap as against the wall.
		Place("platform", "stationary", -3.2f, 2.65f, 2, 0.5f);
		Game.Run("axis Horizontal 1", "hold Jump", "frames 12");
		Assert.Equal(-4.52f, Player.position.x, 3);
	}

	[Fact]
	public void SpikesAndEnemyBulletsKillThePlayer()
	{
		Play();
		Place("spike", "spike", -3, 0.2f, 1, 0.4f);
		Game.Run("axis Horizontal 1", "frames 30");
		Assert.True(Health.isdead);
		// Restarts the scene so the bullet case begins alive and at the start door.
		Play();
		GameObject bullet = Place("bullet", "projectileEnemyBullet", -6, 0.82f, 0.2f, 0.2f);
		Game.Run("axis Horizontal -1", "frames 30");
		// Unity's overloaded == makes a destroyed object compare equal to null, which shows that
		// the bullet was removed on contact.
		Assert.True(Health.isdead && bullet == null);
	}

	[Fact]
	public void HeldRedGooOverheatsThePlayerWhoBurstsHidesAndGetsTheDeathPanel()
	{
		Play();
		// Red goo held in the gun's storage heats the player until they overheat, which takes no
		// more than 85 frames here.
		Game.Find<GooStorage>("Gun").red = 10;
		Game.Run("frames 85");
		Assert.True(Health.isdead && Health.overHeated);
		Assert.Equal(6, Object.FindObjectsOfType(typeof(DynamicParticle)).Length);
		Assert.False(Game.Find<SpriteRenderer>("Player").enabled);
		Assert.Null(GameObject.Find("Player/character/U_Char"));
		Assert.Null(GameObject.Find("GunModel"));
		Assert.Equal("respawn", Selected);
		// While the death panel is open, Pause does not move the selection off respawn and does
		// not give control back.
		Press("Pause");
		Assert.Equal("respawn", Selected);
		Assert.False(Control.isControllable);
		// A spike touched after death must not burst the player a second time, so the particle
		// count stays at 6.
		Place("spike", "spike", -5, 0.1f, 1, 0.2f);
		Game.Run("frames 5");
		Assert.Equal(6, Object.FindObjectsOfType(typeof(DynamicParticle)).Length);
		// Respawn revives the player at the checkpoint, which is still the start door at x = -5.
		Game.Run("click respawn", "frames 2");
		Assert.False(Health.isdead);
		Assert.Equal(-5f, Player.position.x);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void HeatWaitsForControlCoolsStaysAboveZeroAndPastTheMaximumKills()
	{
		Game.Start(5);
		Game.Run("frames 1");
		// Heat sent before control returns is dropped, so the heat stays 0.
		Health.increaseHeat(50);
		Assert.Equal(0f, Health.curHeat);
		Game.Run("frames 79");
		Health.increaseHeat(50);
		// Ten frames after +50 the heat reads 47.6, so it has cooled by 2.4 over 10 frames.
		Game.Run("frames 10");
		Assert.Equal(47.6f, Health.curHeat, 3);
		DynamicParticle lava = Object.Instantiate(Game.Find<GooExplosion>("Player").dynamicParticle, new Vector3(-4.6f, 0.5f, 0), Quaternion.identity);
		lava.setType("R");
		// Contact with a red goo particle adds 0.3: 47.6 becomes 47.9.
		Game.Run("touch Player goo(Clone)");
		Assert.Equal(47.9f, Health.curHeat, 3);
		// A drop below zero clamps to 0, and a rise to exactly 100 is still survivable; the next
		// 0.1 clamps the heat at 100 and kills.
		Health.increaseHeat(-100);
		Assert.Equal(0f, Health.curHeat);
		Health.increaseHeat(100);
		Assert.False(Health.isdead);
		Health.increaseHeat(0.1f);
		Assert.Equal(100f, Health.curHeat);
		Assert.True(Health.isdead);
	}

	[Fact]
	public void PauseStopsTimeHalvesTheMusicAndPauseAgainResumes()
	{
		Play();
		// The scheme is saved before pausing so that the pause screen opens showing the controller
		// image and text.
		PlayerPrefs.SetString("ControlScheme", "RightStick");
		Press("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0.5f, Game.Playing("inGameBackground").volume);
		Assert.False(Control.isControllable || Game.Find<Gun>("Gun").shooterEnabled);
		Image control = Game.Find<Image>("Controller");
		Assert.Equal("controls0", control.sprite.name);
		// Input while paused must not move the player, who stays at x = -5.
		Game.Run("axis Horizontal 1", "frames 20", "click options", "frames 1");
		Assert.Equal(-5f, Player.position.x);
		Assert.Equal("100", Game.Find<Text>("musicVolumeTextbox").text);
		Assert.Equal("Controller", Game.Find<Text>("currentControlSchemeText").text);
		Game.Run("click keyboard", "frames 1");
		Assert.Equal("MouseAndKeyboard", PlayerPrefs.GetString("ControlScheme"));
		Assert.Equal("controls2", control.sprite.name);
		buttonChooser shoot = Game.Find<buttonChooser>("shootButton");
		Assert.Same(shoot.keyboardSprite, Game.Find<SpriteRenderer>("shootButton").sprite);
		Game.Run("click controller", "frames 1");
		Assert.Same(shoot.controllerSprite, Game.Find<SpriteRenderer>("shootButton").sprite);
		Game.Run("click back");
		Press("Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, Game.Playing("inGameBackground").volume);
		Assert.True(Control.isControllable);
		Press("Pause");
		// One music step down from full gives 0.95, so each step is 0.05.
		Game.Run("click options", "click musicVolumeDown", "click keyboard", "click back");
		Assert.Equal(0.95f, Game.Find<SoundController>("SoundControllerObj").getMusicVolume(), 4);
		// Pause toggles, so this unpauses before the aimed shot.
		Press("Pause");
		// With the mouse left of the player, the shot must send exactly one brick moving left.
		Game.Run("mouse 0 540", "hold ControllerRB", "frames 1", "release ControllerRB", "hold KeyboardS", "frames 1", "release KeyboardS");
		Assert.True(Object.FindObjectsOfType(typeof(BrickBehaviour)).Cast<BrickBehaviour>().Single().GetComponent<Rigidbody2D>().velocity.x < 0);
		Press("Pause");
		// Quitting from pause loads scene 2 and must put timeScale back to 1, or the menu would
		// stay frozen.
		Game.Run("click quit", "frames 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void EndDoorFadesOutSavesTheGoalsAndShowsTheLevelEndPanel()
	{
		Play();
		// One brick is fired before the door is touched, and the medals are then saved under keys
		// prefixed with the level number "5-".
		Game.Run("hold ControllerRB", "frames 1", "release ControllerRB", "touch Player endDoor");
		Assert.False(Control.isControllable);
		Assert.Equal(3, PlayerPrefs.GetInt("5-PossibleMedals"));
		Assert.Equal(4, PlayerPrefs.GetInt("5-TotalShotMedal"));
		Assert.Equal(1, PlayerPrefs.GetInt("5-WhiteCarriedMedal"));
		// The panel is not up after 71 frames but is after 73, and the level's ground is gone by
		// then.
		Game.Run("frames 71");
		Assert.Null(GameObject.Find("levelEndPanel"));
		Game.Run("frames 2");
		Assert.Equal("1-2", Game.Find<Text>("Invoiceindex").text);
		Assert.Equal("1", Game.Find<Text>("goalText1").text);
		Assert.Equal("10", Game.Find<Text>("nextGoalText6").text);
		Assert.Null(GameObject.Find("ground"));
		// Pause has no effect on the level-end panel: time keeps running and the selection stays
		// on nextLevelButton.
		Press("Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("nextLevelButton", Selected);
		Game.Run("frames 50");
		Assert.True(Game.Find<Image>("Canvas/levelEndPanel/starImages1/star3").enabled);
		Assert.True(Game.Find<Animator>("Canvas/levelEndPanel/starImages1/star3").GetCurrentAnimatorStateInfo(0).IsName("goldStarAnim"));
		Assert.False(Game.Find<Animator>("Canvas/levelEndPanel/starImages2/star3").GetCurrentAnimatorStateInfo(0).IsName("goldStarAnim"));
		// After 145 frames the scene is still 5; the next scene is only in place 10 frames later.
		Game.Run("click nextLevelButton", "frames 145");
		Assert.Equal(5, Application.loadedLevel);
		Game.Run("frames 10");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void LevelGoalsGiveMedalsKeepTheBestScoresAndShowTheNextTargets()
	{
		Game.Start(5);
		// Cleared before the first run so that the first medals and bests come only from this run.
		ProgressAndPrefs.clearAllSavedGoals();
		Game.Run("frames 80");
		for (int i = 0; i < 10; i++) Game.Find<LevelGoals>("LevelGoalsObj").incWhiteShot();
		Game.Find<GooStorage>("Gun").white = 20;
		Game.Run("touch Player endDoor");
		// Medal order is shots, white carried, red carried, seconds: here 4, 2, 0, 4.
		Assert.Equal(new[] { 4, 2, 0, 4 }, ProgressAndPrefs.getAllLevelMedals(5));
		Assert.Equal(10, ProgressAndPrefs.getBestShots(5));
		Assert.Equal(20, ProgressAndPrefs.getBestCarried(5));
		Assert.Equal(1.58f, ProgressAndPrefs.getBestTime(5), 2);
		Assert.Equal(1, Game.Find<LevelGoals>("LevelGoalsObj").getSavedSecondsScore());
		// Retry restarts the level, and the goal texts then show the next targets together with
		// the best so far in brackets.
		Game.Run("frames 80", "click retry", "frames 2");
		Assert.Equal("Carry 40 white bricks to the goal. (10)", Game.Find<Text>("carriedGoalsText").text);
		Assert.Equal("Shoot less than 10 bricks. (0)", Game.Find<Text>("shotsGoalsText").text);
		Game.Run("frames 300");
		// A worse run, slower and with 60 more shots, must leave the stored medals and bests as
		// they were.
		for (int i = 0; i < 60; i++) Game.Find<LevelGoals>("LevelGoalsObj").incRedShot();
		Game.Run("touch Player endDoor");
		Assert.Equal(new[] { 4, 2, 0, 4 }, ProgressAndPrefs.getAllLevelMedals(5));
		Assert.Equal(10, ProgressAndPrefs.getBestShots(5));
		Assert.Equal(1.58f, ProgressAndPrefs.getBestTime(5), 2);
	}

	[Fact]
	public void ThePadMovesThroughThePauseDeathAndLevelEndButtons()
	{
		Play();
		Press("Pause");
		Assert.Equal("quit", Pad("Vertical", -1));
		Assert.Equal("resume", Pad("Vertical", 1));
		// Holding the axis for five frames, not just two, is expected to leave the selection on
		// checkpoint.
		Game.Run("axis Vertical 1", "frames 5", "axis Vertical 0", "frames 1");
		Assert.Equal("checkpoint", Selected);
		Press("Pause");
		Game.Run("touch Player endDoor", "frames 75");
		Assert.Equal("nextLevelButton", Pad("Vertical", 1));
		Assert.Equal("retry", Pad("Horizontal", 1));
		Play();
		// Killing the player directly opens the death panel without waiting for heat.
		Health.dead();
		Game.Run("frames 1");
		Assert.Equal("deadExit", Pad("Vertical", 1));
		Assert.Equal("respawn", Pad("Vertical", 1));
	}

	[Fact]
	public void LoadingWaitsForTheFadeOutAndThenTheLoadingTime()
	{
		Play();
		// Fade still reads 0 after 50 frames and 1 after 71; the scene then changes between 219
		// and 222 frames after the call.
		Game.Find<loadScript>("loadingScreen").load(6, 1, true);
		Game.Run("frames 50");
		Assert.Equal(0f, Fade);
		Game.Run("frames 21");
		Assert.Equal(1f, Fade);
		Game.Run("frames 148");
		Assert.Equal(5, Application.loadedLevel);
		Game.Run("frames 3");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void CameraFollowsThePlayerAndLocksOnDeathAndTheHudShowsAmmoAndHeat()
	{
		Play();
		Transform camera = GameObject.Find("Camera").transform;
		Game.Run("axis Horizontal 1", "frames 60", "axis Horizontal 0", "frames 30");
		Assert.Equal(Player.position.x, camera.position.x, 2);
		// GUI.labels collects the HUD's labels, and it is cleared so that Last() returns a label
		// drawn after the shot.
		GUI.labels.Clear();
		Game.Run("hold ControllerRB", "frames 1", "release ControllerRB", "frames 1");
		// One shot leaves 9 in the ammo label.
		Assert.Equal("9", GUI.labels.Last());
		// With red goo set to 3, the next shot takes it from 3 to 2, so the label follows the red
		// count.
		Game.Find<GooStorage>("Gun").red = 3;
		Game.Run("frames 10", "hold ControllerRB", "frames 1", "release ControllerRB", "frames 1");
		Assert.Equal("2", GUI.labels.Last());
		Health.increaseHeat(50);
		Game.Run("frames 1");
		// The vignette colour is a private field and is read by reflection; its alpha is heat /
		// 100 × 0.8, so 50 heat would give 0.4.
		Color vignette = (Color)typeof(uiHandler).GetField("vignetteColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Find<uiHandler>("HUD"));
		Assert.Equal(Health.curHeat / 100 * 0.8f, vignette.a, 3);
		Health.dead();
		Game.Run("frames 1");
		Vector3 at = camera.position;
		// After death the camera is locked, so moving the player 5 units must leave it where it
		// was.
		Player.position += new Vector3(5, 0, 0);
		Game.Run("frames 10");
		Assert.Equal(at, camera.position);
	}
}
