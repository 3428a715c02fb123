/*
 * A pressure switch that sends sendPositive for each physics step in which something presses it
 * and the opposite otherwise, updating its sprite to match. OnTriggerStay2D sets the pressure flag
 * for any collider without an excluded tag, and checkSend consumes and clears it in the next
 * FixedUpdate. The switch therefore releases on the first step without contact.
 */
using UnityEngine;

[System.Serializable]
public class onOffSwitch : Switchable {
	public Sprite onSprite;
	public Sprite offSprite;
	public bool startOn;
	private bool switchPressureOn;
	public virtual void Start (){
		setSprite (startOn);
		
		sendSignal( startOn );
	}
	public virtual void FixedUpdate (){
		checkSend ();
	}
	public virtual void OnTriggerStay2D ( Collider2D coll){
		// These tags never count as pressing the switch.
		if(coll.gameObject.tag != "stationary" && coll.gameObject.tag != "air" && coll.gameObject.tag != "sucker" && coll.gameObject.tag != "Melter" && coll.gameObject.tag != "hotWall"){
			switchPressureOn = true;
		}
	}
	public virtual void setSprite ( bool state ){
		// The sprite changes only while switchOn, inherited from Switchable, is true.
		if (switchOn) {
			if (state) {
                ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = onSprite;
			} else {
                ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = offSprite;
			}
		}
	}
	public virtual void checkSend (){
		if (switchPressureOn) {
			setSprite (sendPositive);
			sendSignal (sendPositive);
			switchPressureOn = false;
		} else {
			setSprite (!sendPositive);
			sendSignal (!sendPositive);
		}
	}
}
