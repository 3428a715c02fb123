/*
 * Lists the menu screens main, load, level select and controls, marked Serializable.
 */
using System;

[Serializable]
internal enum MenuState
{
	Main,
	Load,
	LevelSelect,
	Controls,
}
