// Stand-in for Unity's UI and event modules (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): the components the scripts read and write, with no drawing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Listeners added at run time are not copied with their object.</summary>
	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		/// <summary>
		/// This stub's UnityEvent&lt;T0&gt; has no RemoveAllListeners, unlike Unity, where every
		/// event inherits it from UnityEventBase.
		/// </summary>
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : Behaviour { }

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Behaviour
	{
		public class ScrollRectEvent : UnityEvent<Vector2> { }

		float _vertical = 1f;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		/// <summary>Setting a new position raises onValueChanged, as scrolling does.</summary>
		public float verticalNormalizedPosition
		{
			get { return _vertical; }
			set
			{
				if (_vertical == value) return;
				_vertical = value;
				onValueChanged.Invoke(new Vector2(0, value));
			}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public class PointerEventData : BaseEventData { }

	public interface IEventSystemHandler { }

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
