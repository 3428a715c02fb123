using UnityEngine;

[System.Serializable]
public class groundBrickColorScript : MonoBehaviour
{
	
	public float maxVal = 1;
	//maximum possible color value
	public float minVal = .4f;
	//minimum possible color value
	// Use this for initialization

	//picks random color values for a ground brick's uniform color
	public void Start ()
	{
		// One value goes into r, g and b, so each brick gets a grey shade between minVal and
		// maxVal; alpha is left as it was.
		float val = Random.Range (minVal, maxVal);
		// Color is a struct, so each edited copy must be assigned back to the renderer.
		Color redColor = gameObject.GetComponent<SpriteRenderer> ().color;
		redColor.r = val;
		gameObject.GetComponent<SpriteRenderer> ().color = redColor;
		Color greenColor = gameObject.GetComponent<SpriteRenderer> ().color;
		greenColor.g = val;
		gameObject.GetComponent<SpriteRenderer> ().color = greenColor;
		Color blueColor = gameObject.GetComponent<SpriteRenderer> ().color;
		blueColor.b = val;
		gameObject.GetComponent<SpriteRenderer> ().color = blueColor;
	}

	public void Update ()
	{
		
	}
}
