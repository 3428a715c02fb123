/*
 * Switches a child indicator between on and off sprites, and at Start cancels out its parent's
 * scale.
 */
using UnityEngine;

[System.Serializable]
public class switchLightScript : MonoBehaviour {
    public Sprite onLight;
    public Sprite offLight;

    public void  Start (){
    	// Dividing 0.4 by the parent's scale fixes the light's effective size: a parent x scale of
    	// 2 gives a local x of 0.2, and 2 × 0.2 = 0.4.
    	float scaleX = 0.4f / transform.parent.transform.localScale.x;
		transform.localScale = new Vector3(scaleX, transform.localScale.y, transform.localScale.z);
		float scaleY = 0.4f / transform.parent.transform.localScale.y;
		transform.localScale = new Vector3(scaleX, scaleY, transform.localScale.z);
    }
    
    public void  setLight ( bool status   ){
    	if(status)
     	 ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = onLight;
        else
         ((SpriteRenderer)gameObject.GetComponent(typeof(SpriteRenderer))).sprite = offLight;
    }
}
