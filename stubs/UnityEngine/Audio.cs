// Stand-in for Unity's audio (UnityEngine): clips with a length and an AudioSource that keeps its
// clip, volume and loop and plays (isPlaying) for the clip's length in unscaled time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A placeholder clip lasts one second.
		public float length { get { return 1f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float playStart, oneShotEnd;

		public void Play()
		{
			playing = clip != null;
			playStart = Time.realtimeSinceStartup;
		}

		public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale)
		{
			if (oneShot != null) oneShotEnd = Time.realtimeSinceStartup + oneShot.length;
		}

		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				bool main = playing && clip != null && (loop || now < playStart + clip.length);
				return main || now < oneShotEnd;
			}
		}
	}
}
