/*
 * Shows the end-of-level results panel once endLevel has been called. Update polls the completion
 * flag and runs createDisplay a single time. createDisplay fills three goal rows (seconds, total
 * shots, white carried) with the achieved value, the three target values and animated stars built
 * by createStarArray, and dims any disabled goal as N/A. It then notifies the GameManager object.
 * Start must have run first, because createDisplay relies on the sound, goals and style references
 * it resolves.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class levelEnderScript : MonoBehaviour
{
    public Font font;
	private bool levelComplete;
	private GameObject gameManager;
	private LevelGoals levelGoalsScript;
	private object displayComplete;
	public string nextLevel;
	private GameObject load;
	public Texture background;
	public Texture[] starImages;
	public Sprite[] starSprite;
	private string[] levelButtons;
	private int menuIndex = 0;
	private bool gamepadSelectionCooldown;
	private float selectionCooldownTimer = 0.2f;
	private object originalSelectionCooldown;
	private SoundController soundScript;
	private GUIStyle style;
	public virtual void Start (){
		gameManager = GameObject.Find("GameManager");
		soundScript = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
		levelGoalsScript = (LevelGoals)GameObject.Find("LevelGoalsObj").GetComponent(typeof(LevelGoals));
		load = GameObject.Find ("loadingScreen");
		// Holds a boxed bool; Update unboxes it with a cast, which would throw on null, so it must
		// be set here before the first Update.
		displayComplete = false;
		style = new GUIStyle();
		style.font = font;
		// Scales the font from a 1920-wide reference, e.g. width 960 gives 45 * 960 / 1920 = 22.5,
		// truncated to 22.
		style.fontSize = (int)(45f * Screen.width / 1920f);
		style.normal.textColor = Color.white;
		style.alignment = TextAnchor.MiddleCenter;
		levelButtons = new string[3];
		levelButtons = new [] {"Next Level", "Retry", "Quit"};
	}
	public virtual void Update (){
		// createDisplay sets displayComplete at its end, so the panel is built once even though
		// Update keeps polling.
		if(levelComplete && (!(bool) ((displayComplete)))){
			createDisplay ();
		}
	}
	public virtual void createDisplay (){
		soundScript.musicFadeHalf ();
		// The panel is reached through the Canvas transform because GameObject.Find returns only
		// active objects, and the panel is switched on here.
		GameObject.Find("Canvas").transform.FindChild("levelEndPanel").gameObject.active = true;
		// index picks the row objects goalText0..2 and starImages0..2; textIndex numbers
		// nextGoalText fields three per row: 1-3, 4-6 and 7-9.
		int index = 0;
		int textIndex = 1;
		int star = 0;
		int buttonX = (Screen.width/10) *(Screen.height/10);
		int buttonWidth = Screen.width/10;
		int buttonHeight = Screen.height/10;
		int imageY = Screen.height - (Screen.height/10 * 4);
		int imageX = Screen.width - (Screen.width/10*2);
		int outputStar = 0;
		style.alignment = TextAnchor.MiddleCenter;
		style.alignment = TextAnchor.MiddleLeft;
		GameObject.Find ("Invoiceindex").GetComponent<Text>().text = LevelStrings.GetLevelNumber(Application.loadedLevel).ToString();
		Debug.Log ("'" + Application.loadedLevel.ToString() + "'");
		if (levelGoalsScript.secondsGoalsEnabled ){
			// Rounds to two decimals, e.g. 12.3456 * 100 = 1234.56, rounded to 1235, divided back
			// to 12.35.
			GameObject.Find ("goalText"+index).GetComponent<Text>().text = (Mathf.Round(levelGoalsScript.getSeconds()*100)/100) + (" Sec.");
			outputStar = levelGoalsScript.getSavedSecondsMedal();
			for (star = 0; star < 3; star++){
				GameObject.Find ("nextGoalText"+textIndex).GetComponent<Text>().text =levelGoalsScript.secondsGoals[star].ToString();
				++textIndex;
			}
				// Stars compare this run's medal with the stored best, so new stars can be told
				// apart from earlier ones.
				drawStars ("starImages"+index,  createStarArray (levelGoalsScript.getSecondsMedal (), levelGoalsScript.getSavedSecondsMedal ()));

		}else{
			// A disabled goal keeps its row but shows it at half alpha with N/A, and clears its
			// three target fields so old text does not show.
			Text label = GameObject.Find ("TimeLabel").GetComponent<Text>();
			label.color = new Color (label.color.r, label.color.g, label.color.b, 0.5f);
			Text goalText = GameObject.Find ("goalText"+index).GetComponent<Text>();
			goalText.color = new Color (goalText.color.r, goalText.color.g, goalText.color.b, 0.5f);
			GameObject.Find ("goalText"+index).GetComponent<Text>().text = "N/A";
			for (star = 0; star < 3; star++){
				GameObject.Find ("nextGoalText"+textIndex).GetComponent<Text>().text = string.Empty;
				++textIndex;
			}
		}
		// Both branches above advance textIndex to 4 anyway; setting it pins the second row to
		// fields 4-6.
		textIndex = 4;
		++index;
		if (levelGoalsScript.totalShotGoalsEnabled) {

			GameObject.Find ("goalText"+index).GetComponent<Text>().text = (levelGoalsScript.getTotalShot()).ToString();
			outputStar = levelGoalsScript.getTotalShotMedal();
			for (star = 0; star < 3; star++){
				GameObject.Find ("nextGoalText"+textIndex).GetComponent<Text>().text = levelGoalsScript.totalShotGoals[star].ToString();
				++textIndex;
			}
				drawStars ("starImages"+index,  createStarArray (levelGoalsScript.getTotalShotMedal (), levelGoalsScript.getSavedTotalShotMedal ()));

		}else{
			Text label = GameObject.Find ("TotalShotLabel").GetComponent<Text>();
			label.color = new Color (label.color.r, label.color.g, label.color.b, 0.5f);
			Text goalText = GameObject.Find ("goalText"+index).GetComponent<Text>();
			goalText.color = new Color (goalText.color.r, goalText.color.g, goalText.color.b, 0.5f);
			GameObject.Find ("goalText"+index).GetComponent<Text>().text ="N/A";
			for (star = 0; star < 3; star++){
				GameObject.Find ("nextGoalText"+textIndex).GetComponent<Text>().text = string.Empty;
				++textIndex;
			}
		}
		textIndex = 7;
		++index;
		if (levelGoalsScript.whiteCarryGoalsEnabled ){
			GameObject.Find ("goalText"+index).GetComponent<Text>().text =( levelGoalsScript.getWhiteCarried()).ToString();
			outputStar = levelGoalsScript.getWhiteCarriedMedal();
			for (star= 0; star < 3; star++){
				GameObject.Find ("nextGoalText"+textIndex).GetComponent<Text>().text = levelGoalsScript.whiteCarryGoals[star].ToString();
				++textIndex;
			}
				drawStars ("starImages"+index,  createStarArray (levelGoalsScript.getWhiteCarriedMedal (), levelGoalsScript.getSavedWhiteCarriedMedal ()));

		}else{
			Text label = GameObject.Find ("WhiteCarryLabel").GetComponent<Text>();
			label.color = new Color (label.color.r, label.color.g, label.color.b, 0.5f);
			Text goalText = GameObject.Find ("goalText"+index).GetComponent<Text>();
			goalText.color = new Color (goalText.color.r, goalText.color.g, goalText.color.b, 0.5f);
			GameObject.Find ("goalText"+index).GetComponent<Text>().text = "N/A";
			for (star = 0; star < 3; star++){
				GameObject.Find ("nextGoalText"+textIndex).GetComponent<Text>().text = string.Empty;
				++textIndex;
			}
		}
		textIndex = 10;
		++index;
		++index;
		// Sent only after every row is filled; SendMessage calls levelEnderFunction on the
		// GameManager's components.
		gameManager.SendMessage("levelEnderFunction");
		displayComplete = true;
	}
	/// <summary>
	/// Builds states for star0..star3: slot 0 is always 2; slots 1-3 become 1 once the saved medal
	/// reaches 2, 3 and 4, and 2 once the current medal does, so the current result overrides the
	/// saved one. Example: current 2, saved 3 gives {2, 2, 1, 0}.
	/// </summary>
	public virtual int[] createStarArray (int currentMedal, int savedMedal){
		int[] toReturn = null;
		toReturn = new int[4];
		toReturn[0] = 2;
		for (int index = 1; index <= 3; index++) {
			toReturn [index] = 0;
		}
		if (savedMedal >= 2) {
			toReturn [1] = 1;
		}
		if (savedMedal >= 3) {
			toReturn [2] = 1;
		}
		if (savedMedal >= 4) {
			toReturn [3] = 1;
		}
		if (currentMedal >= 2) {
			toReturn [1] = 2;
		}
		if (currentMedal >= 3) {
			toReturn [2] = 2;
		}
		if (currentMedal >= 4) {
			toReturn [3] = 2;
		}
		return toReturn;
	}
	/// <summary>
	/// Immediate-mode version that must be called from OnGUI; each state indexes starImages, so
	/// that array needs at least three textures. Stars are spaced xSize/25 apart and sized
	/// xSize/20.
	/// </summary>
	public virtual void drawStars (float x, float y, float xSize, float ySize, int[] starArray){
		for (int index = 0; index < (starArray).Length; index++) {
			GUI.DrawTexture (new Rect (x + xSize / 25 * index, y, xSize / 20, xSize / 20), starImages [starArray [index]]);
		}
	}
	/// <summary>
	/// Expects four entries; it activates star0..star3 under the named object and passes each state
	/// to its levelEndTimingScript timer.
	/// </summary>
	public virtual void drawStars (string goal, int[] starArray){
		Animator anim = null;
		for (int index = 0; index < 4; index++) {
			Transform star = GameObject.Find (goal).transform.FindChild ("star" + index);
			star.gameObject.active = true;
			((levelEndTimingScript)star.GetComponent(typeof(levelEndTimingScript))).StartTimer (starArray [index]);
		}
	}
	/// <summary>
	/// Only sets the flag; the panel appears on the next Update.
	/// </summary>
	public virtual void endLevel (){
		levelComplete = true;
	}
}
