/*
 * Names the four directions up, down, left and right, and is marked Serializable.
 */
using System;

[Serializable]
public enum DIRECTIONS
{
	UP,
	DOWN,
	LEFT,
	RIGHT,
}
