using UnityEngine;

[System.Serializable]
public class hangingLightsScript : MonoBehaviour
{

    public bool fading; //Toggles fading in the inspector
    public bool randomFade; //Should the light fade at a random speed?
    public float fastestFadeTiming = .1f; //The fastest the light can fade
    public float slowestFadeTiming = .001f; //The slowest the light can fade
    private float bulbOneFade, bulbTwoFade, bulbThreeFade; //Holds values that will determine the speed of the fade in / out process
    private bool bulbOneFadeUp, bulbTwoFadeUp, bulbThreeFadeUp; //Determines if the bulb should be fading in or out

    public bool flickering; //Should the light flicker? Set in the inspector.
    public float fastestFlickerTiming = .1f; //The fastest the light can flicker

    public GameObject bulbOne;
    public GameObject bulbTwo;
    public GameObject bulbThree;

    // Use this for initialization
    public void Start ()
    {
		// No braces on this if: speeds are only set when fading is on, and otherwise stay 0.
		if (fading)
			if (randomFade) {
            		//Randomizes timing
	            bulbOneFade = Random.Range(slowestFadeTiming, fastestFadeTiming);
	            // Each bulb gets its own speed between slowest and fastest, e.g. 0.001 to 0.1
	            // alpha per frame.
	            bulbTwoFade = Random.Range(slowestFadeTiming, fastestFadeTiming);
	            bulbThreeFade = Random.Range(slowestFadeTiming, fastestFadeTiming);
            	} else {
	            //Synchronous timing
	            bulbOneFade = fastestFadeTiming;
	            // All bulbs share the fastest speed, so they pulse in step.
	            bulbTwoFade = fastestFadeTiming;
	            bulbThreeFade = fastestFadeTiming;
            	}
    }

    // Update is called once per frame
    public void Update ()
	{
        if (fading)
		{
			Color bulbOneColor = bulbOne.GetComponent<SpriteRenderer>().color;
			// Alpha changes by a fixed amount per frame, so the fade speed depends on frame rate.
			bulbOneColor.a += bulbOneFade;
			bulbOne.GetComponent<SpriteRenderer>().color = bulbOneColor;
			Color bulbTwoColor = bulbTwo.GetComponent<SpriteRenderer>().color;
			bulbTwoColor.a += bulbTwoFade;
			bulbTwo.GetComponent<SpriteRenderer>().color = bulbTwoColor;
			Color bulbThreeColor = bulbThree.GetComponent<SpriteRenderer>().color;
			bulbThreeColor.a += bulbThreeFade;
			bulbThree.GetComponent<SpriteRenderer>().color = bulbThreeColor;

			// Alpha can overshoot before the direction flips, e.g. 0.98 + 0.1 gives 1.08, which
			// then counts back down.
			if (bulbOne.GetComponent<SpriteRenderer>().color.a < 0 || bulbOne.GetComponent<SpriteRenderer>().color.a > 1)
				bulbOneFade *= -1;

			if (bulbTwo.GetComponent<SpriteRenderer>().color.a < 0 || bulbTwo.GetComponent<SpriteRenderer>().color.a > 1)
				bulbTwoFade *= -1;

			if (bulbThree.GetComponent<SpriteRenderer>().color.a < 0 || bulbThree.GetComponent<SpriteRenderer>().color.a > 1)
				bulbThreeFade *= -1;
		}

        if (flickering)
        {
            // fastestFlickerTiming is used as a per-frame chance for each bulb on its own; 0.1
            // means about one frame in ten.
            float chanceOne = Random.Range(0f, 1f);

            if (chanceOne < fastestFlickerTiming)
            {
                Color flickerOneColor = bulbOne.GetComponent<SpriteRenderer>().color;
                // The integer overload gives 0 or 1, so a flicker switches the bulb fully off or
                // fully on.
                flickerOneColor.a = Random.Range(0, 2);
                bulbOne.GetComponent<SpriteRenderer>().color = flickerOneColor;
            }

            chanceOne = Random.Range(0f, 1f);

            if (chanceOne < fastestFlickerTiming)
            {
                Color flickerTwoColor = bulbTwo.GetComponent<SpriteRenderer>().color;
                flickerTwoColor.a = Random.Range(0, 2);
                bulbTwo.GetComponent<SpriteRenderer>().color = flickerTwoColor;
            }

            chanceOne = Random.Range(0f, 1f);

            if (chanceOne < fastestFlickerTiming)
            {
                Color flickerThreeColor = bulbThree.GetComponent<SpriteRenderer>().color;
                flickerThreeColor.a = Random.Range(0, 2);
                bulbThree.GetComponent<SpriteRenderer>().color = flickerThreeColor;
            }
        }
    }
}
