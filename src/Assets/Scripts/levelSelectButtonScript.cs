/*
 * A level select button that reads this level's saved medals from ProgressAndPrefs in Start,
 * prepares earned and possible star counts, and shows the level number. It is made non-clickable
 * when neither this level nor the previous one has any possible medals, unless it is named 1-1 or
 * overrideLogic is set. Start also finds the shared info panel objects; updateInfoPanel fills them
 * with this level's title, thumbnail, blurb, best scores and per-category star sprites. Both panel
 * methods catch every exception, so a missing object or medal entry leaves the panel partly
 * filled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class levelSelectButtonScript : MonoBehaviour {
	public int levelIndex = 0;
	public Sprite[] starSprites;
	private int[] medalArray;
	private int earnedMedals = 0;
	private int possibleGoals;
	private int possibleMedals;
	private Text earnedStarsText;
	private Text possibleStarsText;
	public bool overrideLogic = false;

	//everything below here is for the level info screen
	private GameObject secondsStars;
	private GameObject shotStars;
	private GameObject carryStars;
	private Transform secondsStarsText;
	private Transform shotStarsText;
	private Transform carryStarsText;
	private Transform imageTransform;
	private Transform levelNameTransform;

	private GameObject levelTitleObj;
	private GameObject levelThumbnail;
	private GameObject levelBlurb;

	public string levelTitle;
	public string blurb;

	public Sprite thumbnail;


	// Use this for initialization
	public virtual void Start () {

		medalArray = ProgressAndPrefs.getAllLevelMedals (levelIndex);
		possibleGoals = ProgressAndPrefs.getAllPossibleLevelMedals(levelIndex);
		// Each goal can award up to four medals, so 3 goals give 12 possible.
		possibleMedals = possibleGoals * 4;
		earnedMedals = addItUp (medalArray);
		earnedStarsText = gameObject.transform.FindChild("earnedStars").gameObject.GetComponent<Text>();
		earnedStarsText.text = earnedMedals.ToString ();
		earnedStarsText.gameObject.SetActive (false);

		secondsStars = GameObject.Find ("timeStars");
		shotStars = GameObject.Find ("shotStars");
		carryStars = GameObject.Find ("carryStars");
		secondsStarsText = secondsStars.transform.FindChild("starText0");
		shotStarsText = shotStars.transform.FindChild("starText0");
		carryStarsText = carryStars.transform.FindChild("starText0");
		imageTransform = gameObject.transform.FindChild ("Image");
		levelNameTransform = transform.Find ("levelName");

		levelTitleObj = GameObject.Find ("levelTitle");
		levelThumbnail = GameObject.Find ("levelThumbnail");
		levelBlurb = GameObject.Find ("levelBlurb");

		possibleStarsText = gameObject.transform.FindChild("possibleStars").gameObject.GetComponent<Text>();
		if(possibleGoals == 0)
			possibleStarsText.text = "?";
		else
			possibleStarsText.text = possibleMedals.ToString ();

		possibleStarsText.gameObject.SetActive (false);

		if (possibleGoals == 0 && ProgressAndPrefs.getAllPossibleLevelMedals(levelIndex-1) == 0) {
			imageTransform.gameObject.SetActive (false);
			gameObject.transform.FindChild ("earnedStars").gameObject.SetActive (false);
			gameObject.transform.FindChild ("possibleStars").gameObject.SetActive (false);
			gameObject.transform.FindChild ("slash").gameObject.SetActive (false);
			if ( name!="1-1" && !overrideLogic )
				GetComponent<Button>().interactable = false;
		}
		else{
				imageTransform.gameObject.GetComponent<Image>().sprite = starSprites [1];
				imageTransform.gameObject.SetActive (false);
		}

		// Indices 28 to 49 are looked up with 24 subtracted, so index 30 uses LevelStrings entry
		// 6; indices 50 and above get no label here.
		if(levelIndex <=27)
			levelNameTransform.GetComponent<Text>().text = LevelStrings.GetLevelNumber(levelIndex);
		else if(levelIndex > 27 && levelIndex < 50)
			levelNameTransform.GetComponent<Text>().text = LevelStrings.GetLevelNumber(levelIndex - 24);
	}

	public virtual void updateInfoPanel(){
		createStars ();
		try{
			if (levelIndex <= 27) {
				levelTitleObj.GetComponent<Text> ().text = LevelStrings.GetLevelName (levelIndex);
				levelThumbnail.GetComponent<Image> ().sprite = thumbnail;
				levelBlurb.GetComponent<Text> ().text = LevelStrings.GetLevelDescription (levelIndex);
			} else if (levelIndex > 27 && levelIndex < 50) {
				levelTitleObj.GetComponent<Text> ().text = LevelStrings.GetLevelName (levelIndex - 24);
				levelThumbnail.GetComponent<Image> ().sprite = thumbnail;
				levelBlurb.GetComponent<Text> ().text = LevelStrings.GetLevelDescription (levelIndex-24);
			} else if (levelIndex == 27 || levelIndex == 50) {
				levelTitleObj.GetComponent<Text> ().text = LevelStrings.GetLevelName (levelIndex);
				levelThumbnail.GetComponent<Image> ().sprite = thumbnail;
				levelBlurb.GetComponent<Text> ().text = LevelStrings.GetLevelDescription (levelIndex);
			} else {
				levelTitleObj.GetComponent<Text> ().text = "No Name Set!";
				levelThumbnail.GetComponent<Image> ().sprite = thumbnail;
				levelBlurb.GetComponent<Text> ().text = "No description set!";
			}
		}catch(System.Exception){

		}
	}

	//adds up the elements of an array
	public virtual int addItUp(int[] arr){
		// Sums the medals across all categories; an empty array gives 0.
		int tot = 0;
		for (int a = 0; a < arr.Length; a++)
			tot += arr [a];
		return tot;
	}

	public virtual void createStars(){
		int[] curMedals;
		Transform tempStarTransform;
		try{
			// A stored 9999 is shown as a dash instead of a number.
			if (ProgressAndPrefs.getBestTime (levelIndex) != 9999 && ProgressAndPrefs.getBestTime (levelIndex) != null) {
				if(secondsStarsText!=null)
					secondsStarsText.GetComponent<Text>().text = ProgressAndPrefs.getBestTime(levelIndex).ToString();
			}else if(secondsStarsText!=null)
				secondsStarsText.GetComponent<Text>().text = "-";


			for (int a = 0; a < 4; a++) {
				// medalArray index 3 feeds the time row, 0 the shot row and 1 the carry row; each
				// row's four star images come from createStarArray.
				curMedals = createStarArray (medalArray [3]);
				tempStarTransform = secondsStars.transform.FindChild ("star" + a);
				tempStarTransform.GetComponent<Image> ().sprite = starSprites [curMedals[a]];
			}

			//do shots
			if (ProgressAndPrefs.getBestShots (levelIndex) != 9999 && ProgressAndPrefs.getBestShots (levelIndex) != null) {
				shotStarsText.GetComponent<Text>().text = ProgressAndPrefs.getBestShots(levelIndex).ToString();
			}else
				shotStarsText.GetComponent<Text>().text = "-";

			for (int b = 0; b < 4; b++) {
				curMedals = createStarArray (medalArray [0]);
				tempStarTransform = shotStars.transform.FindChild ("star" + b);
				tempStarTransform.GetComponent<Image> ().sprite = starSprites [curMedals[b]];
			}

			//do carried
			if (ProgressAndPrefs.getBestCarried (levelIndex) != 9999 && ProgressAndPrefs.getBestCarried (levelIndex) != null) {
				carryStarsText.GetComponent<Text>().text = ProgressAndPrefs.getBestCarried(levelIndex).ToString();
			}else
				carryStarsText.GetComponent<Text>().text = "-";

			for (int c = 0; c < 4; c++) {
				curMedals = createStarArray (medalArray [1]);
				tempStarTransform = carryStars.transform.FindChild ("star" + c);
				tempStarTransform.GetComponent<Image> ().sprite = starSprites [curMedals[c]];
			}
		}catch(System.Exception){

		}
	}

	/// <summary>
	/// Turns a medal count into four flags filled from the left, used as starSprites indices: 2
	/// gives {1,1,0,0}, counts above 4 still give all ones, and 0 or less gives all zeros.
	/// </summary>
	public virtual int[] createStarArray(int savedMedal){
		int[] curMedals = new int[4];
		for (int a = 0; a <= 3; a++)
			curMedals [a] = 0;
		
		if (savedMedal >= 1)
			curMedals [0] = 1;
		if (savedMedal >= 2)
			curMedals [1] = 1;
		if (savedMedal >= 3)
			curMedals [2] = 1;
		if (savedMedal >= 4)
			curMedals [3] = 1;
		return curMedals;
	}


	// Update is called once per frame
	public virtual void Update () {
	}

	public virtual void ResetButton(){
		print ("reset button");
		// Clearing possibleGoals does not redraw the star texts; only interactivity changes, and
		// 1-1 stays clickable.
		possibleGoals = 0;
		if (name != "1-1")
			GetComponent<Button> ().interactable = false;
	}
}
