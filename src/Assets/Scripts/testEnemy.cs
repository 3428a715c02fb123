/*
 * Declares a serializable enemy type that adds nothing to generalEnemy.
 */
using UnityEngine;

[System.Serializable]
public class testEnemy : generalEnemy {}
