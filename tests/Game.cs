using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a scene of the host with no saved data, and drives it as the host's commands do.
public static class Game
{
	// An Xbox pad is plugged in, so the gun takes the pad's scheme.
	public static void Start(int scene)
	{
		// Tests share one scene host and PlayerPrefs, so saved data is wiped before every start.
		PlayerPrefs.DeleteAll();
		Player.Boot(scene);
		Input.SetJoystickNames(new[] { "Controller (XBOX 360 For Windows)" });
	}

	public static void Run(params string[] commands)
	{
		foreach (string c in commands) Player.Run(c);
	}

	public static T Find<T>(string name) where T : Component
	{
		// Throws when no object has that name, since GameObject.Find then gives null.
		return (T)GameObject.Find(name).GetComponent(typeof(T));
	}

	// The sound controller's source that is playing this clip (the blank clips are named after their fields), or null.
	public static AudioSource Playing(string clip)
	{
		return Find<SoundController>("SoundControllerObj").GetComponents<AudioSource>().FirstOrDefault(a => a.isPlaying && a.clip != null && a.clip.name == clip);
	}
}
