/*
 * Names the start menu screens main, level select, option and erase.
 */
using System;

[Serializable]
public enum StartMenuScreens
{
	mainMenu,
	levelSelectMenu,
	optionMenu,
	eraseMenu,
}
