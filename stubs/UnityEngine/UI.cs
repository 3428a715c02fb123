// Stand-in for the Unity engine: uGUI, the event system and UnityEvent keep state; the host clicks buttons by invoking onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0, T1>(T0 a, T1 b);
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.Events;

	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour
	{
		static EventSystem currentValue;
		public GameObject currentSelectedGameObject { get; private set; }
		public static EventSystem current { get { return currentValue != null ? currentValue : null; } }
		public virtual void Awake() { currentValue = this; }
		// As in Unity: a change of selection sends Deselect to the old object and Select to the new one.
		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject) return;
			GameObject old = currentSelectedGameObject;
			currentSelectedGameObject = selected;
			EventTrigger.Fire(old, EventTriggerType.Deselect);
			EventTrigger.Fire(selected, EventTriggerType.Select);
		}
	}
	public enum EventTriggerType { Select, Deselect }
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : UnityEvent { }
		public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		internal static void Fire(GameObject go, EventTriggerType id)
		{
			if (go == null) return;
			foreach (EventTrigger t in go.GetComponents<EventTrigger>())
				if (t.isActiveAndEnabled) foreach (Entry e in t.triggers.ToArray()) if (e.eventID == id) e.callback.Invoke();
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;
	using UnityEngine.Events;

	/// <summary>
	/// Nothing is drawn here: graphics, images and text only hold their fields, whereas Unity
	/// renders them on a canvas.
	/// </summary>
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
		public float fillAmount = 1f;
	}
	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
		public Font font;
		public TextAnchor alignment;
	}
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public virtual void Select() { if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject); }
	}
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		// What a click does: the listeners run when the button can be pressed.
		public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
	}
	public class Canvas : Behaviour { }
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object { }
}
