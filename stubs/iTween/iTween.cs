// Stand-in for the iTween animation library: each call adds an iTween component to its target that
// moves, scales, rotates, shakes or tints it in the frame loop ("time", "delay", "easetype",
// "islocal", "ignoreTimeScale", "path") and ends exactly on the end value; a newer tween of the
// same kind replaces an older one on the object when it starts.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// This stub has only six of iTween's ease types.
	/// </summary>
	public enum EaseType { linear, easeOutQuad, easeOutSine, easeInOutSine, easeOutExpo, spring }

	string kind;            // "move", "scale", "rotate", "shake", "shakescale" or "color"
	bool reverse;           // a From tween: it runs from the given value back to the current one
	Hashtable args;
	Vector3 from, to;
	Vector3[] path;
	Color fromColor, toColor;
	bool local, ignoreTimeScale, running;
	float time, delay, elapsed, lastRealTime;
	EaseType easeType;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", false, args); }
	public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", true, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", false, args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", true, args); }
	public static void RotateFrom(GameObject target, Vector3 rotation, float time) { Launch(target, "rotate", true, Hash("rotation", rotation, "time", time)); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", false, args); }
	public static void ShakeScale(GameObject target, Vector3 amount, float time) { Launch(target, "shakescale", false, Hash("amount", amount, "time", time)); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", false, args); }

	static void Launch(GameObject target, string kind, bool reverse, Hashtable args)
	{
		Hashtable table = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) table[e.Key] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.reverse = reverse;
		// This stub never reads keys beyond those named above, such as oncomplete or looptype,
		// while iTween acts on them.
		tween.args = table;
		tween.time = table.Contains("time") ? System.Convert.ToSingle(table["time"]) : 1f;
		tween.delay = table.Contains("delay") ? System.Convert.ToSingle(table["delay"]) : 0f;
		// This stub takes only an EaseType value, and the cast throws for a string, while iTween
		// also accepts the ease's name as a string.
		tween.easeType = table.Contains("easetype") ? (EaseType)table["easetype"] : EaseType.easeOutExpo;
		tween.local = table.Contains("islocal") && (bool)table["islocal"];
		tween.ignoreTimeScale = table.Contains("ignoretimescale") && (bool)table["ignoretimescale"];
		tween.lastRealTime = RealTime.time;
		if (reverse) tween.Begin();
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	Vector3 Rotation
	{
		get { return local ? transform.localEulerAngles : transform.eulerAngles; }
		set { if (local) transform.localEulerAngles = value; else transform.eulerAngles = value; }
	}

	// Takes the start and end values, replacing the older tweens of the same kind on the object.
	void Begin()
	{
		running = true;
		foreach (iTween other in TweensHere())
			if (other != this && other.kind == kind && other.running)
			{
				other.enabled = false;
				Destroy(other);
			}
		switch (kind)
		{
			case "move":
				if (args.Contains("path"))
				{
					Vector3[] points = (Vector3[])args["path"];
					path = new Vector3[points.Length + 1];
					path[0] = Position;
					points.CopyTo(path, 1);
					break;
				}
				Vector3 position = (Vector3)args["position"];
				from = reverse ? position : Position;
				to = reverse ? Position : position;
				break;
			case "scale":
				Vector3 scale = (Vector3)args["scale"];
				from = reverse ? scale : transform.localScale;
				to = reverse ? transform.localScale : scale;
				break;
			case "rotate":
				from = (Vector3)args["rotation"];
				to = Rotation;
				break;
			case "shake":
				to = Position;
				break;
			case "shakescale":
				to = transform.localScale;
				break;
			case "color":
				fromColor = Color;
				toColor = (Color)args["color"];
				break;
		}
		Apply(0f);
	}

	iTween[] TweensHere()
	{
		return System.Array.FindAll(GetComponentsInChildren<iTween>(true), t => t.gameObject == gameObject);
	}

	// The tint of the object's sprite renderer.
	Color Color
	{
		get
		{
			// This stub tints only the object's own sprite renderer, while iTween's ColorTo tints
			// the children as well by default.
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			return sprite != null ? sprite.color : UnityEngine.Color.white;
		}
		set
		{
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite != null) sprite.color = value;
		}
	}

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.Since(ref lastRealTime) : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= delta;
			if (delay > 0f) return;
			delta = -delay;
		}
		if (!running) Begin();
		elapsed += delta;
		float percent = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(percent);
		if (percent >= 1f) Destroy(this);
	}

	void Apply(float percent)
	{
		bool end = percent >= 1f;
		float eased = end ? 1f : Ease(easeType, percent);
		switch (kind)
		{
			case "move":
				Position = end ? (path != null ? path[path.Length - 1] : to) : path != null ? OnPath(eased) : from + (to - from) * eased;
				break;
			case "scale":
				transform.localScale = end ? to : from + (to - from) * eased;
				break;
			case "rotate":
				Rotation = end ? to : new Vector3(LerpAngle(from.x, to.x, eased), LerpAngle(from.y, to.y, eased), LerpAngle(from.z, to.z, eased));
				break;
			case "shake":
				Position = end ? to : to + Shake((Vector3)args["amount"], percent);
				break;
			case "shakescale":
				transform.localScale = end ? to : to + Shake((Vector3)args["amount"], percent);
				break;
			case "color":
				Color = end ? toColor : UnityEngine.Color.Lerp(fromColor, toColor, eased);
				break;
		}
	}

	// The point at a share of the polyline's length through the path's points.
	Vector3 OnPath(float share)
	{
		// This stub follows the path in straight segments measured by length, while iTween runs a
		// path as a curved spline through its points.
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float left = Mathf.Clamp01(share) * total;
		for (int i = 1; i < path.Length; i++)
		{
			float length = Vector3.Distance(path[i - 1], path[i]);
			if (left <= length && length > 0f) return Vector3.Lerp(path[i - 1], path[i], left / length);
			left -= length;
		}
		return path[path.Length - 1];
	}

	// A random offset within the amount, dying away as the shake runs.
	static Vector3 Shake(Vector3 amount, float percent)
	{
		float fade = 1f - percent;
		return new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z)) * fade;
	}

	static float LerpAngle(float a, float b, float t)
	{
		float difference = ((b - a) % 360f + 540f) % 360f - 180f;
		return a + difference * t;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear: return t;
			case EaseType.easeOutQuad: return -t * (t - 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
			case EaseType.spring:
				return 1f + (float)System.Math.Exp(-6f * t) * Mathf.Sin(t * Mathf.PI * 2.5f - Mathf.PI / 2f);
			default: return 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
