/*
 * Ends the intro: the first Player-tagged collider that enters this trigger after the first frame
 * unlocks the camera and calls animationStop on startSeq's startScript, and activeStart then keeps
 * it from firing again.
 */
using UnityEngine;

[System.Serializable]
public class startTriggerScript : MonoBehaviour {
    bool activeStart;
    int frame;

    public void  Start (){
        activeStart = true;
    }
    
    public void  Update (){
        frame++;
        if (frame == 1) activeStart = false;
    }
    public void  OnTriggerEnter2D ( Collider2D other   ){
        if ((other.gameObject.tag == "Player") && (!activeStart)) {
            ((mainCameraScript)GameObject.Find("Camera").GetComponent(typeof(mainCameraScript))).SendMessage("unlockCamera");

            ((startScript)GameObject.Find("startSeq").GetComponent(typeof(startScript))).animationStop();

            activeStart = true;

        }

    }
}
