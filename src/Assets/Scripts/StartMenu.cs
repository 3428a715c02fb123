/*
 * Runs a three-screen start menu (main, level select, control options) that can be driven by
 * gamepad or keyboard axes or by mouse clicks. menuState picks which Handle method moves the
 * highlighted index in Update and which Draw method renders in OnGUI. HandleGamepadSelect, started
 * every frame, acts on the highlighted entry when MenuSelect is pressed. The index fields, the
 * menuState and the gamepadSelectionCooldown flag are shared by all three paths. Start must run
 * before the first OnGUI, because it builds the style and the label arrays that drawing and
 * focusing index into.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StartMenu : MonoBehaviour {
    public string[] levels;
    public Texture[] menuItems;
    public Font menuFont;
    public float selectionCooldownTimer = 0.2f;
    /// <summary>
    /// Holds the inspector value of selectionCooldownTimer as a boxed float, so the countdown in
    /// Update can be restored after each use; it is unboxed with a (float) cast.
    /// </summary>
    private object originalSelectionCooldown;
    private GUIStyle style;
    private bool inOptionsMenu;
    /// <summary>
    /// MenuState values Main, Load, LevelSelect and Controls are each handled in Update,
    /// HandleGamepadSelect and OnGUI; Load draws and reacts to nothing.
    /// </summary>
    private MenuState menuState = MenuState.Main;
    private int selectedSchemeIndex;
    private string[] controlSchemes;
    private string[] mainButtons;
    private string[] levelSelectButtons;
    private string[] optionButtons;
    private int mainMenuIndex;
    private int optionMenuIndex;
    private int levelMenuIndex;
    private bool gamepadSelectionCooldown;
    private float idleTimer;
    private bool isIdle;
    private int xOffset;
    private int yOffset;
    private int startY = 70;
    private loadScript loadingScreenScript;
    public StartMenu() {
    }
    public virtual void Start() {
        // Requires a scene object named "loadingScreen"; if Find returns null, GetComponent throws
        // and the rest of Start does not run.
        loadingScreenScript = (loadScript)GameObject.Find("loadingScreen").GetComponent(typeof(loadScript));
        style = new GUIStyle();
        originalSelectionCooldown = selectionCooldownTimer;
        mainButtons = new string[5];
        // These strings double as IMGUI control names: they must match the SetNextControlName
        // calls in DrawMainMenu, and their order must match the mainMenuIndex cases in
        // HandleGamepadSelect.
        mainButtons = new string[] { "Start", "Continue", "LevelSelect", "Options", "Quit" };
        optionButtons = new string[2];
        optionButtons = new string[] { "InputSelect", "Back" };
        // One slot per level plus a trailing "Back"; with 3 levels the array has 4 entries and
        // index 3 is Back. Level names are also used as control names in DrawLevelSelect.
        levelSelectButtons = new string[levels.Length + 1];
        for (int i = 0; i < levels.Length; i++) {
            levelSelectButtons[i] = levels[i];
        }
        levelSelectButtons[levels.Length] = "Back";
        // The order here fixes the meaning of selectedSchemeIndex (0, 1, 2) in the branches below,
        // and it is also the left-to-right order of the SelectionGrid in DrawOptionsMenu.
        controlSchemes = new string[3];
        controlSchemes[0] = "LeftStick";
        controlSchemes[1] = "RightStick";
        controlSchemes[2] = "MouseAndKeyboard";
        if (ProgressAndPrefs.HasControlScheme()) {
            if (ProgressAndPrefs.IsUsingLeftStick()) {
                selectedSchemeIndex = 0;
            } else if (ProgressAndPrefs.IsUsingRightStick()) {
                selectedSchemeIndex = 1;
            } else {
                selectedSchemeIndex = 2;
            }
            
        } else {
            // With no saved scheme, selectedSchemeIndex is still its default 0, so "LeftStick" is
            // written as the initial preference.
            ProgressAndPrefs.SaveControlScheme(controlSchemes[selectedSchemeIndex]);
        }
        
    }
    public virtual void Update() {
        switch (menuState) {
            case MenuState.Main: {
                HandleMainButtons();
                break;
            }

            case MenuState.Load: {
                break;
            }

            case MenuState.LevelSelect: {
                HandleLevelSelectButtons();
                break;
            }

            case MenuState.Controls: {
                HandleOptionButtons();
                break;
            }
        
        }
        // Blocks further axis navigation until the timer runs out. For example, with the default
        // 0.2 and about 0.0167 s per frame at 60 fps, the block lasts roughly 12 frames before the
        // flag clears and the timer is reset.
        if (gamepadSelectionCooldown) {
            selectionCooldownTimer -= Time.deltaTime;
            if (!(selectionCooldownTimer > 0)) {
                gamepadSelectionCooldown = false;
                selectionCooldownTimer = (float)originalSelectionCooldown;
            }
            
        }
        
        // A new coroutine is started every frame; it does nothing unless MenuSelect went down in
        // that same frame.
        StartCoroutine(HandleGamepadSelect());
        idleTimer += Time.deltaTime;
        // After 4 seconds with no input seen by WakeUpAttempt, isIdle becomes true; any such input
        // clears it and restarts the count.
        if (idleTimer >= 4) {
            isIdle = true;
        }
        
        if (this.WakeUpAttempt()) {
            isIdle = false;
            idleTimer = 0;
        }
        
    }
    public virtual IEnumerator HandleGamepadSelect() {
        if (Input.GetButtonDown("MenuSelect")) {
            {
                // The state is captured when the button is pressed, so the action chosen is the
                // one highlighted at that moment, even though it runs 0.25 s later. Mouse clicks
                // in the Draw methods call the same actions with no delay.
                MenuState currentState = menuState;
                if (currentState == MenuState.Main) {
                    if (mainMenuIndex == 0) {
                        yield return new WaitForSeconds(0.25f);
                        StartGame();
                    } else if (mainMenuIndex == 1) {
                        yield return new WaitForSeconds(0.25f);
                        ContinueGame();
                    } else if (mainMenuIndex == 2) {
                        yield return new WaitForSeconds(0.25f);
                        SwitchToLevelSelect();
                    } else if (mainMenuIndex == 3) {
                        yield return new WaitForSeconds(0.25f);
                        SwitchToOptions();
                    } else if (mainMenuIndex == 4) {
                        yield return new WaitForSeconds(0.25f);
                        QuitGame();
                    }
                    
                } else if (currentState == MenuState.Load) {
                } else if (currentState == MenuState.LevelSelect) {
                    // Only the iteration whose index matches levelMenuIndex waits and starts a
                    // level, so at most one level is loaded per press.
                    for (int i = 0; i < levels.Length; i++) {
                        if (levelMenuIndex == i) {
                            yield return new WaitForSeconds(0.25f);
                            StartLevelFromLevelSelect(i);
                        }
                    }
                    // The slot one past the last level is Back; the index is reset so a later
                    // return to level select starts at the first level.
                    if (levelMenuIndex == levels.Length) {
                        yield return new WaitForSeconds(0.25f);
                        SwitchToMain();
                        levelMenuIndex = 0;
                    }
                    
                } else if (currentState == MenuState.Controls) {
                    // Only the last row (Back) reacts to MenuSelect here. Row 0, the scheme
                    // selector, is changed with the horizontal axis in HandleOptionButtons.
                    if (optionMenuIndex == optionButtons.Length - 1) {
                        yield return new WaitForSeconds(0.25f);
                        ProgressAndPrefs.SaveControlScheme(controlSchemes[selectedSchemeIndex]);
                        SwitchToMain();
                        optionMenuIndex = 0;
                    }
                    
                }
            }
        }
        yield return null;
    }
    public virtual void OnGUI() {
        switch (menuState) {
            case MenuState.Main: {
                DrawMainMenu();
                break;
            }

            case MenuState.Load: {
                break;
            }

            case MenuState.LevelSelect: {
                DrawLevelSelect();
                break;
            }

            case MenuState.Controls: {
                DrawOptionsMenu();
                break;
            }
        
        }
    }
    /// <summary>
    /// The vertical axis is compared to exactly ±1, so with a stick only full deflection moves the
    /// highlight; raw key input gives -1, 0 or 1. Raising the index moves the highlight down the
    /// screen. It wraps both ways: from 4, +1 goes to 0, and from 0, -1 goes to 4.
    /// </summary>
    public virtual void HandleMainButtons() {
        if (!gamepadSelectionCooldown) {
            if (Input.GetAxisRaw("Vertical") == 1) {
                if (mainMenuIndex + 1 >= mainButtons.Length) {
                    mainMenuIndex = 0;
                } else {
                    mainMenuIndex++;
                }
                
                gamepadSelectionCooldown = true;
            } else if (Input.GetAxisRaw("Vertical") == -1) {
                if (mainMenuIndex - 1 <= -1) {
                    mainMenuIndex = mainButtons.Length - 1;
                } else {
                    mainMenuIndex--;
                }
                
                gamepadSelectionCooldown = true;
            }
            
        }
        
    }
    /// <summary>
    /// Same wrapping navigation, over levels.Length + 1 entries, so the extra Back slot is
    /// reachable.
    /// </summary>
    public virtual void HandleLevelSelectButtons() {
        if (!gamepadSelectionCooldown) {
            if (Input.GetAxisRaw("Vertical") == 1) {
                if (levelMenuIndex + 1 >= levelSelectButtons.Length) {
                    levelMenuIndex = 0;
                } else {
                    levelMenuIndex++;
                }
                
                gamepadSelectionCooldown = true;
            } else if (Input.GetAxisRaw("Vertical") == -1) {
                if (levelMenuIndex - 1 <= -1) {
                    levelMenuIndex = levelSelectButtons.Length - 1;
                } else {
                    levelMenuIndex--;
                }
                
                gamepadSelectionCooldown = true;
            }
            
        }
        
    }
    /// <summary>
    /// Vertical input moves between the two rows. Horizontal input on row 0 cycles the three
    /// schemes with wraparound (2 → 0 and 0 → 2) and saves each change at once. Both directions
    /// start the shared cooldown.
    /// </summary>
    public virtual void HandleOptionButtons() {
        if (!gamepadSelectionCooldown) {
            if (Input.GetAxisRaw("Vertical") == 1) {
                if (optionMenuIndex + 1 >= optionButtons.Length) {
                    optionMenuIndex = 0;
                } else {
                    optionMenuIndex++;
                }
                
                gamepadSelectionCooldown = true;
            } else if (Input.GetAxisRaw("Vertical") == -1) {
                if (optionMenuIndex - 1 <= -1) {
                    optionMenuIndex = optionButtons.Length - 1;
                } else {
                    optionMenuIndex--;
                }
                
                gamepadSelectionCooldown = true;
            }
            
            if (Input.GetAxisRaw("Horizontal") == 1 && optionMenuIndex == 0) {
                if (selectedSchemeIndex + 1 >= controlSchemes.Length) {
                    selectedSchemeIndex = 0;
                } else {
                    selectedSchemeIndex++;
                }
                
                ProgressAndPrefs.SaveControlScheme(controlSchemes[selectedSchemeIndex]);
                gamepadSelectionCooldown = true;
            }
            
            if (Input.GetAxisRaw("Horizontal") == -1 && optionMenuIndex == 0) {
                if (selectedSchemeIndex - 1 < 0) {
                    selectedSchemeIndex = controlSchemes.Length - 1;
                } else {
                    selectedSchemeIndex--;
                }
                
                ProgressAndPrefs.SaveControlScheme(controlSchemes[selectedSchemeIndex]);
                gamepadSelectionCooldown = true;
            }
            
        }
        
    }
    /// <summary>
    /// StartGame and StartLevelFromLevelSelect differ only in the first argument given to load.
    /// ContinueGame passes the saved level with 0 as its second argument and skips the two
    /// ProgressAndPrefs calls.
    /// </summary>
    public virtual void StartGame() {
        ProgressAndPrefs.NotAtCheckpoint();
        ProgressAndPrefs.InitiateLoading();
        loadingScreenScript.load(1, 1, true);
    }
    public virtual void ContinueGame() {
        loadingScreenScript.load(ProgressAndPrefs.getSavedLevel(), 0, true);
    }
    public virtual void SwitchToLevelSelect() {
        menuState = MenuState.LevelSelect;
    }
    public virtual void SwitchToOptions() {
        menuState = MenuState.Controls;
    }
    public virtual void SwitchToMain() {
        menuState = MenuState.Main;
    }
    public virtual void StartLevelFromLevelSelect(int levelIndex) {
        ProgressAndPrefs.NotAtCheckpoint();
        ProgressAndPrefs.InitiateLoading();
        // levelIndex is the zero-based position in levels, passed to load unchanged.
        loadingScreenScript.load(levelIndex, 1, true);
    }
    public virtual void QuitGame() {
        Application.Quit();
    }
    /// <summary>
    /// Rebuilt on every draw. The font scales with screen width: 75 at 1920 px, and at 1280 px 75 *
    /// 1280 / 1920 = 50. menuItems needs at least two textures: [1] is the button background, [0]
    /// the highlight bar in DrawMainMenu.
    /// </summary>
    public virtual void SetStyle() {
        style.font = menuFont;
        style.fontSize = (int)(75f * Screen.width / 1920f);
        style.alignment = TextAnchor.MiddleCenter;
        style.normal.textColor = Color.black;
        style.hover.textColor = Color.white;
        style.focused.textColor = Color.white;
        style.active.textColor = Color.grey;
        style.hover.background = (Texture2D)menuItems[1];
        style.focused.background = (Texture2D)menuItems[1];
        style.active.background = (Texture2D)menuItems[1];
        style.stretchWidth = true;
    }
    public virtual void DrawMainMenu() {
        SetStyle();
        // Each button is a fifth of the width, and xOffset of a tenth centres it. yOffset is a
        // twentieth of the height, so the five rows sit at centre −h/4, −h/8, 0, +h/8 and +h/4. At
        // 1080 px tall this gives y = 270, 405, 540, 675 and 810.
        xOffset = Screen.width / 5 / 2;
        yOffset = Screen.height / 10 / 2;
        GUI.SetNextControlName("Start");
        if (mainMenuIndex == 0) {
            // The highlight bar is half the screen wide and an eighth tall, raised by h/8/6 in
            // integer math (22 px at 1080). It is drawn before its button so the label appears on
            // top.
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 2 - yOffset * 5 - Screen.height / 8 / 6, Screen.width / 2, Screen.height / 8), menuItems[0]);
        }
        
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 - yOffset * 5, Screen.width / 5, Screen.height / 10), "New Game", style)) {
            StartGame();
        }
        
        GUI.SetNextControlName("Continue");
        if (mainMenuIndex == 1) {
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 2 - yOffset * 2.5f - Screen.height / 8 / 6, Screen.width / 2, Screen.height / 8), menuItems[0]);
        }
        
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 - yOffset * 2.5f, Screen.width / 5, Screen.height / 10), "Continue", style)) {
            ContinueGame();
        }
        
        GUI.SetNextControlName("LevelSelect");
        if (mainMenuIndex == 2) {
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 2 - Screen.height / 8 / 6, Screen.width / 2, Screen.height / 8), menuItems[0]);
        }
        
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2, Screen.width / 5, Screen.height / 10), "Level Select", style)) {
            SwitchToLevelSelect();
        }
        
        GUI.SetNextControlName("Options");
        if (mainMenuIndex == 3) {
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 2 + yOffset * 2.5f - Screen.height / 8 / 6, Screen.width / 2, Screen.height / 8), menuItems[0]);
        }
        
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 + yOffset * 2.5f, Screen.width / 5, Screen.height / 10), "Options", style)) {
            SwitchToOptions();
        }
        
        GUI.SetNextControlName("Quit");
        if (mainMenuIndex == 4) {
            GUI.DrawTexture(new Rect(Screen.width / 2 - Screen.width / 2 / 2, Screen.height / 2 + yOffset * 5 - Screen.height / 8 / 6, Screen.width / 2, Screen.height / 8), menuItems[0]);
        }
        
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 + yOffset * 5, Screen.width / 5, Screen.height / 10), "Quit", style)) {
            QuitGame();
        }
        
        // Gives keyboard focus to the highlighted button so its focused style shows; this relies
        // on mainButtons[i] naming the control drawn for index i.
        GUI.FocusControl(mainButtons[mainMenuIndex]);
    }
    public virtual void DrawOptionsMenu() {
        SetStyle();
        // Overwrites the shared xOffset with a quarter width to centre half-width controls.
        // DrawLevelSelect does not set xOffset and uses whatever value the last draw left.
        xOffset = Screen.width / 2 / 2;
        GUI.SetNextControlName("InputSelect");
        // A mouse click on the grid changes selectedSchemeIndex directly, but the choice is saved
        // only by Back or by horizontal navigation.
        selectedSchemeIndex = GUI.SelectionGrid(new Rect(Screen.width / 2 - xOffset, Screen.height / 2, Screen.width / 2, Screen.height / 10), selectedSchemeIndex, controlSchemes, controlSchemes.Length);
        GUI.SetNextControlName("Back");
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 + Screen.height / 10, Screen.width / 2, Screen.height / 3), "Back", style)) {
            ProgressAndPrefs.SaveControlScheme(controlSchemes[selectedSchemeIndex]);
            menuState = MenuState.Main;
        }
        
        GUI.FocusControl(optionButtons[optionMenuIndex]);
    }
    public virtual void DrawLevelSelect() {
        SetStyle();
        GUI.SetNextControlName("Back");
        // Back uses fixed 200×50 pixel buttons. Level i is placed (i + 1) * 60 px below Back, so
        // level 0 is at h/2 − 90 and level 1 at h/2 − 30.
        if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 - 150, 200, 50), "Back", style)) {
            menuState = MenuState.Main;
        }
        
        for (int i = 0; i < levels.Length; i++) {
            GUI.SetNextControlName(levels[i]);
            if (GUI.Button(new Rect(Screen.width / 2 - xOffset, Screen.height / 2 + (i + 1) * 60 - 150, 200, 50), levels[i], style)) {
                StartLevelFromLevelSelect(i);
            }
            
        }
        // "Back" is the last entry of levelSelectButtons, so highlight index levels.Length focuses
        // the Back button drawn at the top.
        GUI.FocusControl(levelSelectButtons[levelMenuIndex]);
    }
    public virtual bool WakeUpAttempt() {
        // The checks stop at the first one that is true: any key, either movement axis,
        // MenuSelect, mouse movement, then Pause.
        bool willWake = Input.anyKey;
        if (!willWake) {
            willWake = !(Input.GetAxisRaw("Vertical") == 0);
        }
        
        if (!willWake) {
            willWake = !(Input.GetAxisRaw("Horizontal") == 0);
        }
        
        if (!willWake) {
            willWake = Input.GetButton("MenuSelect");
        }
        
        if (!willWake) {
            willWake = !(Input.GetAxisRaw("Mouse X") == 0);
        }
        
        if (!willWake) {
            willWake = !(Input.GetAxisRaw("Mouse Y") == 0);
        }
        
        if (!willWake) {
            willWake = Input.GetButton("Pause");
        }
        
        return willWake;
    }
}
