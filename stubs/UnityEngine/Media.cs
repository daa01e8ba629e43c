// Stand-in for the Unity engine: Animator (flags only, no clips played), audio (sources, clips,
// the listener's volume), Material and SpriteRenderer.
using System.Collections.Generic;

namespace UnityEngine {

	public class Animator : Behaviour {

		readonly Dictionary<string, bool> flags = new Dictionary<string, bool> ();

		public void SetBool (string name, bool value) {
			flags[name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			return flags.TryGetValue (name, out value) && value;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class Material : Object {
		public Color color = new Color (1, 1, 1);
	}

	public class SpriteRenderer : Component {
		public Material material;
	}
}
