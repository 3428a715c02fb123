/*
 * Two axis choices, UpDown or LeftRight, marked Serializable for serialized fields.
 */
using System;

[Serializable]
public enum ptDirections
{
	UpDown,
	LeftRight,
}
