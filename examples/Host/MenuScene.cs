/*
 * Builds the start menu scene in code, starting with Common, because the sound controller it looks
 * up comes from there. One canvas carries the three menu scripts; the main menu, the level select
 * pages, the info panel, the options and the erase panel are all children of it. Each button is
 * wired to a method on startMenuHandler or SoundController and stored in the arrays those scripts
 * read. Every "HotCore Mode" button is collected along the way and handed to the handler at the
 * end.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	// Scene 2: the start menu. Its scripts sit on the canvas; under it the main menu, the level select pages
	// (worlds 1 to 4, then their HotCore copies), the level info panel, the options, the erase panel and the data-erased text.
	static void StartMenu()
	{
		Common();
		// This depends on Common having already created SoundControllerObj, whose volume methods
		// the options buttons use.
		SoundController sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
		GameObject canvas = Make("Canvas");
		Add<Canvas>(canvas);
		Image frame = Add<Image>(canvas);
		startMenuHandler handler = Add<startMenuHandler>(canvas);
		startMenuScript menu = Add<startMenuScript>(canvas);
		Add<controllerMenuScript>(canvas);
		handler.normalAssets = Blanks<Sprite>("normal", 2);
		handler.hotCoreAssets = Blanks<Sprite>("hotCore", 2);
		handler.backgroundMaterials = Blanks<Texture>("background", 2);
		// Each asset array holds two blanks named after its prefix plus 0 and 1. The canvas frame
		// uses the second normal sprite, and every main button uses the first.
		frame.sprite = handler.normalAssets[1];
		Add<MeshRenderer>(Make("bg")).material.mainTexture = handler.backgroundMaterials[0];
		List<Button> hotcore = new List<Button>();

		Transform main = Make("MainMenuHolder", canvas.transform).transform;
		menu.mainButtons = new[] {
			MakeButton("newGame", main, handler.StartGame, "New Game"),
			MakeButton("continue", main, handler.ContinueGame, "Continue"),
			MakeButton("levelSelect", main, handler.switchToLevelSelect, "Level Select"),
			MakeButton("options", main, handler.switchToOptions, "Options"),
			MakeButton("hotcoreOn", main, handler.setHotcoreMode, "HotCore Mode"),
			MakeButton("quit", main, handler.QuitGame, "Quit") };
		foreach (Button b in menu.mainButtons) ((Image)b.GetComponent(typeof(Image))).sprite = handler.normalAssets[0];
		// Index 4 is the main menu's HotCore button. With the one on each of pages 0 to 3,
		// hotcoreOnButtons ends up holding five buttons.
		hotcore.Add(menu.mainButtons[4]);

		Transform holder = Make("LevelSelectHolder", canvas.transform).transform;
		MakeButton("levelSelectBack", holder, handler.switchToMainMenu, "Back");
		// Consecutive entries bound a page's levels, upper end excluded. Pages 0 to 3 cover levels
		// 4–10, 11–16, 17–21 and 22–25. Pages 4 to 7 add 24 to both bounds, giving 28–34, 35–40,
		// 41–45 and 46–49.
		int[] worlds = { 4, 11, 17, 22, 26 };
		handler.numberOfPages = 8;
		handler.levelSelectPages = new GameObject[8];
		handler.levelSelectPageDefaults = new GameObject[8];
		for (int p = 0; p < 8; p++)
		{
			Transform page = Make("levelSelectPage" + p, holder).transform;
			handler.levelSelectPages[p] = page.gameObject;
			// Page 4 has no back button, and pages 3 and 7 have no forward button. Each switch
			// moves one page.
			if (p != 4) MakeButton("prevPage", page, () => handler.switchLevelSelectPage(-1), "<");
			if (p != 3 && p != 7) MakeButton("nextPage", page, () => handler.switchLevelSelectPage(1), ">");
			// Pages 0 to 3 offer HotCore mode and feed the list. Pages 4 to 7 offer the original
			// mode instead.
			if (p < 4) hotcore.Add(MakeButton("hotcoreOn", page, handler.setHotcoreMode, "HotCore Mode"));
			else MakeButton("originalMode", page, handler.setOriginalMode, "Original Mode");
			int shift = p < 4 ? 0 : 24;
			for (int level = worlds[p % 4] + shift; level < worlds[p % 4 + 1] + shift; level++)
			{
				// A for-loop variable is shared by all iterations, so without this copy every
				// lambda would see the loop's final value, for example 11 on page 0. With the
				// copy, each button starts its own level.
				int index = level;
				// The label subtracts the shift, so the button for level 28 carries the same label
				// as level 4's button.
				Button button = MakeButton(LevelStrings.GetLevelNumber(index - shift), page, () => handler.StartLevel(index));
				levelSelectButtonScript script = Add<levelSelectButtonScript>(button.gameObject);
				script.levelIndex = index;
				script.starSprites = Blanks<Sprite>("star", 2);
				script.thumbnail.name = "thumbnail" + index;
				foreach (string text in new[] { "levelName", "earnedStars", "possibleStars", "slash" }) MakeText(text, button.transform);
				Add<Image>(Make("Image", button.transform));
				// Selecting the button, not only clicking it, runs the script's updateInfoPanel.
				EventTrigger.Entry select = new EventTrigger.Entry { eventID = EventTriggerType.Select };
				select.callback.AddListener(script.updateInfoPanel);
				Add<EventTrigger>(button.gameObject).triggers.Add(select);
				// The first level button made on each page becomes that page's default.
				if (handler.levelSelectPageDefaults[p] == null) handler.levelSelectPageDefaults[p] = button.gameObject;
			}
		}
		handler.hotcoreOnButtons = hotcore.ToArray();

		Transform info = Make("levelInfoPanel", canvas.transform).transform;
		MakeText("levelTitle", info);
		Add<Image>(Make("levelThumbnail", info));
		MakeText("levelBlurb", info);
		foreach (string name in new[] { "timeStars", "shotStars", "carryStars" })
		{
			Transform stars = Make(name, info).transform;
			MakeText("starText0", stars);
			// Each of the three star rows gets one starText0 label and four star images, star0 to
			// star3.
			for (int i = 0; i < 4; i++) Add<Image>(Make("star" + i, stars));
		}

		GameObject options = Make("OptionsHolder", canvas.transform);
		Add<Animator>(options);
		Transform o = options.transform;
		// The order here is the order of menu.optionButtons. The four volume buttons call the
		// SoundController directly.
		menu.optionButtons = new[] {
			MakeButton("musicVolumeUp", o, sound.musicVolumeUp, "+").gameObject,
			MakeButton("musicVolumeDown", o, sound.musicVolumeDown, "-").gameObject,
			MakeButton("sfxVolumeUp", o, sound.sfxVolumeUp, "+").gameObject,
			MakeButton("sfxVolumeDown", o, sound.sfxVolumeDown, "-").gameObject,
			MakeButton("keyboard", o, handler.switchToKeyboard, "Keyboard").gameObject,
			MakeButton("controller", o, handler.switchToRightstick, "Controller").gameObject,
			MakeButton("erase", o, handler.switchToErase, "Erase Data").gameObject,
			MakeButton("optionsBack", o, handler.switchToMainMenu, "Back").gameObject };
		foreach (string name in new[] { "musicVolumeTextbox", "sfxVolumeTextbox", "currentControlSchemeText" }) MakeText(name, o);

		Transform erase = Make("erasePanel", canvas.transform).transform;
		menu.eraseButtons = new[] {
			MakeButton("eraseNo", erase, handler.eraseNo, "No").gameObject,
			MakeButton("eraseYes", erase, handler.eraseYes, "Yes").gameObject };
		// This text sits directly on the canvas, outside every panel.
		MakeText("dataErasedText", canvas.transform, "Data erased");
	}
}
