// The host's scenes: Unity scenes are not written as files here, so each is built in code when it loads,
// with the objects, names, tags and inspector values that the scripts look up. Blank placeholders stand for art and sound.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Build(Scene scene, LoadSceneMode mode)
	{
		if (scene.buildIndex <= 1) Splash();
		else if (scene.buildIndex == 2) StartMenu();
		else if (scene.buildIndex == 3) StartSequence();
		else if (scene.buildIndex == 26) EndSequence();
		else if (scene.buildIndex == 27) Credits();
		else Level(scene.buildIndex);
	}

	public static GameObject Make(string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		T c = (T)go.AddComponent(typeof(T));
		Blanks(c);
		return c;
	}

	// Every empty sprite, texture, sound, font and material field gets a blank placeholder.
	public static void Blanks(object target)
	{
		for (Type t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.GetValue(target) != null) continue;
				object blank = Blank(f.FieldType, f.Name);
				if (blank != null) f.SetValue(target, blank);
			}
	}

	public static object Blank(Type type, string name)
	{
		if (type == typeof(Sprite)) return new Sprite { name = name };
		if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		if (type == typeof(Font)) return new Font { name = name };
		if (type == typeof(Material)) return new Material { name = name };
		return null;
	}

	public static T[] Blanks<T>(string name, int count) where T : class
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++) items[i] = (T)Blank(typeof(T), name + i);
		return items;
	}

	public static Button MakeButton(string name, Transform parent, UnityAction onClick, string label = "")
	{
		GameObject go = Make(name, parent);
		Add<Image>(go);
		Button button = Add<Button>(go);
		if (onClick != null) button.onClick.AddListener(onClick);
		MakeText("Text", go.transform, label);
		return button;
	}

	public static Text MakeText(string name, Transform parent, string value = "")
	{
		Text text = Add<Text>(Make(name, parent));
		text.text = value;
		return text;
	}

	// The camera with its liquid camera child, the fade in front of it, the sound controller, the loading screen and the event system.
	static void Common()
	{
		GameObject camera = Make("Camera", null, "MainCamera");
		camera.transform.position = new Vector3(0, 0, -10);
		Add<Camera>(camera);
		Add<Animator>(camera);
		Add<Camera>(Make("liquidCamera", camera.transform));
		Add<mainCameraScript>(camera);
		Add<SpriteRenderer>(Make("FadeObject", camera.transform)).color = Color.black;
		SoundController sound = Add<SoundController>(Make("SoundControllerObj"));
		sound.dripSounds = Blanks<AudioClip>("drip", 7);
		sound.sloshSounds = Blanks<AudioClip>("slosh", 15);
		loadScript loading = Add<loadScript>(Make("loadingScreen"));
		loading.uiObjects = Blanks<Texture>("loading", 1);
		Add<EventSystem>(Make("EventSystem"));
	}

	// Scenes 0 and 1: the intro movie and its sound, fitted to the screen, then on to the next scene.
	static void Splash()
	{
		Common();
		GameObject movie = Make("introMovie");
		Add<GUITexture>(movie);
		Add<AudioSource>(movie);
		Add<PlayVideoFit>(movie).movieName = "MelterManIntro";
		Add<startEndSeqScript>(Make("startEndSeq"));
	}
}
