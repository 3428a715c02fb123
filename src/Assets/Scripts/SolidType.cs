/*
 * Three solid kinds named by colour, red, blue and white, marked Serializable.
 */
using System;

[Serializable]
public enum SolidType
{
	Red,
	Blue,
	White,
}
