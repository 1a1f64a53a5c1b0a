// Stand-in for Unity's UI components (Image, Text, Button, InputField) and the EventSystem: they hold their values;
// drawing is the renderer's part.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();
		public void AddListener(Action call) { calls.Add(call); }
		public void Invoke() { foreach (Action call in calls.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		float mFill = 1;
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Text : Behaviour
	{
		public string text = "";
		public TextAnchor alignment = TextAnchor.UpperLeft;
	}

	public class Button : Behaviour
	{
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
		/// <summary>A click does nothing on a disabled Button or a hidden object.</summary>
		public void Click() { if (enabled && gameObject.activeInHierarchy) onClick.Invoke(); }
	}

	public class InputField : Behaviour
	{
		public string text = "";
		public bool isFocused;
		public void ActivateInputField() { isFocused = true; }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class EventSystem : Behaviour
	{
		public static EventSystem current;
		public GameObject currentSelectedGameObject;
		void OnEnable() { current = this; }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) { currentSelectedGameObject = selected; }
	}
}
