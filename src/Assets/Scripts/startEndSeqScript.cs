using System;
using UnityEngine;

[System.Serializable]
public class startEndSeqScript : MonoBehaviour
{
    public bool displayLoading; //When the panel should go up / go down
    public float displayTime; //How long to display the panel for

    private bool timeUp; //If the timer was up
    private loadScript loadScriptObj; //Used for loading the next scene if the timer runs out

    //For pausing
    private bool wasPaused; //If the game was paused at the time of level end
    
    
    public startEndSeqScript()
    {
        displayTime = 5f;
    }

    public virtual void Start()
    {
        // Needs an object named loadingScreen carrying loadScript, or this throws.
        loadScriptObj = (loadScript)GameObject.Find("loadingScreen").GetComponent(typeof(loadScript));
        // Time is resumed so deltaTime can count down the panel; the pause is restored just before
        // loading.
        wasPaused = Time.timeScale == 0;
        if(wasPaused == true)
            Time.timeScale = 1;
    }

    public virtual void Update()
    {
        if(displayTime > 0) //we still have time
            displayTime -= Time.deltaTime;
        else if(timeUp == false)
        {
            // Set first so the next scene is loaded only once.
            timeUp = true;
            timeIsUp();
        }   
    }

    public virtual void timeIsUp()
    {
        if(wasPaused == true)
            Time.timeScale = 0; //Pause the game again if it was paused
        // Loads the next level by build index.
        loadScriptObj.load(Application.loadedLevel + 1, 1,displayLoading);
    }

    public virtual void Main()
    {
    }
}
