using System;
using UnityEngine;

//General script for rotating objects. 
[System.Serializable]
public class rotationScript : MonoBehaviour
{
    public bool rotateOn; //Checks to see if the object is rotating
    public float speed; //How fast the object will rotate
    private switchLightScript switchLightObj; //The object turned on when the obj is on
    private GameObject switchLightGameObj;
    
    //initial states
    public rotationScript()
    {
        rotateOn = true;
        speed = 1f;
    }

    public virtual void Start()
    {
        switchLightObj = (switchLightScript)gameObject.GetComponentInChildren(typeof(switchLightScript));
        if(switchLightObj != null)
        {
            switchLightObj.setLight(rotateOn);
            // The light is taken as the first child, not necessarily the object holding
            // switchLightScript.
            switchLightGameObj = transform.GetChild(0).gameObject;
        }
    }

    public virtual void handleSignal(bool signalType)
    {
        rotateOn = signalType;
        if(switchLightObj != null)
            switchLightObj.setLight(rotateOn);
    }

    public virtual void Update()
    {
        //Rotate if set to true       
        if(rotateOn == true)
        {
            //set our new rotation
            Quaternion rotationTemp = this.transform.rotation;
            Vector3 eulerTemp = rotationTemp.eulerAngles;
            // speed is added in degrees once per frame, not scaled by deltaTime, so the turn rate
            // follows the frame rate; e.g. speed 1 at 60 fps gives 60 degrees a second.
            eulerTemp.z = transform.rotation.eulerAngles.z + speed;
            rotationTemp.eulerAngles = eulerTemp;
            transform.rotation = rotationTemp;
            
            //Fix the switch light
            if(switchLightGameObj != null)
            {
                // The child's world z is forced back to 0 every frame so the light stays upright
                // while the parent spins.
                int stop = 0; //We want him to stop spinning!
                Quaternion lightRotationTemp = switchLightGameObj.transform.rotation;
                Vector3 lightEulerTemp = lightRotationTemp.eulerAngles;
                lightEulerTemp.z = stop;
                lightRotationTemp.eulerAngles = lightEulerTemp;
                switchLightGameObj.transform.rotation = lightRotationTemp; 
            }
        }
    }
    
    //Adjust velocity of object that hits our moving platform
    public virtual void OnCollisionStay2D(Collision2D other)
    {
        Rigidbody2D otherRigidbody2D = ((Rigidbody2D)other.gameObject.GetComponent(typeof(Rigidbody2D)));
        if(rotateOn == true && otherRigidbody2D != null && other.gameObject.tag != "Player" && other.gameObject.tag != "stationary") //Shouldn't be a stationary type
        {
            Vector2 opp = new Vector2(-speed / 10, 0);
            // Pushes x velocity by -speed/10 each contact step until its size reaches speed; e.g.
            // speed 5 adds -0.5 per step up to 5.
            if(Mathf.Abs(otherRigidbody2D.velocity.x) < Mathf.Abs(-speed))
            {
                float val = otherRigidbody2D.velocity.x + (-speed / 10);
                var tempVelocity = otherRigidbody2D.velocity;
                tempVelocity.x = val;
                otherRigidbody2D.velocity = tempVelocity;
            }
        }
    }
	public virtual void Main () {}
}
