// Engine stand-in (not Unity): AudioSource. No sound: the source keeps its values; a played clip
// counts as playing until Stop, or, when it does not loop, until its length has passed on the clock.
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		bool playing;
		float startedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public float spatialBlend { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public bool isPlaying { get { return playing && clip != null && (loop || Time.realtimeSinceStartup < startedAt + clip.length); } }

		public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }
	}
}
