/*
 * A base component that forwards a boolean signal to scene objects found by name. Subclasses call
 * sendSignal, usually from the objUpdate hook; a signal is queued only when it differs from the
 * last one, or when it is the first. Update delivers the queued signal through
 * SendMessage("handleSignal") to every target while switchOn is true, then destroys this object if
 * destroyThis was called.
 */
using UnityEngine;

[System.Serializable]
public class Switchable : MonoBehaviour {
    public bool switchOn = true;
    public bool sendPositive = true;
    public string[] targetObjects = new string[1];
    protected GameObject[] activeObjects;
    private bool signalReady;
    private bool signalToSend = true;
    private bool lastSignal = true;
    private bool firstSignal = true;
    private bool destroyObj;
    protected SoundController sound;
    public Switchable() {
    }
    public virtual void Awake() {
        // Targets are looked up by name once in Awake; a name that matches nothing leaves a null
        // entry.
        activeObjects = new GameObject[targetObjects.Length];
        for (int i = 0; i < targetObjects.Length; i++) {
            activeObjects[i] = GameObject.Find(targetObjects[i]);
        }
        
    }
    public virtual void Start() {
        sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
    }
    public virtual void Update() {
        // While switched off, a queued signal stays pending and is sent once powerSwitchOn is
        // called.
        if (switchOn && signalReady) {
            signalReady = false;
            for (int i = 0; i < targetObjects.Length; i++) {
                activeObjects[i].SendMessage("handleSignal", signalToSend);
            }
            
            if (destroyObj) {
                Destroy(gameObject);
            }
            
        }
        
        objUpdate();
    }
    protected virtual void sendSignal(bool signal) {
        if (signal != lastSignal || firstSignal) {
            lastSignal = signal;
            if (sound == null) {
                // Fetched here in case sendSignal runs before Start has assigned it.
                sound = (SoundController)GameObject.Find("SoundControllerObj").GetComponent(typeof(SoundController));
            }
            
            signalToSend = signal;
            signalReady = true;
            // The first signal sets up the initial state silently; later changes play the switch
            // sound.
            if (!firstSignal && sound != null) {
                sound.mm_switchSound(signalToSend);
            }
            
            if (firstSignal) {
                firstSignal = false;
            }
            
        }
        
    }
    protected virtual void destroyThis() {
        destroyObj = true;
    }
    public virtual void powerSwitchOn() {
        switchOn = true;
    }
    public virtual void powerSwitchOff() {
        switchOn = false;
    }
    public virtual void invertSignal() {
        sendPositive = !sendPositive;
    }
    public virtual void objUpdate() {
    }
}
