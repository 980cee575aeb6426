using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>Holds the scene's prefabs in order.</summary>
	public class Content : MonoBehaviourAssistant<Content>
	{
		public List<GameObject> prefabs = new List<GameObject>();

		/// <summary>Each prefab's component T, in order; null for a prefab without one.</summary>
		public static List<T> GetPrefabList<T>()
		{
			List<T> list = new List<T>();
			foreach (GameObject prefab in main.prefabs)
				list.Add(prefab.GetComponent<T>());
			return list;
		}
	}
}
