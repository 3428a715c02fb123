/*
 * Runs a one-time scripted walk when the player enters this trigger. OnTriggerEnter2D switches off
 * every gun mode, the player's movement script and its animator, and asks the camera to lock in
 * place. FixedUpdate then counts down two door timers, opening and later closing the "startDoor"
 * door through handleSignal messages. It also pushes the player to the right until sTimer reaches
 * animateTime. animationStop hands control back once the walk is over.
 */
using UnityEngine;
using System;

[Serializable]
public class endScript : MonoBehaviour
{

    public bool disableOthers;
    private bool activeEnding;
    private float sTimer;
    private float animateTime;
    public float doorOpenTime;
    public float doorCloseTime;
    public float charSpeed;
    private bool melterStatus;
    private bool airStatus;
    private bool shooterStatus;
    private bool vacuumStatus;
    private bool stoped;
    private bool doorOpened;
    protected GameObject playerPos;
    protected GameObject mainCamera;
    public NonPhysicsPlayerTester playerControl;
    public animatorScript MeltermanAnimator;
    // Use this for initialization
    public virtual void Start()
    {
        activeEnding = false;
        sTimer = 0;
        // Forces disableOthers to true at start, whatever the Inspector holds; animationStop sets
        // it back to false.
        disableOthers = true;
        stoped = false;
        doorOpened = false;
    }

    /// <summary>
    /// Raises the trigger enter2 d event.
    /// </summary>
    /// <param name='other'>
    /// Other.
    /// </param>
    public virtual void OnTriggerEnter2D(Collider2D other)
    {

        // The activeEnding check makes the sequence start only once per object, even if the player
        // re-enters.
        if (other.gameObject.tag == "Player" && !activeEnding)
        {
            playerPos = GameObject.Find("Player");

            // Disable the melter
            ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).melterEnabled = false;
            ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).airEnabled = false;
            ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).vacuumEnabled = false;
            ((Gun)playerPos.GetComponentInChildren(typeof(Gun))).shooterEnabled = false;
            playerControl = ((NonPhysicsPlayerTester) playerPos.GetComponent(typeof(NonPhysicsPlayerTester)));
            MeltermanAnimator = (animatorScript)playerPos.GetComponentInChildren(typeof(animatorScript));
            playerControl.enabled = false;
            MeltermanAnimator.enabled = false;
            activeEnding = true;
            // The target point is 12 units right of and 1 unit below this trigger.
            Vector3 movetoPos = new Vector3(transform.position.x+12, transform.position.y-1,transform.position.z);
            // Walk duration is half the distance to the target divided by charSpeed, e.g. distance
            // 12 and charSpeed 3 give 12 / 2 / 3 = 2 seconds.
            animateTime = Vector3.Distance(movetoPos, playerPos.transform.position) /2 / charSpeed;
            mainCamera = GameObject.Find("Camera");
            MonoBehaviour cameraScript = ((MonoBehaviour)mainCamera.GetComponent("mainCameraScript"));
            // Sends lockCamera with the camera's current position so the view stays put during the
            // walk.
            cameraScript.SendMessage("lockCamera", cameraScript.transform.position);

            // Get the melterman animation
            GameObject melter = GameObject.Find("MelterManFinal");
            Animator anim = ((Animator)melter.GetComponent("Animator"));
            anim.SetFloat("Speed", charSpeed);


        }
    }

    public virtual void FixedUpdate()
    {


        if (activeEnding)
        {
            // Both door timers start from their Inspector values and count down only after the
            // ending has begun.
            doorOpenTime -= Time.deltaTime;
            doorCloseTime -= Time.deltaTime;
            sTimer += Time.deltaTime;
            GameObject door = GameObject.Find("startDoor");
            Component doorBehaviour = door.GetComponent("DoorBehaviour");

            if (doorOpenTime <= 0 && !doorOpened)
            {
                // doorOpened keeps the open signal from being sent every step after doorOpenTime
                // runs out.
                doorBehaviour.SendMessage("handleSignal", true);
                doorOpened = true;
            }

            // Closing needs the door to be open already, so the close signal is sent only after
            // the open signal has gone out.
            if (doorCloseTime <= 0 && doorOpened)
            {
                doorBehaviour.SendMessage("handleSignal", false);
                doorOpened = false;
            }

            if (sTimer >= animateTime && !stoped)
            {
                animationStop();
                stoped = true;
            } 
            else if(!stoped)
            {
                // The player moves a fixed charSpeed / 30 per physics step, not scaled by
                // deltaTime, e.g. charSpeed 3 gives 0.1 units per step.
                playerPos.transform.position = new Vector3(playerPos.transform.position.x + charSpeed / 30 ,  playerPos.transform.position.y, playerPos.transform.position.z);
            }


        }
    }

    /// <summary>
    /// Called once by FixedUpdate when the walk time is up; the stoped flag keeps it from running
    /// again.
    /// </summary>
    public virtual void animationStop()
    {

        // Stop the animation
        playerControl.enabled = true;
        MeltermanAnimator.enabled = true;
        disableOthers = false;

    }



}
