using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Drives the controller highlight for the start menu's main, option and erase screens. Update
/// indexes each screen's array with inputScript.GetCurrentIndex(), so the range set by
/// SetMenuActive must stay within that array.
/// </summary>
[System.Serializable]
public class startMenuScript : MonoBehaviour
{
    public Button[] mainButtons; //Start Menu Buttons
    public GameObject[] optionButtons; //Option menu objects
    public GameObject[] eraseButtons; //Erase menu objects

    public StartMenuScreens currentMenu;

    //Used for controller Input - just as signals
    private bool menuActive;

    //Out controller script
    private controllerMenuScript inputScript;

    //Sound controler - used for settings
    private SoundController soundController;

    //Keep track of the text for the options, so we can edit them in real time
    private Text musicVolumeText;
    private Text sfxVolumeText;
    
    public startMenuScript()
    {
    }

    /// <summary>
    /// SoundControllerObj must be in the scene: GameObject.Find returns null for a missing name,
    /// and the GetComponent call on it would then throw.
    /// </summary>
    public virtual void Start()
    {
        //load our input script, turn on the first menu then let it be
        inputScript = ((controllerMenuScript)GetComponent(typeof(controllerMenuScript)));
        inputScript.SetMenuInactive();
        
        //Get the sound controller object
        soundController = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));

        //Start up our main menu  
        currentMenu = StartMenuScreens.mainMenu;
        // The main screen's highlight indexes mainButtons, so the range set here must stay within
        // that array.
        inputScript.SetMenuActive(6, 1, 0);
        menuActive = true;
    }

    public virtual void Update()
    {
        if(menuActive == true)
        {
            //Handle the mainMenu
            if(currentMenu == StartMenuScreens.mainMenu)
            {
                // Under MouseAndKeyboard the pointer owns the selection. Under any other scheme,
                // the selection is forced back to the controller index every frame.
                if(EventSystem.current.currentSelectedGameObject != mainButtons[inputScript.GetCurrentIndex()].gameObject &&
                   PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
                {
                    //We should be highlighting a different butotn
                    EventSystem.current.SetSelectedGameObject(mainButtons[inputScript.GetCurrentIndex()].gameObject);
                }
            }
            else if(currentMenu == StartMenuScreens.optionMenu)
            {
                //Get that highlight to change
                if(EventSystem.current.currentSelectedGameObject != optionButtons[inputScript.GetCurrentIndex()] &&
                   PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
                {
                    //We should be highlighting a different butotn
                    EventSystem.current.SetSelectedGameObject(optionButtons[inputScript.GetCurrentIndex()].gameObject);
                }

                //Update our Text if we need to
                ((Text)GameObject.Find("musicVolumeTextbox").GetComponent(typeof(Text))).text = Mathf.Round(soundController.getMusicVolume() * 100).ToString();
                ((Text)GameObject.Find("sfxVolumeTextbox").GetComponent(typeof(Text))).text = Mathf.Round(soundController.getSFXVolume() * 100).ToString();
                // Any scheme other than RightStick shows as Keyboard, including an unset one.
                if(PlayerPrefs.GetString("ControlScheme") == "RightStick")
                    ((Text)GameObject.Find("currentControlSchemeText").GetComponent(typeof(Text))).text = "Controller"; 
                else
                    ((Text)GameObject.Find("currentControlSchemeText").GetComponent(typeof(Text))).text = "Keyboard";    
            } else if(currentMenu == StartMenuScreens.eraseMenu) {
			
		
				//Get that highlight to change
                if(EventSystem.current.currentSelectedGameObject != eraseButtons[inputScript.GetCurrentIndex()] &&
                   PlayerPrefs.GetString("ControlScheme") != "MouseAndKeyboard")
                {
                    //We should be highlighting a different butotn
                    EventSystem.current.SetSelectedGameObject(eraseButtons[inputScript.GetCurrentIndex()].gameObject);
                }
			}
        }
    }

    public virtual void switchToOptions()
    {
        //Close current menu
        inputScript.SetMenuInactive();
        menuActive = false;
        
        //Open the option menu
        currentMenu = StartMenuScreens.optionMenu;
        inputScript.SetMenuActive(8, 1, 0);
        menuActive = true;
    }

    public virtual void switchToMain()
    {
        //Close current menu
        inputScript.SetMenuInactive();
        menuActive = false;
        
        //Open the main menu
        currentMenu = StartMenuScreens.mainMenu;
        inputScript.SetMenuActive(6, 1, 0);
        menuActive = true;
    }

    public virtual void switchToLevelSelect()
    {
        //Close current menu and opens the level select menu
        inputScript.SetMenuInactive();
        // menuActive stays false and currentMenu is unchanged here, so Update stops moving the
        // highlight until another switch method runs.
        menuActive = false;
    }

    public virtual void eraseDataCheck()
    {
        //Close current menu
        inputScript.SetMenuInactive();
        menuActive = false;
		
		//Open the erase menu
        currentMenu = StartMenuScreens.eraseMenu;
        // The erase screen indexes eraseButtons. The eraseNo selection made below holds only until
        // Update moves the highlight to eraseButtons at the controller index, which happens unless
        // the scheme is MouseAndKeyboard.
        inputScript.SetMenuActive(2, 1, 0);
        menuActive = true;

        //Make cancel the default
        EventSystem.current.SetSelectedGameObject(GameObject.Find("eraseNo"));
    }

	public virtual void Main () {}
}
