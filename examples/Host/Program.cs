// The host: does what the Unity player does for the built game. It tells the engine the scenes,
// builds each scene when it loads, runs the frames and reads commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Boots scene 0 and prints its report. It then echoes each command line with "&gt; " in front
	/// and prints the report that Run returns. It stops when Engine.quit is set or the input runs
	/// out.
	/// </summary>
	public static void Main(string[] args)
	{
		Player.Boot(0);
		Console.Write(Player.Report());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// Blank lines and lines starting with # are skipped without being echoed.
			if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Console.Write(Player.Run(line));
		}
		if (!Engine.quit) Application.Quit(); // the end of input closes the game, as quitting the player does
	}
}

public static class Player
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Reset clears everything left from an earlier boot. There are 51 scene names: index 2 is
	/// "start-Menu" and every other index is named by LevelStrings.GetLevelNumber. Removing Build
	/// before adding it keeps a repeated Boot from registering it twice, which would build each
	/// scene twice.
	/// </summary>
	public static void Boot(int scene)
	{
		Engine.Reset();
		Application.sceneNames = Enumerable.Range(0, 51).Select(i => i == 2 ? "start-Menu" : LevelStrings.GetLevelNumber(i)).ToArray();
		SceneManager.sceneLoaded -= Scenes.Build;
		SceneManager.sceneLoaded += Scenes.Build;
		// The sceneLoaded handler must already be registered at this point, because loading is
		// what makes Scenes.Build create the scene's objects.
		Engine.LoadNow(scene);
	}

	// Runs one command and gives back what Debug.Log printed and a line of state.
	public static string Run(string command)
	{
		// Empty entries are dropped, so extra spaces do no harm. Main filters out blank lines,
		// which always leaves a w[0].
		string[] w = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "frames": Engine.Frames(int.Parse(w[1])); break;
			case "click":
				GameObject target = GameObject.Find(w[1]);
				// A missing object or a missing Button is only logged, and that message shows up
				// in this command's report.
				Button button = target == null ? null : (Button)target.GetComponent(typeof(Button));
				if (button == null) Debug.Log("no button " + w[1]);
				else button.Press();
				break;
			// The button stays held across frames until a release command for the same name.
			case "hold": Input.SetButton(w[1], true); break;
			case "release": Input.SetButton(w[1], false); break;
			// Numbers are parsed with the invariant culture, so "0.5" reads the same under any
			// locale.
			case "axis": Input.SetAxis(w[1], float.Parse(w[2], Inv)); break;
			case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1], Inv), float.Parse(w[2], Inv), 0); break;
			case "key":
				// The key name is matched ignoring case. The key is down for exactly one frame and
				// is then let go.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Input.SetKey(key, true);
				Engine.Frame();
				Input.SetKey(key, false);
				break;
			case "touch": Touch(w[1], w[2]); break;
			default: Debug.Log("unknown command " + w[0]); break;
		}
		// Every command returns a report, including unknown ones and ones that failed their
		// lookups.
		return Report();
	}

	// What the physics engine sends when two objects meet and stay in touch for a step: a trigger message if either collider
	// is a trigger, else a collision; Enter, then Stay.
	public static void Touch(string a, string b)
	{
		GameObject first = GameObject.Find(a), second = GameObject.Find(b);
		// When both names are missing, only the first one is reported.
		if (first == null || second == null) { Debug.Log("nothing named " + (first == null ? a : b)); return; }
		Touch(first, second);
	}

	public static void Touch(GameObject first, GameObject second)
	{
		Collider2D one = (Collider2D)first.GetComponent(typeof(Collider2D)), two = (Collider2D)second.GetComponent(typeof(Collider2D));
		Collider a = (Collider)first.GetComponent(typeof(Collider)), b = (Collider)second.GetComponent(typeof(Collider));
		// Collisions are 2D unless both objects have 3D colliders and neither has a 2D one. For
		// example, the player and startTrigger both have a BoxCollider2D, and the trigger's is a
		// trigger. That sends OnTriggerEnter2D and then OnTriggerStay2D, and each side receives
		// the other's Collider2D.
		bool flat = one != null || two != null || a == null || b == null;
		bool trigger = flat ? (one != null && one.isTrigger) || (two != null && two.isTrigger) : a.isTrigger || b.isTrigger;
		foreach (string step in new[] { "Enter", "Stay" })
		{
			string message = (trigger ? "OnTrigger" : "OnCollision") + step + (flat ? "2D" : "");
			// For a 2D collision, each side gets a Collision2D whose collider is the other's and
			// whose otherCollider is its own. The first object is told before the second at each
			// step.
			first.SendMessage(message, trigger ? (flat ? two : (object)b) : flat ? new Collision2D { collider = two, otherCollider = one } : new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
			second.SendMessage(message, trigger ? (flat ? one : (object)a) : flat ? new Collision2D { collider = one, otherCollider = two } : new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static string Report()
	{
		StringBuilder sb = new StringBuilder();
		foreach (string l in Debug.lines) sb.Append("log: ").AppendLine(l);
		// The log is drained, so each report shows only what was logged since the previous one.
		Debug.lines.Clear();
		sb.Append("scene ").Append(Application.loadedLevel).Append(' ').Append(Application.loadedLevelName);
		sb.Append(" | menu ").Append(Menu());
		GameObject player = GameObject.Find("Player");
		if (player != null)
		{
			Vector3 p = player.transform.position;
			// The position is printed with two decimals in the invariant culture, for example
			// "player (0.00, 1.00)".
			sb.Append(" | player (").Append(p.x.ToString("F2", Inv)).Append(", ").Append(p.y.ToString("F2", Inv)).Append(')');
			playerHealthSystemJS health = (playerHealthSystemJS)player.GetComponent(typeof(playerHealthSystemJS));
			if (health != null) sb.Append(" | heat ").Append(health.curHeat.ToString("F1", Inv));
			GooStorage storage = (GooStorage)player.GetComponentInChildren(typeof(GooStorage));
			if (storage != null) sb.Append(" | ammo red ").Append(storage.red).Append(" white ").Append(storage.white);
		}
		if (Engine.quit) sb.Append(" | quit");
		return sb.AppendLine().ToString();
	}

	/// <summary>
	/// GameManager's private currentMenu field is read by reflection, and a null there prints as
	/// "none". With no GameManager, the start menu's currentMenu is used instead.
	/// </summary>
	static string Menu()
	{
		GameManager manager = (GameManager)Object.FindObjectOfType(typeof(GameManager));
		if (manager != null)
			return (string)typeof(GameManager).GetField("currentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager) ?? "none";
		startMenuScript menu = (startMenuScript)Object.FindObjectOfType(typeof(startMenuScript));
		if (menu != null) return menu.currentMenu.ToString();
		return "none";
	}
}
