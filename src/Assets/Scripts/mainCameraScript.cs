/*
 * Follows the player and runs full-screen fades by changing the alpha of the FadeObject sprite.
 * Start picks whether the MetaBalls layer is drawn by a child camera (Pro license) or by this
 * camera, snaps to the player and starts a fade-in when usingFades is set. Each fixed step eases
 * toward the player, records the mouse's world position and advances any fade. A finished fade-in
 * sets startReady and a finished fade-out sets endReady, which other scripts such as loadScript
 * poll through checkStart and checkEnd.
 */
using UnityEngine;

[System.Serializable]
public class mainCameraScript : MonoBehaviour {

	public bool usingFades = true;
	public float centerOffset;
	public float distance;
	public float xSpeed = 0.2f;
	public float ySpeed = 0.2f;
	public float fadeSpeed = 0.05f;
	public float fadeTimeStart = 1;
	private bool liquidOn;
	private float fadeTime;
	public float mouseX;
	public float mouseY;
	private bool fadeIn;
	private bool fadeOut;
	private GameObject liquidCamera;
	private bool locked;
	private GameObject startSeq;
	private float xDiff;
	private float yDiff;
	private SpriteRenderer fadeObject;
	private bool endReady;
	private bool startReady;
	public virtual void Awake (){
		// Resolved in Awake so it exists before any Start, including this class's own call to
		// startFadeIn.
		fadeObject = (SpriteRenderer)(GameObject.Find("FadeObject").GetComponent(typeof(SpriteRenderer)));
		fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, 0);
		liquidOn = Application.HasProLicense();
	}
	
	public virtual void Start (){
		startSeq = GameObject.Find ("startSeq");
		liquidCamera = transform.GetChild (0).gameObject;
		if (liquidOn) {
			// With Pro the mask keeps every layer except MetaBalls, which the child camera renders
			// instead; otherwise MetaBalls is added back to this camera's mask and the child
			// camera is switched off.
			GetComponent<Camera>().cullingMask = ~(1 << LayerMask.NameToLayer("MetaBalls"));
			liquidCamera.active = true;
		}
		else {
			GetComponent<Camera>().cullingMask |= (1 << LayerMask.NameToLayer("MetaBalls"));
			liquidCamera.active = false;
		}
		if (!(ObjectManager.go_player == null)){
			transform.position = new Vector3(ObjectManager.go_player.transform.position.x, transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, ObjectManager.go_player.transform.position.y, transform.position.z);
		}
		if (usingFades)
			startFadeIn ();
	}
	
	public virtual void FixedUpdate (){
		if (!(ObjectManager.go_player == null)) {
			if (!locked){
			 // Closes a fixed share of the gap each step: with xSpeed 0.2 and a gap of 10 it moves
			 // 2, then 1.6 of the remaining 8. centerOffset raises the vertical target.
			 xDiff = (ObjectManager.go_player.transform.position.x-transform.position.x);
			 yDiff = (ObjectManager.go_player.transform.position.y+centerOffset-transform.position.y);
			transform.position = new Vector3(transform.position.x+(xDiff*xSpeed), transform.position.y, transform.position.z);
			transform.position = new Vector3(transform.position.x, transform.position.y+(yDiff*ySpeed), transform.position.z);
			liquidCamera.transform.position = transform.position;
			}
			// Mouse coordinates keep updating while the camera is locked, as long as a player
			// exists.
			mouseX = Camera.main.ScreenToWorldPoint( Input.mousePosition ).x;
			mouseY = Camera.main.ScreenToWorldPoint( Input.mousePosition ).y;
		}
		if (fadeIn) {
			if (fadeTime > 0) {
				// fadeTime starts at 0, so the first fade begins at once; after any fade it is
				// reset to fadeTimeStart, delaying the next one.
				fadeTime -= Time.deltaTime;
			} else {
				// With fadeSpeed 0.05 the alpha needs about 20 fixed steps to fall from 1 to below
				// 0.
				fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, fadeObject.color.a - fadeSpeed);

				if (fadeObject.color.a < 0) {
					fadeIn = false;
					fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, 0);
					fadeTime = fadeTimeStart;
					startReady = true;
				}

			}
		}
		if (fadeOut) {
			if (fadeTime > 0) {
				fadeTime -= Time.deltaTime;
			} else {
				fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, fadeObject.color.a + fadeSpeed);

				// Alpha is clamped back to 1; endReady is never cleared here, so checkEnd stays
				// true afterwards.
				if (fadeObject.color.a > 1) {
					fadeOut = false;
					fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, 1);
					fadeTime = fadeTimeStart;
					endReady = true;
				}

			}
		}
	}
	public virtual void startFadeIn (){
		fadeIn = true;
		// A fade-in starts from fully opaque, and startFadeOut below starts from fully
		// transparent.
		fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, 1);
	}
	public virtual void startFadeOut (){
		fadeOut = true;
		fadeObject.color = new Color(fadeObject.color.r, fadeObject.color.g, fadeObject.color.b, 0);
	}
	public virtual void levelStart (){
		fadeTime = fadeTimeStart;
	}
	public virtual bool checkStart (){
		return startReady;
	}
	public virtual bool checkEnd (){
		return endReady;
	}
	/// <summary>
	/// Locking only stops the follow; fades and mouse tracking carry on.
	/// </summary>
	public virtual void lockCamera(){
		locked = true;
	}
	public virtual void unlockCamera(){
		locked = false;
	}
}
