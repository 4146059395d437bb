// Stand-in for Unity's Input and KeyCode (UnityEngine): keys and the pointer (mouse button 0) as
// the host sets them; a key is down for one frame, the pointer's changes come one a frame in order.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The keys the scripts ask for: Escape and A by KeyCode, c, l, p and v by name.
	public enum KeyCode
	{
		Escape = 27, A = 97, C = 99, L = 108, P = 112, V = 118
	}

	public static class Input
	{
		struct PointerEvent
		{
			public Vector3 position;
			public bool down;
		}

		static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly Queue<PointerEvent> pointerEvents = new Queue<PointerEvent>();
		static bool held, downEdge, upEdge;
		static Vector3 position;
		internal static Vector3 pressPosition;

		// Host side -----------------------------------------------------------------------------
		public static void SetKeyDownForFrame(KeyCode key) { queuedKeys.Add(key); }
		public static void SetPointer(Vector3 screenPosition, bool down)
		{
			pointerEvents.Enqueue(new PointerEvent { position = screenPosition, down = down });
		}

		internal static void BeginFrame()
		{
			keysDown.Clear();
			keysDown.UnionWith(queuedKeys);
			queuedKeys.Clear();
			downEdge = upEdge = false;
			if (pointerEvents.Count > 0)
			{
				PointerEvent e = pointerEvents.Dequeue();
				position = e.position;
				if (e.down && !held) { held = downEdge = true; pressPosition = position; }
				else if (!e.down && held) { held = false; upEdge = true; }
			}
		}

		internal static void EndFrame()
		{
			keysDown.Clear();
			downEdge = upEdge = false;
		}

		internal static void Reset()
		{
			queuedKeys.Clear();
			pointerEvents.Clear();
			EndFrame();
			held = false;
			position = pressPosition = Vector3.zero;
		}

		// Script side ---------------------------------------------------------------------------
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(KeyNamed(name)); }

		static KeyCode KeyNamed(string name)
		{
			KeyCode key;
			if (Enum.TryParse(name, true, out key)) return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		public static bool anyKeyDown { get { return keysDown.Count > 0 || downEdge; } }
		public static bool anyKey { get { return keysDown.Count > 0 || held; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && downEdge; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && upEdge; }
		public static Vector3 mousePosition { get { return position; } }
	}
}
