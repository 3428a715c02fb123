/*
 * Tests scene 2's menus: pad and click navigation, panel switching, hot core mode, level select
 * with medals and locks, options, erasing, the ProgressAndPrefs save helpers, the pad helper
 * controllerMenuScript and the IMGUI StartMenu. Most tests write PlayerPrefs right after
 * Game.Start, before running any frames, so the menu reads those values as it sets itself up. UI
 * is found by object name, and Push and MenuSelect give single, well-spaced inputs so that each
 * call counts as one press. The last tests build their objects by hand with Scenes.Make and
 * Scenes.Add rather than using the scene's own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static GameObject Selected { get { return EventSystem.current.currentSelectedGameObject; } }
	static string Text(string name) { return Game.Find<Text>(name).text; }
	static Transform Child(string parent, string child) { return GameObject.Find(parent).transform.Find(child); }
	static string ChildText(string parent, string child) { return ((Text)Child(parent, child).GetComponent(typeof(Text))).text; }
	static string Sprite(string name) { return Game.Find<Image>(name).sprite.name; }
	static string Background() { return Game.Find<Renderer>("bg").material.mainTexture.name; }
	static bool Interactable(string name) { return Game.Find<Button>(name).interactable; }
	/// <summary>
	/// One frame of input followed by 12 centred frames, so that consecutive calls are read as
	/// separate pushes.
	/// </summary>
	static void Push(string axis, int value) { Game.Run("axis " + axis + " " + value, "frames 1", "axis " + axis + " 0", "frames 12"); }
	static void MenuSelect(int frames) { Game.Run("hold MenuSelect", "frames 1", "release MenuSelect", "frames " + frames); }
	/// <summary>
	/// Writes a level's possible-medal count and its shot and seconds medals under keys of the form
	/// "&lt;level&gt;-Name".
	/// </summary>
	static void Medals(int level, int possible, int shots, int seconds)
	{
		PlayerPrefs.SetInt(level + "-PossibleMedals", possible);
		PlayerPrefs.SetInt(level + "-TotalShotMedal", shots);
		PlayerPrefs.SetInt(level + "-SecondsMedal", seconds);
	}

	[Fact]
	public void StartMenuFollowsThePadSwitchesPanelsAndContinues()
	{
		Game.Start(2);
		// The saved level is set so that continue must load scene 7.
		PlayerPrefs.SetInt("CurrentLevel", 7);
		Game.Run("frames 60");
		Assert.Equal("newGame", Selected.name);
		Push("Vertical", 1);
		Assert.Equal("continue", Selected.name);
		Push("Vertical", -1);
		Push("Vertical", -1);
		Assert.Equal("quit", Selected.name);
		Animator camera = Game.Find<Animator>("Camera");
		Game.Run("click levelSelect");
		Assert.True(camera.GetCurrentAnimatorStateInfo(0).IsName("mainToLevelSelect"));
		// The panel being left is removed as soon as the camera transition starts.
		Assert.Null(GameObject.Find("MainMenuHolder"));
		Game.Run("frames 60", "click levelSelectBack", "frames 60");
		Assert.True(camera.GetCurrentAnimatorStateInfo(0).IsName("levelSelectToMain"));
		Assert.Null(GameObject.Find("LevelSelectHolder"));
		Game.Run("click options", "frames 1");
		Assert.True(camera.GetCurrentAnimatorStateInfo(0).IsName("mainToOptions"));
		// Options opens with musicVolumeUp selected, and going back selects newGame again.
		Assert.Equal("musicVolumeUp", Selected.name);
		Game.Run("click optionsBack", "frames 60");
		Assert.True(camera.GetCurrentAnimatorStateInfo(0).IsName("optionsToMain"));
		Assert.Equal("newGame", Selected.name);
		Game.Run("click continue", "frames 250");
		Assert.Equal(7, Application.loadedLevel);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void NewGameStartsLevel3OrHotCore28OnceLevel25HasMedals()
	{
		Game.Start(2);
		Game.Run("frames 60", "click newGame", "frames 250");
		Assert.Equal(3, Application.loadedLevel);

		Game.Start(2);
		// A saved level of 26 with medals on level 25 turns on hot core: new sprites and
		// background, level select opening on page 4 at level 28, and new game loading 28.
		PlayerPrefs.SetInt("CurrentLevel", 26);
		PlayerPrefs.SetInt("25-PossibleMedals", 3);
		Game.Run("frames 60");
		Assert.Equal("hotCore0", Sprite("newGame"));
		Assert.Equal("background1", Background());
		Image newGame = Game.Find<Image>("newGame");
		Game.Run("click levelSelect", "frames 60");
		Assert.NotNull(GameObject.Find("levelSelectPage4"));
		Assert.Equal(28, ((levelSelectButtonScript)Selected.GetComponent(typeof(levelSelectButtonScript))).levelIndex);
		// Original mode switches back to page 0 with the normal sprites, and hotcoreOn switches to
		// hot core again.
		Game.Run("click originalMode", "frames 1");
		Assert.Equal("1-1", Selected.name);
		Assert.NotNull(GameObject.Find("levelSelectPage0"));
		Assert.Equal("normal1", Sprite("Canvas"));
		Assert.Equal("normal0", newGame.sprite.name);
		Assert.Equal("background0", Background());
		Game.Run("click hotcoreOn", "frames 1");
		Assert.NotNull(GameObject.Find("levelSelectPage4"));
		Assert.Equal("hotCore1", Sprite("Canvas"));
		Assert.Equal("hotCore0", newGame.sprite.name);
		Game.Run("click levelSelectBack", "frames 60", "click newGame", "frames 250");
		Assert.Equal(28, Application.loadedLevel);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ANewSaveStartsWithNoBestsContinuesAtLevel3AndSavesItsBests()
	{
		Game.Start(2);
		Game.Run("frames 60", "click levelSelect", "frames 60");
		// A fresh save has no bests, so the time and shot star texts show "-".
		Assert.Equal(new[] { "-", "-" }, new[] { "timeStars", "shotStars" }.Select(s => ChildText(s, "starText0")));
		// Continue with no saved level loads scene 3, and finishing that level saves its best
		// shots and seconds.
		Game.Run("click levelSelectBack", "frames 60", "click continue", "frames 330");
		Assert.Equal(3, Application.loadedLevel);
		LevelGoals goals = Game.Find<LevelGoals>("LevelGoalsObj");
		goals.incWhiteShot();
		goals.incWhiteShot();
		Game.Run("touch Player endDoor");
		Assert.Equal(2, ProgressAndPrefs.getBestShots(3));
		Assert.Equal(goals.getSeconds(), PlayerPrefs.GetFloat("3-Seconds"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LevelSelectTurnsPagesShowsMedalsLocksAndStartsALevel()
	{
		Game.Start(2);
		PlayerPrefs.SetInt("CurrentLevel", 6);
		// Level 4 is the level behind button 1-1: 3 possible medals, shot medal 2 and seconds
		// medal 4.
		Medals(4, 3, 2, 4);
		PlayerPrefs.SetFloat("4-Seconds", 12.345f);
		PlayerPrefs.SetInt("4-TotalShot", 7);
		PlayerPrefs.SetInt("4-WhiteCarried", 3);
		Medals(5, 2, 0, 0);
		Game.Run("frames 60", "click levelSelect", "frames 60");
		Assert.Equal("1-1", Selected.name);
		Assert.Equal("Reception Area", Text("levelTitle"));
		Assert.Equal("thumbnail4", Sprite("levelThumbnail"));
		Assert.StartsWith("Some walls can be melted", Text("levelBlurb"));
		// The saved 12.345 seconds is shown as "12.34".
		Assert.Equal(new[] { "12.34", "7", "3" }, new[] { "timeStars", "shotStars", "carryStars" }.Select(s => ChildText(s, "starText0")));
		// A shot medal of 2 lights the first two shot stars (star1) and leaves the other two dark
		// (star0).
		Assert.Equal(new[] { "star1", "star1", "star0", "star0" }, Enumerable.Range(0, 4).Select(i => ((Image)Child("shotStars", "star" + i).GetComponent(typeof(Image))).sprite.name));
		Assert.Equal(new[] { "1-1", "6", "12" }, new[] { "levelName", "earnedStars", "possibleStars" }.Select(c => ChildText("1-1", c)));
		Assert.Equal("?", ChildText("1-3", "possibleStars"));
		// With the saved level at 6, the buttons up to 1-3 are open and 1-4 is locked.
		Assert.True(Interactable("1-2") && Interactable("1-3"));
		Assert.False(Interactable("1-4"));

		// Going back from the first page keeps 1-1 selected; the next page starts at 2-1.
		Game.Run("click prevPage", "frames 1");
		Assert.Equal("1-1", Selected.name);
		Game.Run("click nextPage", "frames 1");
		Assert.Equal("2-1", Selected.name);
		Assert.Equal("Catwalks", Text("levelTitle"));
		// Clicking the locked 1-4 leaves the menu in scene 2, while 1-2 loads scene 5.
		Game.Run("click prevPage", "click 1-4", "frames 250");
		Assert.Equal(2, Application.loadedLevel);
		Game.Run("click 1-2", "frames 250");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LevelButtonStarsOverrideAndHotCoreNumbers()
	{
		Game.Start(2);
		PlayerPrefs.SetInt("CurrentLevel", 26);
		PlayerPrefs.SetInt("25-PossibleMedals", 1);
		startMenuHandler handler = Game.Find<startMenuHandler>("Canvas");
		// Override is set on page 4's 1-3 button before the menu starts, so it is open even though
		// 1-2 next to it is locked.
		levelSelectButtonScript third = (levelSelectButtonScript)handler.levelSelectPages[4].transform.Find("1-3").GetComponent(typeof(levelSelectButtonScript));
		third.overrideLogic = true;
		Game.Run("frames 60", "click levelSelect", "frames 60");
		Assert.Equal("1-1", ChildText("1-1", "levelName"));
		Assert.True(Interactable("1-1") && Interactable("1-3"));
		Assert.False(Interactable("1-2"));
		Assert.False(third.transform.Find("slash").gameObject.activeSelf);
		// The star array lights one entry per medal and caps at four: 0 gives none, 3 gives three
		// and 9 gives all four.
		Assert.Equal(new[] { 0, 0, 0, 0 }, third.createStarArray(0));
		Assert.Equal(new[] { 1, 1, 1, 0 }, third.createStarArray(3));
		Assert.Equal(new[] { 1, 1, 1, 1 }, third.createStarArray(9));
	}

	[Fact]
	public void OptionsStepVolumesAndSaveTheSchemeShown()
	{
		Game.Start(2);
		// A saved sfx volume of 0.5 is shown as "50".
		PlayerPrefs.SetFloat("sfxVolume", 0.5f);
		Game.Run("frames 60", "click options", "frames 1");
		Assert.Equal(new[] { "100", "50", "Keyboard" }, new[] { "musicVolumeTextbox", "sfxVolumeTextbox", "currentControlSchemeText" }.Select(Text));
		Push("Vertical", 1);
		Assert.Equal("musicVolumeDown", Selected.name);
		// Steps are 0.05 shown as whole numbers: two steps down take music from 100 to 90, one
		// step up takes sfx from 50 to 55.
		Game.Run("click musicVolumeDown", "click musicVolumeDown", "click sfxVolumeUp", "frames 1");
		Assert.Equal("90", Text("musicVolumeTextbox"));
		Assert.Equal("55", Text("sfxVolumeTextbox"));
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("musicVolume"), 4);
		// Three steps up from 90 stop at 100 instead of going to 105.
		Game.Run("click musicVolumeUp", "click musicVolumeUp", "click musicVolumeUp", "frames 1");
		Assert.Equal("100", Text("musicVolumeTextbox"));
		Game.Run("click controller", "frames 1");
		Assert.Equal("Controller", Text("currentControlSchemeText"));
		Assert.True(ProgressAndPrefs.IsUsingRightStick());
		Game.Run("click keyboard", "frames 1");
		Assert.Equal("Keyboard", Text("currentControlSchemeText"));
		Push("Vertical", 1);
		Assert.Equal("musicVolumeDown", Selected.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void VolumesStayBetweenNothingAndFull()
	{
		Game.Start(2);
		Game.Run("frames 1");
		SoundController sound = Game.Find<SoundController>("SoundControllerObj");
		// 25 steps of 0.05 add up to 1.25, more than the whole range, so both ends of the clamp
		// are reached.
		for (int i = 0; i < 25; i++) { sound.musicVolumeDown(); sound.sfxVolumeDown(); }
		Assert.Equal(0f, sound.getMusicVolume(), 4);
		Assert.Equal(0f, PlayerPrefs.GetFloat("sfxVolume"), 4);
		for (int i = 0; i < 25; i++) { sound.musicVolumeUp(); sound.sfxVolumeUp(); }
		Assert.Equal(1f, sound.getMusicVolume(), 4);
		Assert.Equal(1f, sound.getSFXVolume(), 4);
	}

	[Fact]
	public void EraseAsksThenResetsGoalsAndLocksHotCoreAgain()
	{
		Game.Start(2);
		PlayerPrefs.SetInt("25-PossibleMedals", 3);
		PlayerPrefs.SetInt("7-SecondsMedal", 2);
		Game.Run("frames 60", "click options", "frames 1", "click erase", "frames 1");
		// The confirm panel opens on eraseNo; one push moves to eraseYes, and No closes the panel
		// and gives focus back to the options.
		Assert.Equal("eraseNo", Selected.name);
		Push("Vertical", 1);
		Assert.Equal("eraseYes", Selected.name);
		Game.Run("click eraseNo", "frames 1");
		Assert.Null(GameObject.Find("erasePanel"));
		Assert.Equal("musicVolumeUp", Selected.name);
		// Yes clears the medals, drops hot core back to the normal look and reloads the menu after
		// 250 frames, with hotcoreOn locked again.
		Game.Run("click erase", "click eraseYes");
		Assert.NotNull(GameObject.Find("dataErasedText"));
		Assert.Equal(0, ProgressAndPrefs.getAllPossibleLevelMedals(25));
		Assert.Equal(0, ProgressAndPrefs.getAllLevelMedals(7)[3]);
		Assert.Equal("normal1", Sprite("Canvas"));
		Assert.Equal("background0", Background());
		Game.Run("frames 250");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Null(GameObject.Find("dataErasedText"));
		Assert.False(Interactable("hotcoreOn"));
		Assert.Equal("Beat the game to unlock HotCore Mode!", ChildText("hotcoreOn", "Text"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ProgressAndPrefsSchemeSavedLevelMedalsAndClearing()
	{
		Game.Start(2);
		Assert.False(ProgressAndPrefs.HasControlScheme());
		// A "Button Graphics" parent with one buttonChooser child is registered in
		// ObjectManager.go_buttonGraphic so that saving a scheme can swap that child's sprite.
		GameObject graphics = Scenes.Make("Button Graphics");
		buttonChooser chooser = Scenes.Add<buttonChooser>(Scenes.Make("jump", graphics.transform));
		SpriteRenderer image = Scenes.Add<SpriteRenderer>(chooser.gameObject);
		ObjectManager.go_buttonGraphic = graphics;
		ProgressAndPrefs.SaveControlScheme(ProgressAndPrefs.MOUSEANDKEYBOARD_KEY);
		Assert.Equal("MouseAndKeyboard", PlayerPrefs.GetString("ControlScheme"));
		Assert.True(ProgressAndPrefs.IsUsingMouseAndKeyboard());
		Assert.Same(chooser.keyboardSprite, image.sprite);
		ProgressAndPrefs.SaveControlScheme(ProgressAndPrefs.LEFTSTICK_KEY);
		Assert.Same(chooser.controllerSprite, image.sprite);
		// Reloading the prefs shows the saved scheme was written, not only held in memory.
		PlayerPrefs.Reload();
		Assert.True(ProgressAndPrefs.IsUsingLeftStick());
		Assert.False(ProgressAndPrefs.IsUsingRightStick() || ProgressAndPrefs.IsUsingMouseAndKeyboard());

		// The match check gives 0 before getSavedLevel is called and 1 after it.
		Assert.Equal(0, ProgressAndPrefs.checkLevelMatch());
		Assert.Equal(2, ProgressAndPrefs.getSavedLevel());
		Assert.Equal(1, ProgressAndPrefs.checkLevelMatch());

		Medals(9, 3, 1, 4);
		PlayerPrefs.SetInt("9-WhiteCarriedMedal", 2);
		PlayerPrefs.SetInt("9-RedCarriedMedal", 3);
		PlayerPrefs.SetFloat("9-Seconds", 3.14159f);
		// getAllLevelMedals returns shots, white carried, red carried and seconds, in that order.
		Assert.Equal(new[] { 1, 2, 3, 4 }, ProgressAndPrefs.getAllLevelMedals(9));
		// The saved 3.14159 seconds comes back as 3.14.
		Assert.Equal(3.14f, ProgressAndPrefs.getBestTime(9));
		ProgressAndPrefs.clearAllSavedGoals();
		Assert.Equal(new int[4], ProgressAndPrefs.getAllLevelMedals(9));
		Assert.Equal(0, ProgressAndPrefs.getAllPossibleLevelMedals(9));
		// Levels with nothing saved report 9999 as their best time and best shots.
		Assert.Equal(9999f, ProgressAndPrefs.getBestTime(50));
		Assert.Equal(9999, ProgressAndPrefs.getBestShots(0));
		Assert.Equal(3, ProgressAndPrefs.getSavedLevel());
	}

	[Fact]
	public void PadStepsOncePerPushAndWraps()
	{
		Game.Start(2);
		controllerMenuScript pad = Scenes.Add<controllerMenuScript>(Scenes.Make("pad"));
		// The axis is already held when the menu is switched on, and that held input must not
		// cause a step.
		Game.Run("axis Vertical 1");
		pad.SetMenuActive(3, 1, 0);
		Game.Run("frames 3");
		Assert.Equal(0, pad.GetCurrentIndex());
		// 0.4 is not enough to step; the push to 1 steps once, however many frames it is held.
		Game.Run("axis Vertical 0.4", "frames 1", "axis Vertical 1", "frames 3", "axis Vertical 0", "frames 1");
		Assert.Equal(1, pad.GetCurrentIndex());
		// Two steps from index 1 wrap past the end of three entries back to 0; one step back from
		// 0 wraps to 2.
		Push("Vertical", 1);
		Push("Vertical", 1);
		Assert.Equal(0, pad.GetCurrentIndex());
		Push("Vertical", -1);
		// With these settings a horizontal push leaves the index where it was.
		Push("Horizontal", 1);
		Assert.Equal(2, pad.GetCurrentIndex());
		pad.SetMenuActive(2, 0, 1);
		Push("Horizontal", -1);
		Push("Vertical", 1);
		Assert.Equal(1, pad.GetCurrentIndex());
		// Once the menu is inactive, pushes no longer change the index.
		pad.SetMenuInactive();
		Push("Horizontal", 1);
		Assert.Equal(1, pad.GetCurrentIndex());
	}

	// The old IMGUI menu in scene 2's place, beside the loading screen, camera and sound of the scene.
	static void OldMenu(string scheme)
	{
		// Replaces the scene's canvas and background with the IMGUI StartMenu. The menu gets the
		// first five scene names and two blank item textures, and a frame is run so the menu draws
		// once.
		Game.Start(2);
		if (scheme != null) PlayerPrefs.SetString("ControlScheme", scheme);
		Object.DestroyImmediate(GameObject.Find("Canvas"));
		Object.DestroyImmediate(GameObject.Find("bg"));
		StartMenu menu = Scenes.Add<StartMenu>(Scenes.Make("StartMenu"));
		menu.levels = Application.sceneNames.Take(5).ToArray();
		menu.menuItems = Scenes.Blanks<Texture>("menuItem", 2);
		Game.Run("frames 1");
	}

	[Fact]
	public void OldMenuPadCyclesSchemeAndStartsContinuesSelectsOrQuits()
	{
		OldMenu(null);
		// With no scheme saved, the menu saves LeftStick and focuses Start.
		Assert.Equal("LeftStick", PlayerPrefs.GetString("ControlScheme"));
		Assert.Equal("Start", GUI.GetNameOfFocusedControl());
		for (int i = 0; i < 3; i++) Push("Vertical", 1);
		Assert.Equal("Options", GUI.GetNameOfFocusedControl());
		// Selecting Options lets horizontal pushes step through the schemes: left gives
		// MouseAndKeyboard and right gives LeftStick again.
		MenuSelect(15);
		Push("Horizontal", -1);
		Assert.Equal("MouseAndKeyboard", PlayerPrefs.GetString("ControlScheme"));
		Push("Horizontal", 1);
		Assert.Equal("LeftStick", PlayerPrefs.GetString("ControlScheme"));
		Push("Vertical", -1);
		MenuSelect(15);
		Push("Vertical", -1);
		Assert.Equal("LevelSelect", GUI.GetNameOfFocusedControl());
		// Holding MenuSelect for 20 frames loads nothing, so the scene stays 2.
		Game.Run("hold MenuSelect", "frames 20", "release MenuSelect", "frames 250");
		Assert.Equal(2, Application.loadedLevel);
		Push("Vertical", -1);
		Push("Vertical", -1);
		Assert.Equal("1-1", GUI.GetNameOfFocusedControl());
		MenuSelect(250);
		Assert.Equal(4, Application.loadedLevel);

		OldMenu("RightStick");
		PlayerPrefs.SetInt("CurrentLevel", 8);
		for (int i = 0; i < 3; i++) Push("Vertical", 1);
		MenuSelect(15);
		Push("Horizontal", 1);
		Assert.Equal("MouseAndKeyboard", PlayerPrefs.GetString("ControlScheme"));
		Push("Vertical", 1);
		MenuSelect(15);
		Push("Vertical", -1);
		Push("Vertical", -1);
		// The saved level of 8 is the one continue loads.
		MenuSelect(250);
		Assert.Equal(8, Application.loadedLevel);

		OldMenu(null);
		// Selecting straight away, on Start, loads scene 1.
		MenuSelect(250);
		Assert.Equal(1, Application.loadedLevel);
		OldMenu(null);
		PlayerPrefs.SetInt("4-SecondsMedal", 3);
		Push("Vertical", -1);
		// Quit sets the engine's quit flag, and the medal written just before it survives a reload
		// of the prefs.
		MenuSelect(15);
		Assert.True(Engine.quit);
		PlayerPrefs.Reload();
		Assert.Equal(3, PlayerPrefs.GetInt("4-SecondsMedal")); // quitting writes the prefs
		Assert.Empty(Engine.errors);
	}
}
