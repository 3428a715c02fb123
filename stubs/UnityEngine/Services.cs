// Stand-in for the Unity engine: time, application and scenes, input, player prefs, debug log, screen, resources, random.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeExact;
		public static float timeScale = 1f;
		public static float deltaTime { get { return 0.02f * timeScale; } }
		/// <summary>
		/// Time never follows the real frame: deltaTime is a fixed 0.02 scaled by timeScale, and
		/// setting fixedDeltaTime does nothing, while Unity applies the new step.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } set { } }
		public static float time { get { return (float)timeExact; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public bool allowSceneActivation = true;
	}

	public static class Application
	{
		public static string[] sceneNames = new string[0];
		public static int loadedLevel;
		public static string loadedLevelName { get { return loadedLevel < sceneNames.Length ? sceneNames[loadedLevel] : ""; } }
		public static int levelCount { get { return sceneNames.Length; } }

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= sceneNames.Length) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			Engine.pendingLevel = index;
		}
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(sceneNames, name)); }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.pendingOps.Add(op);
			LoadLevel(index);
			return op;
		}
		/// <summary>
		/// Always false here, while Unity reports whether a Pro license is in use.
		/// </summary>
		public static bool HasProLicense() { return false; }
		public static void Quit() { PlayerPrefs.Save(); Engine.quit = true; }
	}

	public static class Debug
	{
		public static readonly List<string> lines = new List<string>();
		public static void Log(object message) { lines.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); Engine.errors.Add(message + ""); }
		public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed and settable here, while Unity reports the real resolution and lets no
		/// one set it.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public enum KeyCode { None, Escape, Space, Return, Backspace, Tab, LeftShift, RightShift, LeftArrow, RightArrow, UpArrow, DownArrow, A, D, S, W, Mouse0, Mouse1 }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> buttons = new HashSet<string>(), lastButtons = new HashSet<string>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		static string[] joysticks = new string[0];
		public static Vector3 mousePosition;

		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetJoystickNames(string[] names) { joysticks = names; }
		internal static void EndFrame() { lastButtons = new HashSet<string>(buttons); lastKeys = new HashSet<KeyCode>(keys); }
		internal static void Clear() { axes.Clear(); buttons.Clear(); lastButtons.Clear(); keys.Clear(); lastKeys.Clear(); joysticks = new string[0]; mousePosition = Vector3.zero; }

		/// <summary>
		/// An axis never set gives 0 here, while Unity throws for an axis that is not set up, and
		/// the value is not smoothed as Unity smooths GetAxis.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		public static float GetAxisRaw(string name) { return GetAxis(name); }
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) && !lastButtons.Contains(name); }
		public static bool GetButtonUp(string name) { return !buttons.Contains(name) && lastButtons.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		public static bool anyKey { get { return buttons.Count > 0 || keys.Count > 0; } }
		public static string[] GetJoystickNames() { return joysticks; }
	}

	public static class PlayerPrefs
	{
		public static string file = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (!File.Exists(file)) return values;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
			return values;
		}

		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static void SetFloat(string key, float value) { Values()[key] = value; }
		public static void SetString(string key, string value) { Values()[key] = value; }
		public static int GetInt(string key, int fallback = 0) { return Values().TryGetValue(key, out object v) && v is int i ? i : fallback; }
		public static float GetFloat(string key, float fallback = 0f) { return Values().TryGetValue(key, out object v) && v is float f ? f : fallback; }
		public static string GetString(string key, string fallback = "") { return Values().TryGetValue(key, out object v) && v is string s ? s : fallback; }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { Values().Remove(key); }
		public static void DeleteAll() { Values().Clear(); }
		public static void Save()
		{
			File.WriteAllLines(file, Values().Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
				+ Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
		// Forgets what is in memory, so that the next call reads the saved file again.
		public static void Reload() { values = null; }
	}

	public class TextAsset : Object { public string text; }

	public static class Resources
	{
		public static Object Load(string path)
		{
			foreach (string dir in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			{
				if (!Directory.Exists(dir)) continue;
				string found = Directory.EnumerateFiles(dir, Path.GetFileName(path) + ".*", SearchOption.AllDirectories)
					.FirstOrDefault(f => Path.GetDirectoryName(f).Replace('\\', '/').EndsWith("Resources" + (path.Contains("/") ? "/" + Path.GetDirectoryName(path).Replace('\\', '/') : "")));
				if (found == null) continue;
				string ext = Path.GetExtension(found).ToLowerInvariant();
				// Only text files keep their content: images give a blank 1×1 texture and sound
				// files an empty clip, where Unity loads the real data.
				Object asset = ext == ".ogv" || ext == ".mp4" || ext == ".mov" ? new MovieTexture { audioClip = new AudioClip { name = path } }
					: ext == ".png" || ext == ".jpg" ? new Texture2D(1, 1)
					: ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? new AudioClip()
					: (Object)new TextAsset { text = File.ReadAllText(found) };
				asset.name = path;
				return asset;
			}
			return null;
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 1, so each run gives the same numbers for the same calls, unlike Unity,
		/// which picks its own seed at start.
		/// </summary>
		static System.Random rng = new System.Random(1);
		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }
	public struct Scene
	{
		public int buildIndex;
		public string name { get { return buildIndex < Application.sceneNames.Length ? Application.sceneNames[buildIndex] : ""; } }
	}
	public static class SceneManager
	{
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		internal static void RaiseLoaded(int index) { if (sceneLoaded != null) sceneLoaded(new Scene { buildIndex = index }, LoadSceneMode.Single); }
	}
}
