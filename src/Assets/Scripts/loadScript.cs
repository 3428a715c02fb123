/*
 * Changes scenes behind a camera fade-out. load fades the music, starts the fade and, with a Pro
 * license, begins an async load that is held back from activating. FixedUpdate waits until the
 * camera reports the fade finished, counts down loadingTimer, and then activates the loaded scene
 * or loads synchronously. OnGUI covers the screen with uiObjects[0] during that wait when
 * requested.
 */
using UnityEngine;

[System.Serializable]
public class loadScript : MonoBehaviour {
	public Texture[] uiObjects;
	public float loadingTimer = 3f;
	private GameObject cameraObj;
	private SoundController soundScript;
	private mainCameraScript cameraScript;
	private bool loading;
	private int progressint;
	private AsyncOperation loadingAsync;
	private bool proVersion;
	
	private int levelToLoad;
	private bool displayLoading;
	// Use this for initialization
	public virtual void Start () {
		proVersion = Application.HasProLicense();
		loading = false;
		cameraObj = GameObject.Find("Camera");
		cameraScript = (mainCameraScript)cameraObj.GetComponent(typeof(mainCameraScript));
		soundScript = (SoundController)GameObject.Find ("SoundControllerObj").GetComponent(typeof(SoundController));
	}
	public virtual bool isLoading (){
		return loading;
	}
	public virtual void load (int inputLevel, int levelStart, bool displayScreen){
		// FixedUpdate does not run at time scale 0, so a paused game would never finish the fade
		// or the countdown.
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
		soundScript.musicFadeOut();
		loading = true;
		levelToLoad = inputLevel;
		displayLoading = displayScreen;
		ProgressAndPrefs.setLevelStart(levelStart);
		// Moves this object to the camera's x and y, keeping its own z.
		transform.position = new Vector3(cameraObj.transform.position.x, transform.position.y, transform.position.z);
		transform.position = new Vector3(transform.position.x, cameraObj.transform.position.y, transform.position.z);
		cameraScript.startFadeOut();
		// Indices past the scene count fall back to scene 2; without Pro that load happens at
		// once, skipping the fade wait.
		if (inputLevel < Application.levelCount) {
			if (proVersion) {
				loadingAsync = Application.LoadLevelAsync (inputLevel);
				loadingAsync.allowSceneActivation = false;
			}
		} else {
			if (proVersion) {
				loadingAsync = Application.LoadLevelAsync (2);
				loadingAsync.allowSceneActivation = false;
			} else {
				Application.LoadLevel (2);
			}
		}
	}
	public virtual void FixedUpdate (){
		if(loading){
			if(cameraScript.checkEnd()){
				// Counts down in fixed steps once the fade ends; it is never reset, so each
				// instance waits once.
				if(loadingTimer > 0){
						loadingTimer -= Time.fixedDeltaTime;
				}else{
					if(proVersion){
						loadingAsync.allowSceneActivation = true;
					}else{
						Application.LoadLevel(levelToLoad);
					}
				}
			}
		}
	}
	public virtual void OnGUI (){
		if(loading){
			if(cameraScript.checkEnd()){
				if(displayLoading){
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),uiObjects[0]);
					// A lower GUI.depth draws on top of other OnGUI output.
					GUI.depth = -5;
				}
				
				
			}
		}
	}
}
