/*
 * Runs one level's menus, goals display and level lifecycle. Start finds the scene objects, wires
 * the volume buttons and hides every panel. Each frame, Update polls the Pause button and the
 * isDead and levelEnded flags to open the pause, death and level-end panels, and keeps controller
 * focus on the button at inputScript's current index. The flags menuState, currentMenu, isDead,
 * levelEnded and allOff carry the state between frames, and the public methods change them from
 * outside Update. Saved goo, player position and doors are reset through ProgressAndPrefs and
 * PlayerPrefs before reloads, or when a different level starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Boo.Lang.Runtime;

[Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Panels switched on and off by the menu logic; Start hides all five before play begins.
    /// </summary>
    public GameObject pausePanelObj;
    public GameObject optionsPanelObj;
    public GameObject deathPanelObj;
    public GameObject levelEndPanelObj;
    public GameObject goalsPanelObj;
    /// <summary>
    /// Rewritten every frame in Update while the level has medals to earn.
    /// </summary>
    public Text secondsGoalsText;
    public Text shotsGoalsText;
    public Text carriedGoalsText;
    /// <summary>
    /// Start overwrites any Inspector value with the component found on "endDoor".
    /// </summary>
    public startDoorScript endDoorObj;
    /// <summary>
    /// Each array is indexed by inputScript.GetCurrentIndex() to choose which button receives
    /// EventSystem focus for controller play.
    /// </summary>
    public GameObject[] pauseButtons;
    public GameObject[] optionButtons;
    public GameObject[] deathButtons;
    public GameObject[] levelEndedButtons;

    LevelGoals levelGoalsScript;
    loadScript loadScriptObj;
    bool paused;
    /// <summary>
    /// Set only by allMenusOff. Once true, it blocks pausing and stops the death and level-end
    /// panels from opening.
    /// </summary>
    bool allOff;
    /// <summary>
    /// While Unpaused, the Pause button opens the pause menu. Any other value makes the Pause
    /// button resume, unless the player is dead.
    /// </summary>
    PauseMenuState menuState = PauseMenuState.Unpaused;
    bool isDead;
    /// <summary>
    /// One-shot guard so the death panel setup runs on a single frame.
    /// </summary>
    bool deathMenuUp;
    [HideInInspector]
    public bool levelEnded;
    /// <summary>
    /// One-shot guard for the level-end panel setup.
    /// </summary>
    bool levelEndedMenuUp;
    bool loadingNextLevel;
    controllerMenuScript inputScript;
    /// <summary>
    /// Either "pauseMenu", "optionMenu" or "none". Update enforces focus only for the first two.
    /// </summary>
    string currentMenu;
    SoundController soundController;
    Image controlImageObj;
    /// <summary>
    /// Index 0 is shown for RightStick, 1 for LeftStick, and 2 for any other scheme.
    /// </summary>
    public Sprite[] controlImages;
    NonPhysicsPlayerTester playerControlScript;
    Gun gunScript;
    Animator _animator;
    /// <summary>
    /// Once the keyboard sprite has been shown, later pauses skip reassigning it until a stick
    /// scheme clears this flag.
    /// </summary>
    bool alreadyScaled;
    float frameRateThreshold;


    public void Awake()
    {
        // True when the saved level index differs from the current scene. For example, a saved
        // level of 3 and a loaded level of 4 forces a reset.
        bool levelStartsZero = (ProgressAndPrefs.getSavedLevel() != Application.loadedLevel);
        if (levelStartsZero || ProgressAndPrefs.getLevelStart() == 1)
        {
            ResetLevelProgress();
        }
    }

    public void Start()
    {
        ObjectManager.GetObjects();
        gunScript = GameObject.Find("Gun").GetComponent<Gun>();
        endDoorObj = GameObject.Find("endDoor").GetComponent<startDoorScript>();
        // Moves the manager to x = 0, y = 0 and keeps its z.
        transform.position = new Vector3(0f, 0f, transform.position.z);

        levelGoalsScript = GameObject.Find("LevelGoalsObj").GetComponent<LevelGoals>();
        inputScript = transform.FindChild("controllerMenuInput").GetComponent<controllerMenuScript>();
        // The volume buttons are looked up by name, so they must be active when Start runs.
        soundController = GameObject.Find("SoundControllerObj").GetComponent<SoundController>();
        ((Button)GameObject.Find("musicVolumeUp").GetComponent(typeof(Button))).onClick.AddListener(() => soundController.musicVolumeUp());
        ((Button)GameObject.Find("musicVolumeDown").GetComponent(typeof(Button))).onClick.AddListener(() => soundController.musicVolumeDown());
        ((Button)GameObject.Find("sfxVolumeUp").GetComponent(typeof(Button))).onClick.AddListener(() => soundController.sfxVolumeUp());
        ((Button)GameObject.Find("sfxVolumeDown").GetComponent(typeof(Button))).onClick.AddListener(() => soundController.sfxVolumeDown());
        // The panels are hidden after the Find calls above, because GameObject.Find does not
        // return inactive objects.
        pausePanelObj.gameObject.SetActive(false);
        optionsPanelObj.gameObject.SetActive(false);
        levelEndPanelObj.gameObject.SetActive(false);
        deathPanelObj.gameObject.SetActive(false);
        goalsPanelObj.gameObject.SetActive(false);

        // These are reached through the pause panel's transform rather than GameObject.Find, so
        // they resolve even though the panel was just hidden.
        controlImageObj = pausePanelObj.transform.FindChild("Controller").GetComponent<Image>();
        _animator = pausePanelObj.transform.GetComponent<Animator>();
        loadScriptObj = GameObject.Find("loadingScreen").GetComponent<loadScript>();
        playerControlScript = GameObject.Find("Player").GetComponent<NonPhysicsPlayerTester>();

        // Restores normal time, because pausing sets timeScale to 0.
        Time.timeScale = 1;
        // movePlayerStart(true) is called only when checkLevelMatch returns 1 and the level-start
        // flag is 0. Every other case passes false.
        if (ProgressAndPrefs.checkLevelMatch() == 1)
        {
            if (ProgressAndPrefs.getLevelStart() == 0)
            {
                ((playerHealthSystemJS)GameObject.Find("Player").GetComponent(typeof(playerHealthSystemJS))).movePlayerStart(true);
            }
            else
            {
                ((playerHealthSystemJS)GameObject.Find("Player").GetComponent(typeof(playerHealthSystemJS))).movePlayerStart(false);
            }
        }
        else
        {
            ((playerHealthSystemJS)GameObject.Find("Player").GetComponent(typeof(playerHealthSystemJS))).movePlayerStart(false);
        }
    }

    public void Update()
    {
        checkFrameRate();

        // For non-mouse schemes, this keeps the highlighted pause button in step with the index
        // that inputScript navigates.
        if (currentMenu == "pauseMenu" && EventSystem.current.currentSelectedGameObject != pauseButtons[inputScript.GetCurrentIndex()] && PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
        {
            EventSystem.current.SetSelectedGameObject(pauseButtons[inputScript.GetCurrentIndex()].gameObject);
        }

        if (currentMenu == "optionMenu")
        {
            if (EventSystem.current.currentSelectedGameObject != optionButtons[inputScript.GetCurrentIndex()] && PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
            {
                EventSystem.current.SetSelectedGameObject(optionButtons[inputScript.GetCurrentIndex()].gameObject);
            }
            ((Text)GameObject.Find("musicVolumeTextbox").GetComponent(typeof(Text))).text = Mathf.Round(soundController.getMusicVolume() * 100).ToString();
            ((Text)GameObject.Find("sfxVolumeTextbox").GetComponent(typeof(Text))).text = Mathf.Round(soundController.getSFXVolume() * 100).ToString();

            // Only "RightStick" is shown as "Controller". LeftStick and any other value are shown
            // as "Keyboard".
            if (PlayerPrefs.GetString("ControlScheme") == "RightStick")
            {
                ((Text)GameObject.Find("currentControlSchemeText").GetComponent(typeof(Text))).text = "Controller";
            }
            else
            {
                ((Text)GameObject.Find("currentControlSchemeText").GetComponent(typeof(Text))).text = "Keyboard";
            }
        }

        // GetButtonUp fires on release and is not affected by timeScale, so the same button can
        // later resume play while time is frozen.
        if (Input.GetButtonUp("Pause") && menuState == PauseMenuState.Unpaused && (levelEnded == false && allOff == false))
        {
            _animator.Play("expandPause");
            Time.timeScale = 0;
            soundController.setMusicHalf();
            playerControlScript.setControllableFalse();
            gunScript.setAllInactive();
            menuState = PauseMenuState.Pause;
            pausePanelObj.gameObject.SetActive(true);
            string curScheme = PlayerPrefs.GetString("ControlScheme");
            // Picks the control diagram for the saved scheme.
            if (curScheme == "RightStick")
            {
                alreadyScaled = false;
                controlImageObj.sprite = controlImages[0];
            }
            else if (curScheme == "LeftStick")
            {
                alreadyScaled = false;
                controlImageObj.sprite = controlImages[1];
            }
            else
            {
                if (!alreadyScaled)
                {
                    controlImageObj.sprite = controlImages[2];
                }
                alreadyScaled = true;
            }
            if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
            {
                EventSystem.current.SetSelectedGameObject(GameObject.Find("resume"));
            }
            inputScript.SetMenuActive(5, 1, 0);
            currentMenu = "pauseMenu";
        }
        else if (Input.GetButtonUp("Pause") && menuState != PauseMenuState.Unpaused && !isDead)
        {
            resumePlay();
        }

        // Runs once after death. It locks the camera, shows the panel and defaults focus to
        // "respawn" unless "respawn" or "deadExit" is already selected. Unlike the pause menu,
        // this does not check the control scheme.
        if (isDead && (allOff == false && deathMenuUp == false))
        {
            ((mainCameraScript)Camera.main.GetComponent(typeof(mainCameraScript))).lockCamera();
            deathPanelObj.gameObject.SetActive(true);
            if (!(EventSystem.current.currentSelectedGameObject == GameObject.Find("respawn") || EventSystem.current.currentSelectedGameObject == GameObject.Find("deadExit")))
            {
                EventSystem.current.SetSelectedGameObject(GameObject.Find("respawn"));
            }
            inputScript.SetMenuActive(2, 1, 0);
            deathMenuUp = true;
        }

        // After setup, focus follows deathButtons for every control scheme.
        if (isDead && (deathMenuUp && EventSystem.current.currentSelectedGameObject != deathButtons[inputScript.GetCurrentIndex()]))
        {
            EventSystem.current.SetSelectedGameObject(deathButtons[inputScript.GetCurrentIndex()].gameObject);
        }

        // One-shot level-end setup. It hides the goals panel and defaults controller focus to
        // "nextLevelButton" unless one of the three end buttons is already selected.
        if (levelEnded && (allOff == false && levelEndedMenuUp == false))
        {
            if (goalsPanelObj.gameObject.active == true)
            {
                goalsPanelObj.gameObject.SetActive(false);
            }

            levelEndPanelObj.gameObject.SetActive(true);
            if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
            {
                if (!(EventSystem.current.currentSelectedGameObject == GameObject.Find("nextLevelButton") || EventSystem.current.currentSelectedGameObject == GameObject.Find("retry") || EventSystem.current.currentSelectedGameObject == GameObject.Find("mainMenuLevelButton")))
                {
                    EventSystem.current.SetSelectedGameObject(GameObject.Find("nextLevelButton"));
                }
            }
            inputScript.SetMenuActive(3, 0, 1);
            levelEndedMenuUp = true;
        }

        if (levelEnded && (levelEndedMenuUp && PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard" && EventSystem.current.currentSelectedGameObject != levelEndedButtons[inputScript.GetCurrentIndex()]))
        {
            EventSystem.current.SetSelectedGameObject(levelEndedButtons[inputScript.GetCurrentIndex()].gameObject);
        }

        int totalMedals = 0;
        // Indices 3, 0 and 1 are read below for the time, shots and carried goals, so the array
        // needs at least four entries.
        int[] allMedals = ProgressAndPrefs.getAllLevelMedals(Application.loadedLevel);
        for (int i = 0; i < allMedals.Length; i++)
        {
            totalMedals += allMedals[i];
        }

        // This checks the end door's own levelEnded flag, not this class's levelEnded field, and
        // the panel is re-enabled every frame while the check passes.
        if (ProgressAndPrefs.getAllPossibleLevelMedals(Application.loadedLevel) != 0 && !endDoorObj.levelEnded)
        {
            goalsPanelObj.gameObject.SetActive(true);

            string curTime = levelGoalsScript.getLevelTime().ToString("F2");
            // A medal value of 1 to 3 picks the threshold at value minus one; for example, 2 shows
            // secondsGoals[1]. A value of 0, or 4 and above, shows the saved best time instead.
            // The shots and carried goals below follow the same rule.
            if (allMedals[3] > 0 && allMedals[3] < 4)
            {
                secondsGoalsText.text = "Get to the exit in less than " + levelGoalsScript.secondsGoals[allMedals[3] - 1] + " seconds. " + "(" + curTime + ")";
            }
            else
            {
                secondsGoalsText.text = "Get to the exit in less than " + ProgressAndPrefs.getBestTime(Application.loadedLevel) + " seconds. " + "(" + curTime + ")";
            }

            if (allMedals[0] > 0 && allMedals[0] < 4)
            {
                shotsGoalsText.text = "Shoot less than " + levelGoalsScript.totalShotGoals[allMedals[0] - 1] + " bricks. " + "(" + levelGoalsScript.getTotalShot() + ")";
            }
            else
            {
                shotsGoalsText.text = "Shoot less than " + ProgressAndPrefs.getBestShots(Application.loadedLevel) + " bricks. " + "(" + levelGoalsScript.getTotalShot() + ")";
            }

            if (allMedals[1] > 0 && allMedals[1] < 4)
            {
                carriedGoalsText.text = "Carry " + levelGoalsScript.whiteCarryGoals[allMedals[1] - 1] + " white bricks to the goal. " + "(" + ObjectManager.scr_gunGooStorage.white + ")";
            }
            else
            {
                carriedGoalsText.text = "Carry " + ProgressAndPrefs.getBestCarried(Application.loadedLevel) + " white bricks to the exit. " + "(" + ObjectManager.scr_gunGooStorage.white + ")";
            }
        }
    }

    /// <summary>
    /// Hides four panels but leaves the goals panel alone. The allOff flag stays set until the
    /// scene is reloaded.
    /// </summary>
    public void allMenusOff()
    {
        allOff = true;
        pausePanelObj.gameObject.SetActive(false);
        optionsPanelObj.gameObject.SetActive(false);
        levelEndPanelObj.gameObject.SetActive(false);
        deathPanelObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets levelEnded so the next Update opens the level-end panel. It then destroys every object
    /// tagged stationary, enemy, DynamicParticle or meltable. Each tag must be defined in the
    /// project, or FindGameObjectsWithTag throws.
    /// </summary>
    public void levelEnderFunction()
    {
        levelEnded = true;
        playerControlScript.SetPlayerUnresponsive();

        int i;
        i = 0;
        GameObject[] gos = GameObject.FindGameObjectsWithTag("stationary");
        for (i = 0; i < gos.Length; i++)
        {
            GameObject.Destroy(gos[i]);
        }
        soundController.gameEnded = true;
        gos = GameObject.FindGameObjectsWithTag("enemy");
        for (i = 0; i < gos.Length; i++)
        {
            GameObject.Destroy(gos[i]);
        }
        gos = GameObject.FindGameObjectsWithTag("DynamicParticle");
        for (i = 0; i < gos.Length; i++)
        {
            GameObject.Destroy(gos[i]);
        }
        gos = GameObject.FindGameObjectsWithTag("meltable");
        for (i = 0; i < gos.Length; i++)
        {
            GameObject.Destroy(gos[i]);
        }
    }

    /// <summary>
    /// Reverses the pause setup. Clearing the EventSystem selection leaves no button highlighted
    /// during play.
    /// </summary>
    public void resumePlay()
    {
        soundController.setMusicFull();
        Time.timeScale = 1;
        _animator.Play("closePause", -1);
        StartCoroutine(waitForAnimation());
        playerControlScript.setControllableTrue();
        gunScript.setAllActive();
        menuState = PauseMenuState.Unpaused;
        optionsPanelObj.gameObject.SetActive(false);
        inputScript.SetMenuInactive();
        currentMenu = "none";
        EventSystem.current.SetSelectedGameObject(null);
    }

    public IEnumerator waitForAnimation()
    {
        yield return new WaitForSeconds(_animator.GetCurrentAnimatorStateInfo(0).length);
    }

    /// <summary>
    /// The input script is deactivated before being reactivated with the options menu's parameters.
    /// "musicVolumeUp" is found because its panel was activated two lines earlier.
    /// </summary>
    public void switchToOptions()
    {
        pausePanelObj.gameObject.SetActive(false);
        optionsPanelObj.gameObject.SetActive(true);
        inputScript.SetMenuInactive();
        currentMenu = "optionMenu";
        inputScript.SetMenuActive(7, 1, 0);
        if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
        {
            EventSystem.current.SetSelectedGameObject(GameObject.Find("musicVolumeUp"));
        }
    }

    /// <summary>
    /// Mirrors switchToOptions and makes the same SetMenuActive call that opening the pause menu
    /// makes.
    /// </summary>
    public void switchToPause()
    {
        optionsPanelObj.gameObject.SetActive(false);
        pausePanelObj.gameObject.SetActive(true);
        inputScript.SetMenuInactive();
        currentMenu = "pauseMenu";
        inputScript.SetMenuActive(5, 1, 0);

        if (PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
        {
            EventSystem.current.SetSelectedGameObject(GameObject.Find("resume"));
        }
    }

    /// <summary>
    /// Unlike quitToMainMenu, this keeps the saved level progress.
    /// </summary>
    public void switchToMainMenu()
    {
        Time.timeScale = 1;
        menuState = PauseMenuState.Unpaused;
        Application.LoadLevel("start-Menu");
    }

    /// <summary>
    /// Reloads the scene without ResetLevelProgress, so the saved goo and position keys survive,
    /// unlike in reloadLevel.
    /// </summary>
    public void respawnAtCheckpoint()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Raises the threshold by one each frame until it passes Time.time. For example, at a time of
    /// 2.5 with a threshold of 0, it takes three frames to reach 3.
    /// </summary>
    public void checkFrameRate()
    {
        if (frameRateThreshold < Time.time)
        {
            frameRateThreshold++;
        }
    }

    /// <summary>
    /// Leaves the menus off and restores time. When scene 27 is loaded and
    /// getAllPossibleLevelMedals(25) returns 0, it loads scene 0. Otherwise it asks loadScript for
    /// the next index; for example, from scene 5 it requests scene 6.
    /// </summary>
    public void advanceLevel()
    {
        allMenusOff();
        levelEnded = false;
        Time.timeScale = 1;
        if (ProgressAndPrefs.getAllPossibleLevelMedals(25) == 0 && Application.loadedLevel == 27)
        {
            Application.LoadLevel(0);
            return;
        }

        if (Application.loadedLevel < Application.levelCount)
        {
            loadScriptObj.load(Application.loadedLevel + 1, 1, true);
            return;
        }
        Application.LoadLevel(0);
    }


    /// <summary>
    /// Clears the progress first, so the reloaded scene starts from the level beginning.
    /// </summary>
    public void reloadLevel()
    {
        Time.timeScale = 1;
        ResetLevelProgress();
        levelEnded = false;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void quitToMainMenu()
    {
        ResetLevelProgress();
        levelEnded = false;
        Time.timeScale = 1;
        Application.LoadLevel("start-Menu");
    }

    /// <summary>
    /// menuState is set before the latch, so that the Pause button cannot open the pause menu over
    /// the death screen.
    /// </summary>
    public void PlayerDied()
    {
        menuState = PauseMenuState.Pause;
        if (isDead == false)
        {
            isDead = true;
        }
    }

    /// <summary>
    /// Marks the level-start flag as 1, then clears saved goo, clears the saved player position and
    /// resets the doors.
    /// </summary>
    public void ResetLevelProgress()
    {
        ProgressAndPrefs.setLevelStart(1);
        ResetGoo();
        ResetPlayerPosition();
        ResetDoors();
    }

    /// <summary>
    /// FindObjectsOfType returns only active objects. The name match is case-sensitive.
    /// DontRequireReceiver lets matched objects without a Reset method be skipped without an error.
    /// </summary>
    public void ResetDoors()
    {
        GameObject[] gos = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        for (int i = 0; i < gos.Length; i++)
        {
            if (gos[i].name.Contains("Door"))
            {
                gos[i].SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void ResetGoo()
    {
        PlayerPrefs.DeleteKey("RedGoo");
        PlayerPrefs.DeleteKey("WhiteGoo");
        PlayerPrefs.DeleteKey("BlueGoo");
    }

    public void ResetPlayerPosition()
    {
        PlayerPrefs.DeleteKey("XPosition");
        PlayerPrefs.DeleteKey("YPosition");
    }

    /// <summary>
    /// Saves the scheme through Gun and shows the keyboard diagram. The diagram shown in the pause
    /// menu only changes here or when the pause menu opens.
    /// </summary>
    public void switchToKeyboard()
    {
        gunScript.saveControls(Gun.ControlScheme.MouseAndKeyboard);
        controlImageObj.sprite = controlImages[2];
    }

    public void switchToRightstick()
    {
        gunScript.saveControls(Gun.ControlScheme.RightStick);
        controlImageObj.sprite = controlImages[0];
    }

    public void Main()
    {
    }

    
}
