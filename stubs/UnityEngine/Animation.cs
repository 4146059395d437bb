// Stand-in for Unity's legacy animation (UnityEngine): AnimationCurve holding its keys,
// AnimationClip holding curves, and an Animation that records its clips and plays them for
// their length in scaled time (the curves are not applied to the object).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public sealed class AnimationCurve
	{
		readonly List<float> keyTimes = new List<float>();

		// Adds a key in time order; a second key at the same time is refused (-1).
		public int AddKey(float time, float value)
		{
			int i = 0;
			while (i < keyTimes.Count && keyTimes[i] < time) i++;
			if (i < keyTimes.Count && keyTimes[i] == time) return -1;
			keyTimes.Insert(i, time);
			return i;
		}

		internal float length { get { return keyTimes.Count == 0 ? 0f : keyTimes[keyTimes.Count - 1]; } }
	}

	public sealed class AnimationClip : Object
	{
		internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves[relativePath + ":" + type.Name + "." + propertyName] = curve;
		}

		internal float length
		{
			get
			{
				float l = 0f;
				foreach (AnimationCurve c in curves.Values) l = Math.Max(l, c.length);
				return l;
			}
		}
	}

	public sealed class Animation : Behaviour
	{
		public WrapMode wrapMode;
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		readonly Queue<string> queued = new Queue<string>();
		string current;
		float currentEnd;

		public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }

		public bool Play(string animation)
		{
			AnimationClip clip;
			if (!clips.TryGetValue(animation, out clip)) return false;
			queued.Clear();
			Begin(animation, clip);
			return true;
		}

		public void PlayQueued(string animation)
		{
			if (!clips.ContainsKey(animation)) return;
			if (isPlaying) queued.Enqueue(animation);
			else Begin(animation, clips[animation]);
		}

		void Begin(string animation, AnimationClip clip)
		{
			current = animation;
			currentEnd = Time.time + clip.length;
		}

		// Playing while a clip runs (a looping clip for ever); the queue follows.
		public bool isPlaying
		{
			get
			{
				while (current != null && wrapMode != WrapMode.Loop && Time.time >= currentEnd)
				{
					float end = currentEnd;
					current = null;
					if (queued.Count > 0)
					{
						string next = queued.Dequeue();
						current = next;
						currentEnd = end + clips[next].length;
					}
				}
				return current != null;
			}
		}
	}
}
