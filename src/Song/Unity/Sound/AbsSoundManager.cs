using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Song.Unity.Sound
{
	/// <summary>
	/// Plays clips from Resources/Sounds: music loops on one AudioSource, each sound has its own
	/// AudioSource.
	/// </summary>
	public abstract class AbsSoundManager<T> : SingletonScript<T> where T : AbsSoundManager<T>
	{
		private const float FadeTime = 0.5f;

		private AudioSource music;
		private string musicName;
		private readonly Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();

		/// <summary>
		/// Starts name looping, unless it is already the music playing.
		/// </summary>
		public virtual void PlayMusic(string name)
		{
			if (music == null)
			{
				music = gameObject.AddComponent<AudioSource>();
				music.loop = true;
			}
			if (music.isPlaying && musicName == name)
			{
				return;
			}
			musicName = name;
			music.clip = LoadClip(name);
			music.Play();
		}

		public void StopMusic(string name)
		{
			if (music != null && musicName == name)
			{
				music.Stop();
			}
		}

		/// <summary>
		/// Plays the sound; restart stops and replays it, otherwise it is left alone while playing.
		/// </summary>
		public virtual void PlaySound(string name, bool restart = false)
		{
			AudioSource source;
			if (!sounds.TryGetValue(name, out source) || source == null)
			{
				source = sounds[name] = gameObject.AddComponent<AudioSource>();
				source.clip = LoadClip(name);
			}
			if (restart)
			{
				source.Stop();
			}
			if (!source.isPlaying)
			{
				source.volume = 1f;
				source.Play();
			}
		}

		/// <summary>
		/// Fades the sound out over half a second (real time), then stops it.
		/// </summary>
		public void StopSoundFade(string name)
		{
			AudioSource source;
			if (sounds.TryGetValue(name, out source) && source != null && source.isPlaying)
			{
				StartCoroutine(FadeOut(source));
			}
		}

		private IEnumerator FadeOut(AudioSource source)
		{
			float start = Time.realtimeSinceStartup;
			while (source.isPlaying && Time.realtimeSinceStartup - start < FadeTime)
			{
				source.volume = 1f - (Time.realtimeSinceStartup - start) / FadeTime;
				yield return null;
			}
			source.Stop();
			source.volume = 1f;
		}

		private static AudioClip LoadClip(string name)
		{
			return Resources.Load<AudioClip>("Sounds/" + name);
		}
	}
}
