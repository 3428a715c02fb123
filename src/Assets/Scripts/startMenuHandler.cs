/*
 * Drives the start menu: button handlers start camera animations and switch panels, and a
 * fixed-step timer in FixedUpdate notices when each camera move has run its period and reveals the
 * destination. The camera state goes from a moving value to the matching at value (set by the at
 * handler) and then to stationary on the next step. Level select shows one page from
 * levelSelectPages at a time, and levelSelectPageDefaults gives the matching button to focus and
 * to describe in the info panel. Hotcore mode swaps menu sprites and the background texture and
 * moves level select to page 4, while saves and control scheme go through ProgressAndPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Serializable]
public partial class startMenuHandler : MonoBehaviour
{
	/// <summary>
	/// Starting in movingToMainMenu means the first countdown after Start ends by calling
	/// atMainMenu.
	/// </summary>
	public startMenuHandler() {
		cameraState = cameraTransitionStates.movingToMainMenu;
		cameraReset = 1f;
		growSpeed = 0.075f;
	}
	
	public virtual void Start() {
		Time.timeScale = 1;
		// A missing CurrentLevel key is treated as no save, so all saved goals are cleared.
		if (!PlayerPrefs.HasKey("CurrentLevel")) ProgressAndPrefs.clearAllSavedGoals();
		startScript = (startMenuScript)GetComponent(typeof(startMenuScript));
		eventSystem = GameObject.Find("EventSystem");
		mainPanel = GameObject.Find("MainMenuHolder");
		levelSelectPageIndex = 0;
		// levelPanel must point at a page before any page switch, because every switch first hides
		// the current levelPanel.
		levelPanel = levelSelectPages[levelSelectPageIndex];
		levelHolder = GameObject.Find("LevelSelectHolder");
		levelInfoPanel = GameObject.Find("levelInfoPanel");
		optionsPanel = GameObject.Find("OptionsHolder");
		erasePanel = GameObject.Find("erasePanel");
		dataText = GameObject.Find("dataErasedText");
		loadingScreenScript = (loadScript)GameObject.Find("loadingScreen").GetComponent(typeof(loadScript));
		cameraTimer = cameraReset;
		levelSelectMenuActive = false;
		newGameButton = GameObject.Find("newGame");
		// A result of 0 locks and relabels every hotcore button; any other result turns hotcore
		// mode on at once, which also sets the page index to 4.
		if (ProgressAndPrefs.getAllPossibleLevelMedals(25) == 0) {
			Button hotcoreButton;
			for (int a = 0,b = hotcoreOnButtons.Length; a < b; a++) {
				hotcoreButton = hotcoreOnButtons[a];
				hotcoreButton.interactable = false;
				((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).text = "Beat the game to unlock HotCore Mode!";
				((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).color = Color.white;
				((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).fontSize = 45;
			}
		}
		else {
			setHotcoreMode();
		}
		int index;
		// Level pages and sub-panels start hidden and appear only when a camera move ends or a
		// menu button is pressed.
		for (index = 0; index < levelSelectPages.Length; index++) {
			if (levelSelectPages[index].gameObject.activeInHierarchy) {
				levelSelectPages[index].gameObject.SetActive(false);
			}
		}
		if (levelInfoPanel.gameObject.activeInHierarchy) {
			levelInfoPanel.gameObject.SetActive(false);
		}
		if (levelHolder.gameObject.activeInHierarchy) {
			levelHolder.gameObject.SetActive(false);
		}
		if (optionsPanel.gameObject.activeInHierarchy) {
			optionsPanel.gameObject.SetActive(false);
		}
		if (erasePanel.gameObject.activeInHierarchy) {
			erasePanel.gameObject.SetActive(false);
		}
		dataText.gameObject.SetActive(false);
		cameraTimer = cameraReset;
	}

	/// <summary>
	/// The timer runs only in a moving state. Example: with cameraReset 1 and a 0.02 s fixed step,
	/// the at handler fires on the first step where the timer drops below zero, a little over one
	/// second in, and the next step turns the at state into stationary.
	/// </summary>
	public virtual void FixedUpdate() {
		if ((cameraState == cameraTransitionStates.movingToMainMenu || cameraState == cameraTransitionStates.movingToLevelSelect) || cameraState == cameraTransitionStates.movingToOptions) {
			cameraTimer -= Time.fixedDeltaTime;
			if (cameraTimer < 0) {
				if (cameraState == cameraTransitionStates.movingToMainMenu) {
					atMainMenu();
				}
				else {
					if (cameraState == cameraTransitionStates.movingToLevelSelect) {
						atLevelSelect();
					}
					else {
						if (cameraState == cameraTransitionStates.movingToOptions) {
							atOptions();
						}
					}
				}
				// Refilled so the next transition gets a full period.
				cameraTimer = cameraReset;
			}
		}
		else {
			if (cameraState == cameraTransitionStates.atMainMenu) {
				cameraState = cameraTransitionStates.stationary;
			}
			else {
				if (cameraState == cameraTransitionStates.atLevelSelect) {
					cameraState = cameraTransitionStates.stationary;
				}
				else {
					if (cameraState == cameraTransitionStates.atOptions) {
						cameraState = cameraTransitionStates.stationary;
					}
				}
			}
		}
		// With a controller scheme, while the page's default button is selected, the selection is
		// cleared and set again on every fixed step.
		if (levelSelectMenuActive && EventSystem.current.currentSelectedGameObject == levelSelectPageDefaults[levelSelectPageIndex] && PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard") {
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(levelSelectPageDefaults[levelSelectPageIndex]);
		}
		// While the loading screen runs, every menu panel and the bg object are hidden on each
		// step.
		if (loadingScreenScript.isLoading()) {
			mainPanel.gameObject.SetActive(false);
			levelPanel.gameObject.SetActive(false);
			levelInfoPanel.gameObject.SetActive(false);
			optionsPanel.gameObject.SetActive(false);
			erasePanel.gameObject.SetActive(false);
			if (GameObject.Find("bg")) GameObject.Find("bg").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// hotCoreMode picks which scene index is loaded.
	/// </summary>
	public virtual void StartGame() {
		if (!hotCoreMode) {
			loadingScreenScript.load(3, 1, true);
		}
		else {
			loadingScreenScript.load(28, 1, true);
		}
	}
	
	public virtual void QuitGame() {
		Application.Quit();
	}
	
	/// <summary>
	/// Loads the saved level, passing 0 as the second argument where the other loads pass 1.
	/// </summary>
	public virtual void ContinueGame() {
		loadingScreenScript.load(ProgressAndPrefs.getSavedLevel(), 0, true);
	}
	
	/// <summary>
	/// The level start is recorded before the load begins.
	/// </summary>
	public virtual void StartLevel(int i) {
		levelHolder.SetActive(false);
		ProgressAndPrefs.setLevelStart(1);
		loadingScreenScript.load(i, 1, true);
	}
	
	/// <summary>
	/// The moving state makes FixedUpdate call atLevelSelect once the period runs out; unless the
	/// scheme is MouseAndKeyboard, focus goes to the current page's default button.
	/// </summary>
	public virtual void switchToLevelSelect() {
		cameraState = cameraTransitionStates.movingToLevelSelect;
		((Animator)Camera.main.GetComponent(typeof(Animator))).Play("mainToLevelSelect");
		startScript.switchToLevelSelect();
		mainPanel.gameObject.SetActive(false);
		dataText.gameObject.SetActive(false);
		if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard") {
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(levelSelectPageDefaults[levelSelectPageIndex]);
		}
	}
	
	/// <summary>
	/// If a mode change set the page while this menu was closed, updateIndex swaps to that page
	/// before showing it. The info panel is filled from the levelSelectButtonScript on the page's
	/// default button, so levelSelectPageDefaults must match levelSelectPages index for index.
	/// </summary>
	public virtual void atLevelSelect() {
		levelHolder.gameObject.SetActive(true);
		if (updateIndex) {
			levelPanel.gameObject.SetActive(false);
			levelPanel = levelSelectPages[levelSelectPageIndex];
			levelPanel.gameObject.SetActive(true);
			updateIndex = false;
		}
		else {
			levelPanel.gameObject.SetActive(true);
		}
		Button hotcoreButton;
		levelSelectButtonScript levelButton;
		// Only buttons active in the hierarchy are relabelled, so buttons on hidden pages keep
		// their state until a page method runs while they are shown.
		if (disableHotcoreButton) {
			for (int i = 0,il = hotcoreOnButtons.Length; i < il; i++) {
				hotcoreButton = hotcoreOnButtons[i];
				if (hotcoreButton.gameObject.activeInHierarchy) {
					hotcoreButton.interactable = false;
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).text = "Beat the game to unlock HotCore Mode!";
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).color = Color.white;
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).fontSize = 45;
				}
			}
		}
		levelInfoPanel.gameObject.SetActive(true);
		levelButton = (levelSelectButtonScript)levelSelectPageDefaults[levelSelectPageIndex].gameObject.GetComponent(typeof(levelSelectButtonScript));
		((Text)GameObject.Find("levelTitle").GetComponent(typeof(Text))).text = LevelStrings.GetLevelName(levelButton.levelIndex);
		((Image)GameObject.Find("levelThumbnail").GetComponent(typeof(Image))).sprite = levelButton.thumbnail;
		((Text)GameObject.Find("levelBlurb").GetComponent(typeof(Text))).text = LevelStrings.GetLevelDescription(levelButton.levelIndex);
		levelSelectMenuActive = true;
		cameraState = cameraTransitionStates.atLevelSelect;
	}
	
	public virtual void switchLevelSelectPage(int index) {
		// A negative step is applied only when the index is not already 0, a positive one always:
		// at page 0, -1 leaves 0; at page 2, -1 gives 1.
		if (index < 0 && levelSelectPageIndex != 0 || index > 0) {
			levelSelectPageIndex += index;
		}
		levelPanel.gameObject.SetActive(false);
		levelPanel = levelSelectPages[levelSelectPageIndex];
		levelPanel.gameObject.SetActive(true);
		Button hotcoreButton;
		levelSelectButtonScript levelButton;
		if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard") {
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(levelSelectPageDefaults[levelSelectPageIndex]);
		}
		if (disableHotcoreButton) {
			for (int a = 0,b = hotcoreOnButtons.Length; a < b; a++) {
				hotcoreButton = hotcoreOnButtons[a];
				if (hotcoreButton.gameObject.activeInHierarchy) {
					hotcoreButton.interactable = false;
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).text = "Beat the game to unlock HotCore Mode!";
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).color = Color.white;
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).fontSize = 45;
				}
			}
		}
		levelButton = (levelSelectButtonScript)levelSelectPageDefaults[levelSelectPageIndex].gameObject.GetComponent(typeof(levelSelectButtonScript));
		((Text)GameObject.Find("levelTitle").GetComponent(typeof(Text))).text = LevelStrings.GetLevelName(levelButton.levelIndex);
		((Image)GameObject.Find("levelThumbnail").GetComponent(typeof(Image))).sprite = levelButton.thumbnail;
		((Text)GameObject.Find("levelBlurb").GetComponent(typeof(Text))).text = LevelStrings.GetLevelDescription(levelButton.levelIndex);
		levelSelectMenuActive = true;
	}
	
	/// <summary>
	/// Re-shows the page at the current index without moving it, as a mode change does while level
	/// select is open.
	/// </summary>
	public virtual void setLevelSelectPage() {
		levelPanel.gameObject.SetActive(false);
		levelPanel = levelSelectPages[levelSelectPageIndex];
		levelPanel.gameObject.SetActive(true);
		Button hotcoreButton;
		levelSelectButtonScript levelButton;
		if (disableHotcoreButton) {
			for (int a = 0,b = hotcoreOnButtons.Length; a < b; a++) {
				hotcoreButton = hotcoreOnButtons[a];
				if (hotcoreButton.gameObject.activeInHierarchy) {
					hotcoreButton.interactable = false;
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).text = "Beat the game to unlock HotCore Mode!";
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).color = Color.white;
					((Text)hotcoreButton.GetComponentInChildren(typeof(Text))).fontSize = 45;
				}
			}
		}
		if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard") {
			EventSystem.current.SetSelectedGameObject(null);
			EventSystem.current.SetSelectedGameObject(levelSelectPageDefaults[levelSelectPageIndex]);
		}
		levelButton = (levelSelectButtonScript)levelSelectPageDefaults[levelSelectPageIndex].gameObject.GetComponent(typeof(levelSelectButtonScript));
		((Text)GameObject.Find("levelTitle").GetComponent(typeof(Text))).text = LevelStrings.GetLevelName(levelButton.levelIndex);
		((Image)GameObject.Find("levelThumbnail").GetComponent(typeof(Image))).sprite = levelButton.thumbnail;
		((Text)GameObject.Find("levelBlurb").GetComponent(typeof(Text))).text = LevelStrings.GetLevelDescription(levelButton.levelIndex);
		levelSelectMenuActive = true;
	}
	
	/// <summary>
	/// Which reverse camera animation plays depends on whether the level page or the options panel
	/// is active; either way FixedUpdate shows the main panel after the countdown.
	/// </summary>
	public virtual void switchToMainMenu() {
		cameraState = cameraTransitionStates.movingToMainMenu;
		startScript.switchToMain();
		dataText.gameObject.SetActive(false);
		if (levelPanel.gameObject.active) {
			((Animator)Camera.main.GetComponent(typeof(Animator))).Play("levelSelectToMain");
			levelInfoPanel.gameObject.SetActive(false);
			levelHolder.gameObject.SetActive(false);
			levelSelectMenuActive = false;
		}
		if (optionsPanel.gameObject.active) {
			((Animator)optionsPanel.GetComponent(typeof(Animator))).Play("optionsMenuSlide");
			optionsPanel.gameObject.SetActive(false);
			((Animator)Camera.main.GetComponent(typeof(Animator))).Play("optionsToMain");
		}
	}
	
	public virtual void atMainMenu() {
		mainPanel.gameObject.SetActive(true);
		cameraState = cameraTransitionStates.atMainMenu;
	}
	
	/// <summary>
	/// Unlike level select, the options panel is shown at once rather than on arrival; atOptions
	/// only updates the state.
	/// </summary>
	public virtual void switchToOptions() {
		cameraState = cameraTransitionStates.movingToOptions;
		((Animator)Camera.main.GetComponent(typeof(Animator))).Play("mainToOptions");
		startScript.switchToOptions();
		optionsPanel.gameObject.SetActive(true);
		dataText.gameObject.SetActive(false);
		mainPanel.gameObject.SetActive(false);
	}
	
	public virtual void atOptions() {
		cameraState = cameraTransitionStates.atOptions;
	}
	
	/// <summary>
	/// The answer comes through eraseYes or eraseNo.
	/// </summary>
	public virtual void switchToErase() {
		dataText.gameObject.SetActive(false);
		erasePanel.gameObject.SetActive(true);
		startScript.eraseDataCheck();
	}

	/// <summary>
	/// Goals are cleared and the hotcore lock set before setOriginalMode resets page 0 and the
	/// sprites; then the menu returns to main, the erased notice is shown, and the currently loaded
	/// scene is reloaded through StartLevel.
	/// </summary>
	public virtual void eraseYes() {
		ProgressAndPrefs.clearAllSavedGoals();
		disableHotcoreButton = true;
		setOriginalMode();
		startScript.switchToMain();
		erasePanel.gameObject.SetActive(false);
		this.switchToMainMenu();
		dataText.gameObject.SetActive(true);
		this.StartLevel(Application.loadedLevel);
	}
	
	public virtual void eraseNo() {
		startScript.switchToOptions();
		erasePanel.gameObject.SetActive(false);
		dataText.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// With level select open the page change applies now; otherwise updateIndex defers it to
	/// atLevelSelect.
	/// </summary>
	public virtual void setOriginalMode() {
		hotCoreMode = false;
		changeToOriginalAssets();
		levelSelectPageIndex = 0;
		if (levelSelectMenuActive) {
			setLevelSelectPage();
			if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard") EventSystem.current.SetSelectedGameObject(levelSelectPageDefaults[levelSelectPageIndex]);
		}
		else {
			updateIndex = true;
		}	
	}
	
	/// <summary>
	/// Mirrors setOriginalMode, using page 4 and the hotcore sprites.
	/// </summary>
	public virtual void setHotcoreMode() {
		hotCoreMode = true;
		changeToHotCoreAssets();
		levelSelectPageIndex = 4;
		if (levelSelectMenuActive) {
			setLevelSelectPage();
			if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard") EventSystem.current.SetSelectedGameObject(levelSelectPageDefaults[levelSelectPageIndex]);
		}
		else {
			updateIndex = true;
		}	
	}
	
	/// <summary>
	/// Every focus check in this class compares the stored scheme against MouseAndKeyboard.
	/// </summary>
	public virtual void switchToKeyboard() {
		ProgressAndPrefs.SaveControlScheme("MouseAndKeyboard");
	}
	
	public virtual void switchToRightstick() {
		ProgressAndPrefs.SaveControlScheme("RightStick");
	}
	
	public virtual void switchToLeftstick() {
		ProgressAndPrefs.SaveControlScheme("LeftStick");
	}
	
	public virtual void changeToHotCoreAssets() {
		swapAssets(normalAssets, hotCoreAssets, 1);
	}
	
	public virtual void changeToOriginalAssets() {
		swapAssets(hotCoreAssets, normalAssets, 0);
	}
	
	/// <summary>
	/// Sprites are paired by index: an Image showing fromAssets[i] gets toAssets[i], only the first
	/// match counts, and entries past the shorter array are ignored. Images on inactive children
	/// are included, so hidden panels change too. The background texture is set only when bg exists
	/// and the index is inside backgroundMaterials.
	/// </summary>
	private void swapAssets(Sprite[] fromAssets, Sprite[] toAssets, int backgroundIndex) {
		if (fromAssets != null && toAssets != null) {
			Image[] images = GetComponentsInChildren<Image>(true);
			Image image;
			for (int a = 0, b = images.Length; a < b; a++) {
				image = images[a];
				for (int i = 0, il = Math.Min(fromAssets.Length, toAssets.Length); i < il; i++) {
					if (fromAssets[i] != null && image.sprite == fromAssets[i]) {
						image.sprite = toAssets[i];
						break;
					}
				}
			}
		}
		GameObject bg = GameObject.Find("bg");
		if (bg != null && backgroundMaterials != null && backgroundIndex < backgroundMaterials.Length) {
			bg.GetComponent<Renderer>().material.SetTexture("_MainTex", backgroundMaterials[backgroundIndex]);
		}
	}
	
	/// <summary>
	/// Chooses the scene StartGame loads.
	/// </summary>
	private bool hotCoreMode;
	
	private GameObject mainPanel;
	private GameObject levelPanel;
	private GameObject levelHolder;
	private GameObject optionsPanel;
	private GameObject erasePanel;
	private GameObject dataText;
	private GameObject levelInfoPanel;
	private loadScript loadingScreenScript;
	private startMenuScript startScript;
	private bool drawIt;
	private float x;
	private float y;
	/// <summary>
	/// Indexes levelSelectPages and levelSelectPageDefaults together.
	/// </summary>
	private int levelSelectPageIndex;
	
	public int numberOfPages;
	
	public GameObject[] levelSelectPages;
	
	/// <summary>
	/// Per page, the button that gets controller focus and whose level fills the info panel.
	/// </summary>
	public GameObject[] levelSelectPageDefaults;
	private GameObject eventSystem;
	
	/// <summary>
	/// Paired index for index with hotCoreAssets by swapAssets.
	/// </summary>
	public Sprite[] normalAssets;
	
	public Sprite[] hotCoreAssets;
	
	/// <summary>
	/// Index 0 is used in original mode and 1 in hotcore mode.
	/// </summary>
	public Texture[] backgroundMaterials;
	
	public LayerMask mouseRayCastLayers;
	private cameraTransitionStates cameraState;
	/// <summary>
	/// Seconds left in the current camera move, refilled from cameraReset.
	/// </summary>
	private float cameraTimer;
	private float cameraReset;
	private float growSpeed;
	private GameObject[] levelButtons;
	/// <summary>
	/// Gates the focus refresh in FixedUpdate and whether a mode change applies its page at once.
	/// </summary>
	private bool levelSelectMenuActive;
	private bool disableHotcoreButton;
	/// <summary>
	/// Set when a mode changes the page while level select is closed; cleared by atLevelSelect.
	/// </summary>
	private bool updateIndex;
	
	public Button[] hotcoreOnButtons;
	private GameObject newGameButton;

	public virtual void Main() {
	}
}
