using UnityEngine;

[System.Serializable]
public class suckerScript : MonoBehaviour {

    public void  OnTriggerEnter2D ( Collider2D other   ){
    	if(((Component) other).gameObject.tag == "DynamicParticle"){
    		DynamicParticle particle = (DynamicParticle)((Component) other).gameObject.GetComponent("DynamicParticle");
    		particle.Sucked();
    	}
    }
}
