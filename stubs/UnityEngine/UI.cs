// Stand-in of the Unity engine: Canvas and the UI kit (UnityEngine.UI, UnityEngine.EventSystems) holding their values.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		/// <summary>
		/// Does nothing here; Unity recomputes canvas layouts.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour { }

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public bool dragging;
		public Vector2 delta;
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour { }

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action a) => calls.Add(a);
			public void Invoke() { foreach (Action a in calls.ToArray()) a(); }
		}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Scrollbar : Selectable
	{
		public float size = 0.2f, value;
	}

	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;
		public virtual void OnBeginDrag(PointerEventData eventData) { eventData.dragging = true; }
		/// <summary>
		/// Adds the raw delta to content on each drag, with no clamping, elasticity or inertia,
		/// unlike Unity's default elastic ScrollRect.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!eventData.dragging || content == null) return;
			Vector2 p = content.anchoredPosition;
			if (horizontal) p.x += eventData.delta.x;
			if (vertical) p.y += eventData.delta.y;
			content.anchoredPosition = p;
		}
		public virtual void OnEndDrag(PointerEventData eventData) { eventData.dragging = false; }
	}
}
