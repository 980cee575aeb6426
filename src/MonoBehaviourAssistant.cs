using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>
	/// Base of the scene's assistants: main is the scene's instance of T, set when it wakes.
	/// </summary>
	public class MonoBehaviourAssistant<T> : MonoBehaviour where T : MonoBehaviourAssistant<T>
	{
		public static T main;

		protected virtual void Awake()
		{
			main = (T)this;
		}
	}
}
