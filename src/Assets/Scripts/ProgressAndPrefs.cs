/*
 * Stores settings and save data in PlayerPrefs under fixed string keys. It also keeps two
 * in-memory flags, isLoading and atCheckpoint, that last only while the program runs. The control
 * scheme is one of three string constants, and saving it also refreshes the on-screen button
 * graphics. SaveGame snapshots the level, player position and goo counts, and needs
 * ObjectManager.GetObjects to have run first. Per-level goal records use keys of the form
 * index-Name, such as 4-TotalShot.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

public static class ProgressAndPrefs
{
	/// <summary>
	/// Values stored under ControlScheme; the IsUsing checks compare against them exactly.
	/// </summary>
	public const string LEFTSTICK_KEY = "LeftStick";
	public const string RIGHTSTICK_KEY = "RightStick";
	public const string MOUSEANDKEYBOARD_KEY = "MouseAndKeyboard";
	private static bool isLoading;
	private static bool atCheckpoint;
	
	public static void SaveControlScheme(string scheme)
	{
		PlayerPrefs.SetString("ControlScheme", scheme);
		PlayerPrefs.Save();
		// Each child of Button Graphics is expected to carry a buttonChooser, which is told the
		// new scheme.
		if (ObjectManager.go_buttonGraphic != null)
		{
			foreach (Transform child in ObjectManager.go_buttonGraphic.transform)
			{
				((buttonChooser)child.gameObject.GetComponent(typeof(buttonChooser))).updateButtons(scheme);
			}
		}
	}
	
	public static bool HasControlScheme()
	{
		// A missing key reads as GetString's default, so this is false until a scheme is saved.
		return PlayerPrefs.GetString("ControlScheme") != string.Empty;
	}
	
	public static bool IsUsingLeftStick()
	{
		return PlayerPrefs.GetString("ControlScheme") == ProgressAndPrefs.LEFTSTICK_KEY;
	}
	
	public static bool IsUsingRightStick()
	{
		return PlayerPrefs.GetString("ControlScheme") == ProgressAndPrefs.RIGHTSTICK_KEY;
	}
	
	public static bool IsUsingMouseAndKeyboard()
	{
		return PlayerPrefs.GetString("ControlScheme") == ProgressAndPrefs.MOUSEANDKEYBOARD_KEY;
	}
	
	public static void SaveGame(int levelStart)
	{
		// Application.loadedLevel is the build index of the current scene.
		PlayerPrefs.SetInt("CurrentLevel", Application.loadedLevel);
		ProgressAndPrefs.setLevelStart(levelStart);
		float PlayerX = ObjectManager.go_player.transform.position.x;
		float PlayerY = ObjectManager.go_player.transform.position.y;
		PlayerPrefs.SetFloat("XPosition", PlayerX);
		PlayerPrefs.SetFloat("YPosition", PlayerY);
		PlayerPrefs.SetInt("RedGoo", ObjectManager.scr_gunGooStorage.red);
		PlayerPrefs.SetInt("WhiteGoo", ObjectManager.scr_gunGooStorage.white);
		PlayerPrefs.SetInt("BlueGoo", ObjectManager.scr_gunGooStorage.blue);
		// Flushes everything above, then lets LevelGoals store its own state.
		PlayerPrefs.Save();
		ObjectManager.scr_levelGoals.saveCurrent();
	}
	
	public static void setLevelStart(int levelStart)
	{
		// No Save call here; the value is flushed by the next PlayerPrefs.Save.
		PlayerPrefs.SetInt("LevelStart", levelStart);
	}
	
	public static int getLevelStart()
	{
		return PlayerPrefs.GetInt("LevelStart");
	}
	
	public static int getSavedLevel()
	{
		return PlayerPrefs.GetInt("CurrentLevel");
	}
	
	public static int checkLevelMatch()
	{
		// Returns 1 when the saved level is the current scene and that scene is not index 0.
		// Otherwise it records the current scene, resets LevelStart to 1 and returns 0. With 4
		// saved, loading scene 4 gives 1, while loading scene 5 writes 5 and gives 0.
		if (PlayerPrefs.GetInt("CurrentLevel") == Application.loadedLevel && Application.loadedLevel != 0) 
		{
			return 1;
		}
		else
		{
			PlayerPrefs.SetInt("CurrentLevel", Application.loadedLevel);
			PlayerPrefs.SetInt("LevelStart", 1);
			return 0;
		}
	}
	
	public static void InitiateLoading()
	{
		ProgressAndPrefs.isLoading = true;
	}
	
	public static void DoneLoading()
	{
		ProgressAndPrefs.isLoading = false;
	}
	
	public static bool IsLoading()
	{
		return ProgressAndPrefs.isLoading;
	}
	
	public static float getSavedX()
	{
		return PlayerPrefs.GetFloat("XPosition");
	}
	
	public static float getSavedY()
	{
		return PlayerPrefs.GetFloat("YPosition");
	}
	
	/// <summary>
	/// Set by AtCheckpoint; PlayerLoadBehaviour.Awake reads it to decide whether to place the
	/// player at the saved position.
	/// </summary>
	public static bool IsAtCheckpoint()
	{
		return ProgressAndPrefs.atCheckpoint;
	}
	
	public static void AtCheckpoint()
	{
		ProgressAndPrefs.atCheckpoint = true;
	}
	
	public static void NotAtCheckpoint()
	{
		ProgressAndPrefs.atCheckpoint = false;
	}
	
	public static void clearAllSavedGoals()
	{
		for (int count = 0; count < Application.levelCount; count++)
		{
			// For every build scene, 9999 is the unset value for best counts and times, so any
			// real result is lower; medal counts restart at 0.
			PlayerPrefs.SetInt(count + "-TotalShot", 9999);
			PlayerPrefs.SetInt(count + "-WhiteShot", 9999);
			PlayerPrefs.SetInt(count + "-RedShot", 9999);
			PlayerPrefs.SetInt(count + "-WhiteCarried", 0);
			PlayerPrefs.SetInt(count + "-RedCarried", 0);
			PlayerPrefs.SetFloat(count + "-Seconds", 9999);
			PlayerPrefs.SetInt(count + "-TotalShotMedal", 0);
			PlayerPrefs.SetInt(count + "-WhiteShotMedal", 0);
			PlayerPrefs.SetInt(count + "-RedShotMedal", 0);
			PlayerPrefs.SetInt(count + "-WhiteCarriedMedal", 0);
			PlayerPrefs.SetInt(count + "-RedCarriedMedal", 0);
			PlayerPrefs.SetInt(count + "-SecondsMedal", 0);
			PlayerPrefs.SetInt(count + "-PossibleMedals", 0);
		}
		// After the loop CurrentLevel is set to 3; nothing in this method calls Save.
		PlayerPrefs.SetInt("CurrentLevel", 3);
	}
	
	public static int getAllPossibleLevelMedals(int index)
	{
		return PlayerPrefs.GetInt(index + "-PossibleMedals");
	}
	
	public static int[] getAllLevelMedals(int index)
	{
		// Fixed order: total shots, white carried, red carried, seconds; the WhiteShot and RedShot
		// medals are not included.
		int[] levelMedals = new int[4];
		levelMedals[0] = PlayerPrefs.GetInt(index + "-TotalShotMedal");
		levelMedals[1] = PlayerPrefs.GetInt(index + "-WhiteCarriedMedal");
		levelMedals[2] = PlayerPrefs.GetInt(index + "-RedCarriedMedal");
		levelMedals[3] = PlayerPrefs.GetInt(index + "-SecondsMedal");
		return levelMedals;
	}
	
	public static UnityScript.Lang.Array getAllMedals()
	{
		// Holds one four-element array per build scene, indexed by scene index, in the same medal
		// order as getAllLevelMedals.
		UnityScript.Lang.Array medalCounts = new UnityScript.Lang.Array(new object[Application.levelCount]);
		for (int count = 0; count < Application.levelCount; count++)
		{
			medalCounts[count] = new UnityScript.Lang.Array(new object[4]);
			(medalCounts[count] as UnityScript.Lang.Array)[0] = PlayerPrefs.GetInt(count + "-TotalShotMedal");
			(medalCounts[count] as UnityScript.Lang.Array)[1] = PlayerPrefs.GetInt(count + "-WhiteCarriedMedal");
			(medalCounts[count] as UnityScript.Lang.Array)[2] = PlayerPrefs.GetInt(count + "-RedCarriedMedal");
			(medalCounts[count] as UnityScript.Lang.Array)[3] = PlayerPrefs.GetInt(count + "-SecondsMedal");
		}
		return medalCounts;
	}
	
	public static float getBestTime(int index)
	{
		// Truncates to two decimals: 12.3456 becomes 1234.56, is floored to 1234, then divided
		// back to 12.34.
		return Mathf.Floor(PlayerPrefs.GetFloat(index + "-Seconds") * 100) / 100;
	}
	
	public static int getBestShots(int index)
	{
		return PlayerPrefs.GetInt(index + "-TotalShot");
	}
	
	public static int getBestCarried(int index)
	{
		return PlayerPrefs.GetInt(index + "-WhiteCarried");
	}
}
