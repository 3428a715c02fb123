/*
 * Runs the level intro: at Start it turns off the player's movement, animator and gun scripts,
 * saves and clears the four gun-mode flags, puts the player playerOffset to the left of the
 * startTrigger object, and locks the camera on a point offset vertically from that trigger. Each
 * FixedUpdate then walks the player right until animationStop is called, which startTriggerScript
 * does when the player reaches the trigger. animationStop turns the three scripts back on,
 * restores the saved flags and unlocks the camera, so Start must have run first or the saved state
 * and references are missing.
 */
using UnityEngine;

[System.Serializable]
public class startScript : MonoBehaviour {
    public bool disableOthers; 
    float sTimer;
    float animateTime;
    public float doorOpenTime; 
    public float doorCloseTime;
    public float charSpeed;
    public float playerOffset;

    bool melterStatus;
    bool airStatus;
    bool shooterStatus;
    bool vacuumStatus;

    bool stoped;
    bool doorOpened;

    protected GameObject playerPos; 
    protected GameObject mainCamera;
    protected GameObject startTriggerObj;
    public NonPhysicsPlayerTester playerControl;
    public animatorScript MeltermanAnimator;
    public Gun GunScript;

    public void  Start (){
        playerPos = GameObject.Find("Player");
        // The four flags are read before they are cleared so animationStop can restore the gun
        // exactly as the level set it up.
        melterStatus = ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).melterEnabled;
        airStatus = ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).airEnabled;
        vacuumStatus = ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).vacuumEnabled;
        shooterStatus = ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).shooterEnabled;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).melterEnabled = false;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).airEnabled = false;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).vacuumEnabled = false;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).shooterEnabled = false; 
        playerControl = (NonPhysicsPlayerTester)playerPos.GetComponent(typeof(NonPhysicsPlayerTester));
        MeltermanAnimator = (animatorScript)playerPos.GetComponentInChildren(typeof(animatorScript));
        GunScript = (Gun)playerPos.GetComponentInChildren(typeof(Gun));
        playerControl.enabled = false;
        MeltermanAnimator.enabled = false;
        GunScript.enabled = false;
        
        mainCamera = GameObject.Find("Camera");
        startTriggerObj = GameObject.Find("startTrigger");

        float startX = startTriggerObj.transform.position.x;
        // The camera target is the trigger position shifted by the camera script's centerOffset,
        // and it keeps the camera's own z so the view depth stays the same.
        float startY = startTriggerObj.transform.position.y + ((mainCameraScript)mainCamera.GetComponent(typeof(mainCameraScript))).centerOffset;


        Vector3 startPoint = new Vector3(startX, startY, mainCamera.transform.position.z);


        float playerStartX = startTriggerObj.transform.position.x - playerOffset;
        float playerStartY = startTriggerObj.transform.position.y;
        //we need vector 3, z axis doesnt matter, we just give sake of z axis of the playerPos

        Vector3 playerStartingPoint = new Vector3(playerStartX, playerStartY, playerPos.transform.position.z);


        float totalDistance = Vector3.Distance(startPoint, playerStartingPoint);

        // Half the straight-line distance from the camera point to the player start, divided by
        // charSpeed; a distance of 6 with charSpeed 3 gives 1.
        animateTime = totalDistance /  2 / charSpeed;


        sTimer = 0;
        disableOthers = true;
        stoped = false;
        doorOpened = false;

        Component cameraScript = mainCamera.GetComponent("mainCameraScript");
        // If the Camera object has no mainCameraScript, GetComponent returns null and this
        // SendMessage call throws.
        cameraScript.SendMessage("lockCamera", startPoint);
        
        playerPos.transform.position = playerStartingPoint;

        GameObject meltermanFront;


        meltermanFront = GameObject.Find("character");

        Animator meltermanFrontAnimator = (Animator)meltermanFront.GetComponent("Animator");
        // The Animator on the separate "character" object gets charSpeed as its Speed parameter
        // for the scripted walk.
        meltermanFrontAnimator.SetFloat("Speed", charSpeed);

    }



    public void  FixedUpdate (){
        doorOpenTime -= Time.deltaTime;
        doorCloseTime -= Time.deltaTime;

        sTimer += Time.deltaTime;


        GameObject doorObj = GameObject.Find("startDoor");
        Component doorbhvr = doorObj.GetComponent("DoorBehaviour");


        if (!stoped) {
            // The step is a fixed charSpeed/30 per physics step and is not scaled by
            // Time.deltaTime; at Unity's default 0.02 s fixed step, charSpeed 3 moves 0.1 per
            // step, or 5 units per second.
            playerPos.transform.position = new Vector3 ( (playerPos.transform.position.x + (charSpeed / 30.0f)) , playerPos.transform.position.y, playerPos.transform.position.z);
        }            
    }
    
            
    /// <summary>
    /// Setting stoped halts the walk in FixedUpdate before control is handed back to the player.
    /// </summary>
    public void  animationStop (){
        stoped = true;
        playerControl.enabled = true;
        MeltermanAnimator.enabled = true;
        GunScript.enabled = true;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).melterEnabled = melterStatus;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).airEnabled = airStatus;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).vacuumEnabled = vacuumStatus;
        ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).shooterEnabled = shooterStatus; 


        Component cameraScript = mainCamera.GetComponent("mainCameraScript");
        // disableOthers is public and is true from Start until this point, so other scripts can
        // use it to tell whether the intro is still running.
        disableOthers = false;
        cameraScript.SendMessage("unlockCamera");

    }    
}
