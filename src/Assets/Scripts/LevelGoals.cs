/*
 * Tracks one level's shot counts, carried white goo and elapsed time, and turns them into medals
 * saved in PlayerPrefs. Running counters live under "Current*" keys, so a restarted attempt can
 * resume them. Best results and medals live under keys prefixed with the loaded level index. Start
 * must run before saveEnd, because saveEnd reads the Gun found there. Time builds up in two parts:
 * seconds holds banked time, and tempSeconds holds the run since startTime. setSeconds folds the
 * running part into the banked part.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelGoals : MonoBehaviour
{
	public bool secondsGoalsEnabled = true;

	/// <summary>
	/// Time thresholds in seconds. A run at or under each threshold earns one more medal step.
	/// </summary>
	public int[] secondsGoals = new int[3] { 200, 100, 50 };

	public bool totalShotGoalsEnabled = true;

	/// <summary>
	/// Shot thresholds. A count at or under each threshold earns one more medal step.
	/// </summary>
	public int[] totalShotGoals = new int[3] { 50, 25, 10 };

	public bool whiteCarryGoalsEnabled = true;

	/// <summary>
	/// Carry thresholds, in ascending order. A count at or above each earns one more medal step.
	/// </summary>
	public int[] whiteCarryGoals = new int[3] { 20, 40, 60 };

	private int whiteShot;

	private int whiteShotMedal;

	private int savedWhiteShotMedal;

	private int savedWhiteShotScore;

	private int redShot;

	private int redShotMedal;

	private int savedRedShotMedal;

	private int savedRedShotScore;

	private int totalShot;

	private int totalShotMedal;

	private int savedTotalShotMedal;

	private int savedTotalShotScore;

	private int whiteCarried;

	private int whiteCarriedMedal;

	private int savedWhiteCarriedMedal;

	private int savedWhiteCarriedScore;

	private float seconds;

	private float tempSeconds;

	private int secondsMedal;

	private int savedSecondsMedal;

	private int savedSecondsScore;

	private float startTime;

	private Gun gunScript;

	private GameManager gameManagerScript;

	/// <summary>
	/// Counts the enabled categories, 0 to 3, and is written per level in saveEnd.
	/// </summary>
	private int possibleMedals;

	public virtual void Start()
	{
		gunScript = (Gun)GameObject.Find("Gun").GetComponent(typeof(Gun));
		gameManagerScript = (GameManager)GameObject.Find("GameManager").GetComponent(typeof(GameManager));
		// A level-start value of 0 resumes the counters saved by saveCurrent. Otherwise only the
		// time is zeroed, and the shot counters keep their field values.
		if (ProgressAndPrefs.getLevelStart() == 0)
		{
			loadGoals();
		}
		else
		{
			seconds = 0;
		}
		resetStartTime();
		// Writes the starting counters at once, so a reload right after can resume them.
		saveCurrent();
	}

	public virtual void Update()
	{
		// Freezes the running time once the GameManager reports the level ended.
		if (!gameManagerScript.levelEnded)
		{
			tempSeconds = Time.time - startTime;
		}
	}

	public virtual void loadGoals()
	{
		whiteShot = PlayerPrefs.GetInt("CurrentWhiteShot");
		redShot = PlayerPrefs.GetInt("CurrentRedShot");
		totalShot = PlayerPrefs.GetInt("CurrentTotalShot");
		seconds = PlayerPrefs.GetFloat("CurrentSeconds");
		resetStartTime();
	}

	public virtual void saveEnd()
	{
		int i = 0;
		setWhiteCarried();
		setSeconds();
		if (totalShotGoalsEnabled)
		{
			possibleMedals++;
		}
		if (whiteCarryGoalsEnabled)
		{
			possibleMedals++;
		}
		if (secondsGoalsEnabled)
		{
			possibleMedals++;
		}
		// The key has the form "<levelIndex>-PossibleMedals".
		PlayerPrefs.SetInt(Application.loadedLevel + "-PossibleMedals", possibleMedals);
		if (totalShotGoalsEnabled)
		{
			totalShotMedal = 1;
			// A medal starts at 1 and gains 1 per threshold met, so it ranges from 1 to 4.
			// Example: 30 shots is at or under 50 only, giving medal 2.
			for (i = 0; i < 3; i++)
			{
				if (totalShot <= totalShotGoals[i])
				{
					totalShotMedal++;
				}
			}
			// The stored medal is only ever raised, never lowered by a worse run.
			if (totalShotMedal > PlayerPrefs.GetInt(Application.loadedLevel + "-TotalShotMedal"))
			{
				PlayerPrefs.SetInt(Application.loadedLevel + "-TotalShotMedal", totalShotMedal);
			}
			// The stored shot score is replaced only by a lower count.
			if (totalShot < PlayerPrefs.GetInt(Application.loadedLevel + "-TotalShot"))
			{
				PlayerPrefs.SetInt(Application.loadedLevel + "-TotalShot", totalShot);
			}
		}
		if (whiteCarryGoalsEnabled)
		{
			whiteCarriedMedal = 1;
			// Example: 45 carried meets 20 and 40, giving medal 3.
			for (i = 0; i < 3; i++)
			{
				if (whiteCarried >= whiteCarryGoals[i])
				{
					whiteCarriedMedal++;
				}
			}
			if (whiteCarriedMedal > PlayerPrefs.GetInt(Application.loadedLevel + "-WhiteCarriedMedal"))
			{
				PlayerPrefs.SetInt(Application.loadedLevel + "-WhiteCarriedMedal", whiteCarriedMedal);
			}
			if (whiteCarried > PlayerPrefs.GetInt(Application.loadedLevel + "-WhiteCarried"))
			{
				PlayerPrefs.SetInt(Application.loadedLevel + "-WhiteCarried", whiteCarried);
			}
		}
		if (secondsGoalsEnabled)
		{
			secondsMedal = 1;
			for (i = 0; i < 3; i++)
			{
				// Example: 80 seconds is at or under 200 and 100, giving medal 3.
				if (!(secondsGoals[i] < seconds))
				{
					secondsMedal++;
				}
			}
			if (secondsMedal > PlayerPrefs.GetInt(Application.loadedLevel + "-SecondsMedal"))
			{
				PlayerPrefs.SetInt(Application.loadedLevel + "-SecondsMedal", secondsMedal);
			}
			// Writes the new time when it is below the stored value.
			if (!(seconds >= PlayerPrefs.GetFloat(Application.loadedLevel + "-Seconds")))
			{
				PlayerPrefs.SetFloat(Application.loadedLevel + "-Seconds", seconds);
			}
		}
	}

	public virtual void resetStartTime()
	{
		startTime = Time.time;
		tempSeconds = 0f;
	}

	public virtual void setSeconds()
	{
		// Adds the running part to the bank and restarts the clock, so no interval is counted
		// twice.
		seconds += tempSeconds;
		resetStartTime();
	}

	public virtual void saveCurrent()
	{
		setSeconds();
		PlayerPrefs.SetInt("CurrentWhiteShot", whiteShot);
		PlayerPrefs.SetInt("CurrentRedShot", redShot);
		PlayerPrefs.SetInt("CurrentTotalShot", totalShot);
		PlayerPrefs.SetFloat("CurrentSeconds", seconds);
		// Flushes the preference values to disk.
		PlayerPrefs.Save();
	}

	public virtual int getTotalShot()
	{
		return totalShot;
	}

	public virtual int getWhiteShot()
	{
		return whiteShot;
	}

	public virtual int getRedShot()
	{
		return redShot;
	}

	public virtual int getWhiteCarried()
	{
		return whiteCarried;
	}

	public virtual float getSeconds()
	{
		return seconds;
	}

	public virtual int getTotalShotMedal()
	{
		return totalShotMedal;
	}

	public virtual int getWhiteShotMedal()
	{
		return whiteShotMedal;
	}

	public virtual int getRedShotMedal()
	{
		return redShotMedal;
	}

	public virtual int getWhiteCarriedMedal()
	{
		return whiteCarriedMedal;
	}

	public virtual int getSecondsMedal()
	{
		return secondsMedal;
	}

	public virtual int getSavedTotalShotScore()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-TotalShot");
	}

	public virtual int getSavedWhiteShotScore()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-WhiteShot");
	}

	public virtual int getSavedRedShotScore()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-RedShot");
	}

	public virtual int getSavedWhiteCarriedScore()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-WhiteCarried");
	}

	public virtual int getSavedSecondsScore()
	{
		// The fractional part of the stored time is dropped.
		return (int)PlayerPrefs.GetFloat(Application.loadedLevel + "-Seconds");
	}

	public virtual int getSavedTotalShotMedal()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-TotalShotMedal");
	}

	public virtual int getSavedWhiteShotMedal()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-WhiteShotMedal");
	}

	public virtual int getSavedRedShotMedal()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-RedShotMedal");
	}

	public virtual int getSavedWhiteCarriedMedal()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-WhiteCarriedMedal");
	}

	public virtual int getSavedSecondsMedal()
	{
		return PlayerPrefs.GetInt(Application.loadedLevel + "-SecondsMedal");
	}

	public virtual void incWhiteShot()
	{
		// totalShot is the sum of white and red shots, including any resumed counts.
		whiteShot++;
		totalShot++;
	}

	public virtual void incRedShot()
	{
		redShot++;
		totalShot++;
	}

	public virtual void setWhiteCarried()
	{
		// Reads the Gun's current white amount once, at save time.
		whiteCarried = gunScript.getWhite();
	}

	public virtual float getLevelTime()
	{
		// Banked time plus the part still running, for live display.
		return seconds + tempSeconds;
	}

	public virtual void Main()
	{
	}
}
