/*
 * While switchOn is set, a bullet-tagged collision destroys the bullet and this switch and sends
 * sendPositive as the signal.
 */
using UnityEngine;

[System.Serializable]
public class targetSwitch : Switchable {
    public virtual void  OnCollisionEnter2D ( Collision2D other   ){
    	if(other.gameObject.tag=="bullet" && switchOn){
    		//delete bullet
    		Destroy(other.gameObject);
    		//delete this
    		destroyThis();
    		//send signal
    		sendSignal(sendPositive);

    	}
    }
}
