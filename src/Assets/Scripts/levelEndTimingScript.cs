/*
 * Shows an end-of-level star after a delay: Start hides the Image and Animator, finds the sound
 * controller and level ender by object name, and starts a wait of timing seconds. StartTimer only
 * stores the star index, which is read when the wait ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class levelEndTimingScript : MonoBehaviour
{
	public float timing;
	Image imageScript;
	Animator animator;
	levelEnderScript levelEnder;
	int imageIndex;
	bool startTimerBool;
	SoundController sound;

	// Use this for initialization
	public void Start ()
	{
		sound = (SoundController)GameObject.Find ("SoundControllerObj").GetComponent (typeof(SoundController));
		imageScript = (Image)GetComponent (typeof(Image));
		animator = (Animator)GetComponent (typeof(Animator));
		imageScript.enabled = false;
		animator.enabled = false;
		startTimerBool = false;
		levelEnder = (levelEnderScript)GameObject.Find ("levelEnder").GetComponent (typeof(levelEnderScript));
		StartCoroutine (WaitForRealSeconds (timing));
	}

	public void StartTimer (int i)
	{
		imageIndex = i;
		startTimerBool = true;
	}

	public IEnumerator WaitForRealSeconds (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		imageScript.enabled = true;
		animator.enabled = true;
		enabled = false;
		// 2 plays the gold animation with a sound, and 1 plays the blue one with the level ender's
		// second sprite; other indexes play no named animation.
		if (imageIndex == 2) {
			animator.Play ("goldStarAnim");
			sound.mm_dingSound ();
		} else if (imageIndex == 1) {
			animator.Play ("blueStarAnim");
			imageScript.overrideSprite = levelEnder.starSprite [1];
		}

	}
}
