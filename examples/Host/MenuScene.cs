using UnityEngine;

public static partial class Scenes
{
	// Scene 2: the start menu.
	static void StartMenu()
	{
		Common();
	}
}
