/*
 * Pause menu states, with Unpaused as the value used during normal play.
 */
using System;

[Serializable]
internal enum PauseMenuState
{
	Unpaused,
	Pause,
	LevelSelect,
	Options,
}
