/*
 * Calls ObjectManager.GetObjects once when started; Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class StartObjects : MonoBehaviour {
    public StartObjects() {
    }
    public virtual void Start() {
        ObjectManager.GetObjects();
    }
    public virtual void Update() {
    }
}
