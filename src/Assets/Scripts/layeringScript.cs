/*
 * Sets the object's z position once at start from its layeringNames value: grafitti goes to 3,
 * lights to 2 and fadeout to -1, while any other value keeps the current depth.
 */
using UnityEngine;

[System.Serializable]
public class layeringScript : MonoBehaviour
{
	
	public layeringNames layeringName;

	// Use this for initialization
	public void Start ()
	{
		if (layeringName == layeringNames.grafitti) {
			this.transform.position = new Vector3 (transform.position.x, transform.position.y, 3);
		} else if (layeringName == layeringNames.lights) {
			this.transform.position = new Vector3 (transform.position.x, transform.position.y, 2);
		} else if (layeringName == layeringNames.fadeout) {
			this.transform.position = new Vector3 (transform.position.x, transform.position.y, -1);
		}
	}

	public void Update ()
	{
	
	}
}
