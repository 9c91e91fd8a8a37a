// Stand-in for the Unity engine (3.x-era API): audio sources and clips (nothing is heard; what plays is recorded).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public List<AudioClip> Played = new List<AudioClip>();	// Play records clip, PlayOneShot its argument
		protected internal override void OnCopied() { Played = new List<AudioClip>(); }

		public void Play() { Played.Add(clip); }
		public void Stop() { }
		public void PlayOneShot(AudioClip c) { Played.Add(c); }
	}
}
