using System;
using UnityEngine;

[System.Serializable]
public class DoorBehaviour : MonoBehaviour
{
    //Open the door on true (no collider, not drawn), close it on false
    public virtual void handleSignal(bool signalType)
    {
        Collider2D doorCollider = (Collider2D)GetComponent(typeof(Collider2D));
        if (doorCollider != null)
            doorCollider.enabled = !signalType;

        Renderer doorRenderer = (Renderer)GetComponent(typeof(Renderer));
        if (doorRenderer != null)
            doorRenderer.enabled = !signalType;
    }

    /// <summary>
    /// Closes the door. This runs whenever handleSignal(false) would.
    /// </summary>
    public virtual void Reset()
    {
        handleSignal(false);
    }
}
