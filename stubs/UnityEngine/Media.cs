// Stand-in for the Unity engine: rendering, audio, animation, camera and IMGUI keep state only; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width = 1, height = 1;
	}
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
	public class MovieTexture : Texture
	{
		public AudioClip audioClip;
		public bool isPlaying;
		/// <summary>
		/// The size is fixed at 1920 x 1080 here, while Unity takes it from the movie.
		/// </summary>
		public MovieTexture() { width = 1920; height = 1080; }
		public void Play() { isPlaying = true; }
	}
	public class Sprite : Object { }
	public class Font : Object { }
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetTexture(string name, Texture t) { textures[name] = t; }
		public Texture GetTexture(string name) { return textures.TryGetValue(name, out Texture t) ? t : null; }
	}
	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialValue;
		public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public Font font;
	}
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class AudioClip : Object { public float length = 1f; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float level = 1f;
		public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
		public float pitch = 1f;
		public bool loop;
		public float time;
		public bool isPlaying;
		public void Play() { isPlaying = clip != null; time = 0; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public struct AnimatorStateInfo
	{
		internal int hash;
		public float normalizedTime;
		public float length;
		public int nameHash { get { return hash; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
	}
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		readonly Dictionary<int, int> states = new Dictionary<int, int>();
		public float speed = 1f;
		/// <summary>
		/// Uses a simple multiply-and-add string hash, so its values differ from those Unity's
		/// StringToHash returns and only comparisons inside this stub hold.
		/// </summary>
		public static int StringToHash(string name)
		{
			int h = 17;
			foreach (char c in name) h = unchecked(h * 31 + c);
			return h;
		}
		public void Play(string state) { Play(StringToHash(state), -1); }
		public void Play(string state, int layer) { Play(StringToHash(state), layer); }
		public void Play(int hash) { Play(hash, -1); }
		public void Play(int hash, int layer) { states[Math.Max(layer, 0)] = hash; }
		/// <summary>
		/// Only the state hash is filled; normalizedTime and length stay 0, whereas Unity reports
		/// the playing state's progress and duration.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { hash = states.TryGetValue(layer, out int h) ? h : 0 };
		}
		public void SetFloat(string name, float v) { parameters[StringToHash(name)] = v; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { return parameters.TryGetValue(id, out object v) && v is float f ? f : 0f; }
		public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
		public bool GetBool(string name) { return parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b; }
		public void SetTrigger(string name) { parameters[StringToHash(name)] = true; }
		public void ResetTrigger(string name) { parameters[StringToHash(name)] = false; }
		/// <summary>
		/// Always false here; Unity reports whether the layer is blending between states.
		/// </summary>
		public bool IsInTransition(int layer) { return false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public int cullingMask = -1;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = (Camera)go.GetComponent(typeof(Camera));
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		// The 1920 x 1080 screen onto an orthographic view 10 units high around the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = 10f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), focused = new GUIStyleState(), active = new GUIStyleState();
		public bool stretchWidth;
		public Vector2 contentOffset;
		public TextAnchor alignment;
		public int fontSize;
		public Font font;
	}
	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		static string focused;
		public static readonly List<string> labels = new List<string>();
		/// <summary>
		/// Always false here, where Unity returns true on the frame the button is clicked.
		/// </summary>
		public static bool Button(Rect r, string text, GUIStyle style) { return false; }
		public static void Label(Rect r, string text, GUIStyle style) { labels.Add(text); }
		public static void DrawTexture(Rect r, Texture image) { }
		public static string TextArea(Rect r, string text) { return text; }
		public static int SelectionGrid(Rect r, int selected, string[] texts, int xCount) { return selected; }
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { focused = name; }
		public static string GetNameOfFocusedControl() { return focused ?? ""; }
	}
}
