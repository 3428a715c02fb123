/*
 * Spawns goo particles from a faucet while it is switched on, one per timeGap seconds of
 * fixed-step time, placed ahead of it along its z rotation and pushed with startForce.
 * handleSignal, reached through active and deactive, switches it on or off. Each FixedUpdate asks
 * checkForFire, which box-casts ahead for blockers on non-"R" types, checks the remaining goo and
 * sets the child light. Limited supplies count down and, if repeating, refill after a downtime;
 * Start must run first to scale downtime and store the reset values.
 */
using UnityEngine;

[System.Serializable]
public class gooGenerator : MonoBehaviour, ActiveObject
{
	public bool faucetOn;
	public bool faucetRunning = true;
	public object startTime;
	private double gap;
	private float spawnDistance = 0.3f;

	public double timeGap = 0.2f;
	public GameObject goo;
	public string gooType = "R";
	public float startForce;
	/// <summary>
	/// Values of 1000 or more never decrease, so the faucet never runs dry; below 1000, each
	/// emitted particle costs one.
	/// </summary>
	public int gooAmount = 1000;
	int gooReset;
	public bool repeating;
	public float downtime = 10;
	float downtimeReset;
	private GameObject newParticle;
	private float angle;
	private switchLightScript switchLightObj;
	public Sprite blueFaucet;
	public Sprite redFaucet;

	// Start is called before the first frame update
	public void Start ()
	{
		gap = timeGap;
		// Downtime becomes a count of FixedUpdate calls, decremented once per call while the
		// faucet is empty; for example, 10 becomes 300.
		downtime = downtime * 30;
		downtimeReset = downtime;
		gooReset = gooAmount;

		switchLightObj = (switchLightScript)gameObject.GetComponentInChildren (typeof(switchLightScript));
		if (switchLightObj != null)
			switchLightObj.setLight (faucetOn);

		if (gooType == "R")
			GetComponent<SpriteRenderer> ().sprite = redFaucet;
		else
			GetComponent<SpriteRenderer> ().sprite = blueFaucet;
	}

	public void handleSignal (bool signalType)
	{
		faucetOn = signalType;
		faucetRunning = faucetOn;
		if (switchLightObj != null) {
			switchLightObj.setLight (faucetOn && checkForFire ());
		}
	}

	public bool active () { handleSignal (true); return faucetOn; }
	public bool deactive () { handleSignal (false); return faucetOn; }

	public void FixedUpdate ()
	{
		if (faucetOn) {
			angle = this.transform.rotation.eulerAngles.z * Mathf.PI / 180; 
			bool faucetReady = checkForFire ();
			// gap keeps falling while the faucet is blocked, so a particle is emitted on the same
			// step that checkForFire first passes again.
			if (gap <= 0) {
				if (faucetReady) {
					gap = timeGap;

					// Example: a z rotation of 90 and a scale of 2 give an angle of pi/2 and a
					// spawn point 0.6 units above the faucet.
					newParticle = (GameObject)Instantiate (goo, new Vector3 (transform.position.x + Mathf.Cos (angle) * (spawnDistance * transform.localScale.x), transform.position.y + Mathf.Sin (angle) * (spawnDistance * transform.localScale.y), 0), Quaternion.identity);
					DynamicParticle newDynamicParticle = (DynamicParticle)newParticle.gameObject.GetComponent ("DynamicParticle");
					newDynamicParticle.setType (gooType); 
					newDynamicParticle.setScaleUp ();

					newParticle.GetComponent<Rigidbody2D> ().AddForce (new Vector2 (Mathf.Cos (angle) * startForce, Mathf.Sin (angle) * startForce));

					faucetRunning = true;
					if (gooAmount < 1000)
						gooAmount -= 1;
				}
			}
			if (gooAmount == 0) {
				faucetRunning = false;

				// Only a repeating faucet counts down; a non-repeating one with positive downtime
				// stays empty.
				if (!(downtime <= 0) && repeating) {
					if (switchLightObj != null)
						switchLightObj.setLight (false);
					downtime -= 1;
				}
				if (downtime <= 0) {
					gooAmount = gooReset;
					downtime = downtimeReset;
					if (switchLightObj != null)
						switchLightObj.setLight (true);
						
				}
			}
			if (!faucetReady)
				faucetRunning = false;
			gap -= Time.fixedDeltaTime;
		}
	}



	/// <summary>
	/// Uses the angle stored by the last FixedUpdate, which stays 0 until the faucet has run while
	/// switched on.
	/// </summary>
	public bool checkForFire ()
	{
		Vector2 size = new Vector2 (0.2f, 0.2f);
		float castDistance = 0.5f;
		Vector2 origin = new Vector2 (transform.position.x, transform.position.y);
		Vector2 direction = new Vector2 (Mathf.Cos (angle), Mathf.Sin (angle));

		RaycastHit2D[] checks = Physics2D.BoxCastAll (origin, size, 0, direction, castDistance);

		Debug.DrawRay (origin, direction, Color.red, 0.5f);

		if (gooType != "R") {
			for (int i = 0; i < checks.Length; i++) {
				if (checks [i].transform.gameObject.tag == "bullet" || checks [i].transform.gameObject.tag == "meltable" || checks [i].transform.gameObject.tag == "stationary" || checks [i].transform.gameObject.tag == "Player") {
					if (switchLightObj != null)
						switchLightObj.setLight (false);
					return false;
				}
			}
		}
		if (gooAmount > 0) {
			if (switchLightObj != null)
				switchLightObj.setLight (true);
			return true;
		} else {
			if (switchLightObj != null)
				switchLightObj.setLight (false);
			return false;
		}
	}
}
