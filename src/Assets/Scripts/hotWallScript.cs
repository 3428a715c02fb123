using UnityEngine;

[System.Serializable]
public class hotWallScript : MonoBehaviour
{

	// Use this for initialization
	public void Start ()
	{
	
	}

	public void Update ()
	{
	
	}

	//melts bricks and meltable gameobjects that come into contact with it
	public void OnCollisionEnter2D (Collision2D coll)
	{
		// Bullets and bricks melt through BrickBehaviour, while meltable objects die through
		// MeltableSprite.
		if (coll.gameObject.tag == "bullet" || coll.gameObject.tag == "brick")
		{
			((BrickBehaviour)coll.gameObject.GetComponent(typeof(BrickBehaviour))).MeltBrick();
		} else if (coll.gameObject.tag == "meltable") {
			((MeltableSprite)coll.gameObject.GetComponent (typeof(MeltableSprite))).die ();
		} 
	}
}
