// Stand-in for the Unity engine's UI, events and event system (UnityEngine.UI, .Events and
// .EventSystems): only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		List<Action<T0>> listeners = new List<Action<T0>>();
		public void AddListener(Action<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (Action<T0> call in listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta;
	}

	public interface IEventSystemHandler { }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount = 1;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Toggle : MonoBehaviour
	{
		bool m_IsOn;
		public SpriteState spriteState;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn != value) {
					m_IsOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}

	public class ScrollRect : MonoBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public bool horizontal = true, vertical = true;

		/// <summary>
		/// These do nothing here, while Unity's ScrollRect records where the drag started.
		/// </summary>
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }

		// Moves the content by the delta along the axes it scrolls.
		public virtual void OnDrag(PointerEventData eventData)
		{
			// Here the content simply moves by the delta, with no bounds; Unity's ScrollRect
			// follows the pointer from the drag's start and holds the content within its movement
			// type's limits.
			content.localPosition += new Vector2(horizontal ? eventData.delta.x : 0, vertical ? eventData.delta.y : 0);
		}
	}

	// Stacks the children by their sizeDelta, from the top or from the left, as the engine lays out
	// the canvas each frame.
	public class HorizontalOrVerticalLayoutGroup : MonoBehaviour
	{
		protected bool vertical;

		public void SetLayoutVertical()
		{
			Vector2 size = ((RectTransform)transform).sizeDelta;
			float offset = 0;
			foreach (RectTransform child in transform) {
				Vector2 childSize = child.sizeDelta;
				if (vertical)
					child.localPosition = new Vector2(0, size.y / 2 - offset - childSize.y / 2);
				else
					child.localPosition = new Vector2(offset + childSize.x / 2 - size.x / 2, 0);
				offset += vertical ? childSize.y : childSize.x;
			}
		}
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public VerticalLayoutGroup() { vertical = true; }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
