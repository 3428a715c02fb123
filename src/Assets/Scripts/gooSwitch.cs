using UnityEngine;

[System.Serializable]
public class gooSwitch : Switchable
{
	
	public int gooCount;
	public int activePoint;
	public TextMesh countText;
	// Use this for initialization



	public void Start ()
	{
		gooCount = 0;
		// The label shows how many more particles are needed, e.g. activePoint 5 after 2 hits
		// shows 3.
		countText.text = (activePoint - gooCount).ToString();
	}


	//sends a signal when a certain amount of goo is touching it

	public void OnCollisionEnter2D (Collision2D coll)
	{

		if (coll.gameObject.tag == "DynamicParticle") {
			Destroy (coll.gameObject);
			gooCount ++;
			countText.text = (activePoint - gooCount).ToString();
			// Checked with >= so the signal still fires on the first particle if activePoint is
			// zero or negative.
			if (gooCount >= activePoint) {
				sendSignal (sendPositive);
				destroyThis ();
			}
		}
	}
}
