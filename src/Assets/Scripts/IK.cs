/*
 * Gives a component two inspector fields: a left and a right hand transform.
 */
using UnityEngine;

[System.Serializable]
public class IK : MonoBehaviour {
    public Transform leftHandObj;
    public Transform rightHandObj;
}
