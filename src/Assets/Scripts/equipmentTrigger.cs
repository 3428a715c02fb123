/*
 * Grants gun modes to the player while the player stays inside this trigger. Each enabled flag
 * sends its activation message to the Gun found in the player's children. The flag is then
 * cleared, so each mode is granted only once, even though the stay event repeats every physics
 * step.
 */
using UnityEngine;
using System;

[Serializable]
public class equipmentTrigger : MonoBehaviour
{


    public bool activatesMelter;
    public bool activatesAir;
    public bool activatesVacuum;
    public bool activatesShooter;

    /// <summary>
    /// Start this instance.
    /// </summary>
    public virtual void Start()
    {


    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update()
    {

    }

    /// <summary>
    /// Raises the trigger stay 2D event.
    /// </summary>
    /// <param name='other'>
    /// Other.
    /// </param>
    public virtual void OnTriggerStay2D(Collider2D other)
    {
        // Any exception is swallowed, for example when no Gun is found and GetComponentInChildren
        // returns null.
        try
        {
            if (other.gameObject.tag == "Player")
            {

                if (activatesMelter)
                {
                    other.GetComponentInChildren(typeof(Gun)).SendMessage("activateMelter");
                    // Clearing the flag stops the message from being sent again on later stay
                    // events.
                    activatesMelter = false;
                }

                if (activatesAir)
                {
                    other.GetComponentInChildren(typeof(Gun)).SendMessage("activateAir");
                    activatesAir = false;
                }

                if (activatesVacuum)
                {
                    other.GetComponentInChildren(typeof(Gun)).SendMessage("activateVacuum");
                    activatesVacuum = false;
                }

                if (activatesShooter)
                {
                    other.GetComponentInChildren(typeof(Gun)).SendMessage("activateShooter");
                    activatesShooter = false;
                }


            }

        }
        catch (Exception e) { }

    }
    
   
}
