// Stand-in for Unity's Screen and GUI (UnityEngine): a 640x960 portrait phone screen, and the
// immediate-mode button of a debug screen, pressed by a pointer click inside it.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout = -2;
	}

	public static class GUI
	{
		static bool clicked;
		static Vector2 press, release;

		internal static void BeginFrame()
		{
			clicked = Input.GetMouseButtonUp(0);
			press = ToGui(Input.pressPosition);
			release = ToGui(Input.mousePosition);
		}

		// GUI space has its origin at the top left, the pointer at the bottom left.
		static Vector2 ToGui(Vector3 p) { return new Vector2(p.x, Screen.height - p.y); }

		// True in the frame the pointer is released inside the button after being pressed in it.
		public static bool Button(Rect position, string text)
		{
			return clicked && position.Contains(press) && position.Contains(release);
		}
	}
}
