// A stand-in for the Unity engine, not the engine: sounds are names, and playing one prints it.
using System;

namespace UnityEngine {

	// Placeholder art: a name and no data.
	public class AudioClip : Object {

		public AudioClip (string name) {
			this.name = name;
		}
	}

	public class AudioSource : Component {

		public AudioClip clip;

		// Stands in for the speaker.
		public void Play () {
			Console.WriteLine(gameObject.name + " plays " + clip.name);
		}
	}
}
