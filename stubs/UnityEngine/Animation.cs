// Stand-in for Unity's legacy animation (UnityEngine): AnimationCurve (evaluated for real),
// AnimationClip holding curves, and an Animation that records its clips and plays them for
// their length in scaled time (the curves are not applied to the object).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	internal struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public sealed class AnimationCurve
	{
		readonly List<Keyframe> keyList = new List<Keyframe>();

		// Adds a key with smooth tangents; a second key at the same time is refused (-1).
		public int AddKey(float time, float value)
		{
			int i = 0;
			while (i < keyList.Count && keyList[i].time < time) i++;
			if (i < keyList.Count && keyList[i].time == time) return -1;
			keyList.Insert(i, new Keyframe(time, value));
			return i;
		}

		float Tangent(int i)
		{
			if (i == 0 || i == keyList.Count - 1) return 0f;
			return (keyList[i + 1].value - keyList[i - 1].value) / (keyList[i + 1].time - keyList[i - 1].time);
		}

		// Hermite interpolation between the keys, clamped outside them.
		public float Evaluate(float time)
		{
			if (keyList.Count == 0) return 0f;
			if (time <= keyList[0].time) return keyList[0].value;
			int last = keyList.Count - 1;
			if (time >= keyList[last].time) return keyList[last].value;
			int k = 0;
			while (keyList[k + 1].time < time) k++;
			Keyframe a = keyList[k], b = keyList[k + 1];
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * Tangent(k)
				+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * Tangent(k + 1);
		}

		internal float length { get { return keyList.Count == 0 ? 0f : keyList[keyList.Count - 1].time; } }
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
