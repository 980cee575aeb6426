// Stands in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): graphics, selectables
// and their events, with Unity's documented behaviour. Raycasts are in Host.cs.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>>();
		public void AddListener(Action<T> call) { listeners.Add(call); }
		public void Invoke(T arg) { foreach (Action<T> a in listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public CanvasRenderer canvasRenderer { get; private set; } = new CanvasRenderer();

		/// <summary>Fades the rendered alpha to alpha over duration seconds.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.Fade(alpha, duration); }

		internal override void OnCopied()
		{
			base.OnCopied();
			float alpha = canvasRenderer.GetAlpha();
			canvasRenderer = new CanvasRenderer();
			canvasRenderer.SetAlpha(alpha);
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float current;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		public SliderEvent onValueChanged { get; } = new SliderEvent();

		/// <summary>Kept between minValue and maxValue; onValueChanged runs when it changes.</summary>
		public float value
		{
			get => current;
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == current) return;
				current = v;
				if (!Host.loading) onValueChanged.Invoke(v);
			}
		}
	}

	public class Dropdown : Selectable
	{
		public class DropdownEvent : UnityEvent<int> { }
		int current;
		public DropdownEvent onValueChanged { get; } = new DropdownEvent();

		public int value
		{
			get => current;
			set
			{
				// Nothing clamps the index, because this stub has no option list; Unity's Dropdown
				// clamps the value to its options.
				if (value == current) return;
				current = value;
				if (!Host.loading) onValueChanged.Invoke(value);
			}
		}
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }
		public string text { get; set; } = "";
		public SubmitEvent onEndEdit { get; } = new SubmitEvent();
	}
}
