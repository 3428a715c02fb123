/*
 * Erases all saved PlayerPrefs data as soon as this object starts.
 */
using UnityEngine;

[System.Serializable]
public class memClearScript : MonoBehaviour {
	public virtual void Start (){
		PlayerPrefs.DeleteAll();
	}
	public virtual void Update (){
		
	}
}
