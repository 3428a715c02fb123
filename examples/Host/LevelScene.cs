using UnityEngine;

public static partial class Scenes
{
	// Every other scene: one plain level.
	static void Level(int index)
	{
		Common();
	}
}
