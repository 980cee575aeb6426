// Stands in for the Unity engine's event system (UnityEngine.EventSystems): the raycast that the
// scripts make themselves. Host.cs finds the hits and sends a fed click to the Button hit.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }

		void OnEnable() { current = this; }

		/// <summary>Every active Graphic with raycastTarget whose rect holds the position, frontmost first.</summary>
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			foreach (Graphic g in Host.Hits(eventData.position))
				raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
		}
	}

	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public PointerEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
	}
}
