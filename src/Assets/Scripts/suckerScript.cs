/*
 * Calls Sucked on any DynamicParticle-tagged object that enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class suckerScript : MonoBehaviour {

    public void  OnTriggerEnter2D ( Collider2D other   ){
    	if(other.gameObject.tag == "DynamicParticle"){
    		DynamicParticle particle = (DynamicParticle)other.gameObject.GetComponent("DynamicParticle");
    		particle.Sucked();
    	}
    }
}
