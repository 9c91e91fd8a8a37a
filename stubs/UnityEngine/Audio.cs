// Stand-in for the Unity engine (3.x-era API): audio sources and clips (nothing is heard; what plays is recorded).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;	// seconds of game time
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public List<AudioClip> Played = new List<AudioClip>();	// Play records clip, PlayOneShot its argument
		bool on; float until;
		protected internal override void OnCopied() { Played = new List<AudioClip>(); on = false; }

		public void Play()
		{
			Played.Add(clip);
			on = true; until = Time.time + (clip != null ? clip.length : 0f);
		}
		public void Stop() { on = false; }
		public void PlayOneShot(AudioClip c) { Played.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { Played.Add(c); }
		public bool isPlaying { get { return on && clip != null && (loop || Time.time < until); } }
	}
}
