using System;
using UnityEngine;

[System.Serializable]
public class startDoorScript : MonoBehaviour
{
    public bool startingDoor; //If the door is where the player spawns
    public bool doorActive; //If the exit door is the one the player goes through to end the level
    private bool melterStatus; //The status of the melter
    private bool airStatus; //The status of the air
    private bool shooterStatus; //The status of the Shooter
    private bool vacuumStatus; //The status of the Vacuum
    private bool stoped; //To prevent use from double triggering player stop move 
    private bool doorOpened = false;
    private bool readyToStart = true; //Check if all stuff has been done before moving player closed
    public bool levelEnded = false; //Prevents rounding falsely triggering this
    
    
    // Variable for camera pan 
    private float stopThreshold = .2f;

    //For the beggining door
    public virtual void CustomStart()
    {
        // This only runs on the starting door, when the level-start flag is 1 and saves are in
        // use. A respawn skips it.
        if (startingDoor && (ProgressAndPrefs.getLevelStart() == 1) && ObjectManager.scr_playerHealth.useSaves)
        {
            //First level start instead of a respawn
            
            //Save the curr status of the stuff we aren't restarting
            melterStatus = ObjectManager.scr_gun.melterEnabled;
            airStatus = ObjectManager.scr_gun.airEnabled;
            vacuumStatus = ObjectManager.scr_gun.vacuumEnabled;
            shooterStatus = ObjectManager.scr_gun.shooterEnabled;
 
            //Disable characters actions until cut scene is done
            disablePlayer();
            
            //Get the first level door position
            Vector3 levelStartPosDoor = transform.position;
            // z is zeroed so the player is placed on the z = 0 plane rather than at the door's
            // depth.
            levelStartPosDoor.z = 0;

            //Start the camera cut scene 
            ObjectManager.scr_camera.levelStart();

            //Player climbing out of door
            ObjectManager.go_player.transform.position = levelStartPosDoor;

            
            //Making sure we've finished level start
            readyToStart = false;

            //Update and save level start
            ProgressAndPrefs.SaveGame(1);
        }
    }

    public virtual void Update()
    {
       //Start the game up if we are ready...
        if (startingDoor && ObjectManager.scr_camera.checkStart() && !readyToStart)
        {
            // readyToStart is reset before startLevel, so control is handed back only once.
            readyToStart = true;

            //Start  level if we were going to or wait until it's done
            startLevel();
        }
                
        // This check runs on every instance of this script, whatever door it is, on each frame
        // that checkEnd is true.
        if (ObjectManager.scr_camera.checkEnd())
            ((levelEnderScript)GameObject.Find("levelEnder").GetComponent(typeof(levelEnderScript))).endLevel();
    }

    public virtual void OnTriggerEnter2D(Collider2D col)
    {
        //For the last door
        if (startingDoor == false && doorActive && col.tag == "Player" && !levelEnded)
        {
            ObjectManager.scr_sound.mm_completeSound(); //You REALLY DID IT RIGHT..good job!
            // levelEnded stops repeated trigger entries from playing the sound and saving again.
            levelEnded = true; //The round has ended
            
            //Fade camera out and disable player
            ObjectManager.scr_camera.startFadeOut();
            disablePlayer();
            
            //Save all the goals and then stop the font flickering
            ObjectManager.scr_levelGoals.saveEnd();
          
            //Start of new level - don't use the end player position
            ProgressAndPrefs.setLevelStart(1);   
        }
    }

    public virtual void startLevel()
    {
		//Give control back to the player
		ObjectManager.scr_playerMovement.isControllable = true;
        ObjectManager.scr_playerAnim.animActive = true;

        //Enable gun controls and colors
        ObjectManager.scr_gun.enabled = true;
        ObjectManager.scr_gun.melterEnabled = melterStatus;
        ObjectManager.scr_gun.airEnabled = airStatus;
        ObjectManager.scr_gun.vacuumEnabled = vacuumStatus;
        ObjectManager.scr_gun.shooterEnabled = shooterStatus;
    }

    public virtual void disablePlayer()
    {
        //Disable player camera controls and inputs
        ObjectManager.scr_playerMovement.isControllable = false;

        //Disable all gun settings
        ObjectManager.scr_gun.RemoveAll();
        // RemoveAll runs first, then every gun mode is turned off. CustomStart saved these flags
        // beforehand so they can be restored.
        ObjectManager.scr_gun.melterEnabled = false;
        ObjectManager.scr_gun.airEnabled = false;
        ObjectManager.scr_gun.vacuumEnabled = false;
        ObjectManager.scr_gun.shooterEnabled = false;

        //Stop player, walk animations, and make non-active
        ObjectManager.scr_playerMovement.StopPlayer();
        ObjectManager.scr_playerAnim.animActive = false;
    }

	//Main method
	public virtual void Main () {}

}
