using UnityEngine;

public class BackgroundScript : MonoBehaviour {

	/// <summary>
	/// Public so each background can override this default in the Inspector.
	/// </summary>
	public float tileSize = 5f;
	
	
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
