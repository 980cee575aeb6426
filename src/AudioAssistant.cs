using System.Collections.Generic;
using UnityEngine;

namespace Yurowm.GameCore
{
	/// <summary>Plays the scene's named sounds: one music track in a loop, and single shots.</summary>
	public class AudioAssistant : MonoBehaviourAssistant<AudioAssistant>
	{
		public List<AudioClip> sounds = new List<AudioClip>();
		AudioSource music;
		AudioSource shots;

		protected override void Awake()
		{
			base.Awake();
			music = gameObject.AddComponent<AudioSource>();
			shots = gameObject.AddComponent<AudioSource>();
		}

		/// <summary>Plays that track in a loop; left running when it is already the one playing.</summary>
		public void PlayMusic(string name)
		{
			AudioClip track = sounds.Find(s => s.name == name);
			if (music.isPlaying && music.clip == track)
				return;
			music.clip = track;
			music.loop = true;
			music.Play();
		}

		public static void Shot(string name)
		{
			main.shots.PlayOneShot(main.sounds.Find(s => s.name == name));
		}
	}
}
