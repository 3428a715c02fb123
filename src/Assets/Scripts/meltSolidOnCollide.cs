/*
 * When this object's CharacterController hits a collider with a kinematic rigidbody, that body is
 * made non-kinematic so physics moves it, and each hit's collider type is logged.
 */
using UnityEngine;

[System.Serializable]
public class meltSolidOnCollide : MonoBehaviour {
	public virtual void Start (){
	    
	}
	public virtual void Update (){
		
	}
	public virtual void OnControllerColliderHit (ControllerColliderHit hit){
		Debug.Log(hit.collider.GetType());
		if(hit.collider.GetComponent<Rigidbody>() != null){
		if(hit.collider.GetComponent<Rigidbody>().isKinematic){
			hit.collider.GetComponent<Rigidbody>().isKinematic = false;
		}
		}
	}
}
