using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public class HostOptions
{
	public string PrefsPath;
	public bool Offline;
	public bool Log;
}

// Plays Unity's part: the build's scene list, the frame loop and the player's commands (DESIGN.md, "Start").
public class HostRunner
{
	public const int FramesPerSecond = 30;
	public static readonly string[] SceneNames = { "StartMenu", "LevelSelectMap", "xiao3", "AnimationScene" };

	static readonly Assembly game = typeof(MenuUICtrl).Assembly;

	readonly StringBuilder printed = new StringBuilder();
	readonly Action<string> echo;

	public bool Ended { get; private set; }

	HostRunner(Action<string> echo)
	{
		this.echo = echo;
	}

	// Starts the game as a fresh launch: scene 0 loaded and its first frame run. echo (may be null)
	// receives each printed line as it happens.
	public static HostRunner Start(HostOptions options, Action<string> echo = null)
	{
		HostRunner runner = new HostRunner(echo);
		StubEngine.Reset();
		ResetGameStatics();
		StubEngine.Output = runner.Print;
		StubEngine.LogEnabled = options.Log;
		StubEngine.Offline = options.Offline;
		StubEngine.PrefsPath = options.PrefsPath;
		StubEngine.SetSceneList(SceneNames, SetUpScene);
		Application.LoadLevel(0);
		runner.Frames(1);
		return runner;
	}

	// A launch starts with the game's statics as the program's first load leaves them.
	static void ResetGameStatics()
	{
		foreach (Type type in game.GetTypes())
		{
			if (type.ContainsGenericParameters)
				continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			if (type.TypeInitializer != null)
				type.TypeInitializer.Invoke(null, null);
		}
	}

	static void SetUpScene(string name)
	{
		SceneKit.BeginScene();
		typeof(Scenes).GetMethod(name, BindingFlags.Public | BindingFlags.Static).Invoke(null, null);
	}

	void Print(string line)
	{
		printed.AppendLine(line);
		if (echo != null)
			echo(line);
	}

	void Frames(int count)
	{
		for (int k = 0; k < count && !Ended; k++)
		{
			StubEngine.Frame(1f / FramesPerSecond);
			// The server answers on its own thread in real time: game time waits for it (5 s at most).
			for (int waited = 0; waited < 500 && Connecting(); waited++)
				System.Threading.Thread.Sleep(10);
			if (StubEngine.QuitRequested)
				Ended = true;
		}
	}

	static bool Connecting()
	{
		return StubEngine.AllObjects().Any(o => o.GetComponent<ConnectServer>() != null && o.GetComponent<ConnectServer>().connectResult == ConnectResult.CONNECTING);
	}

	// Runs one command line; returns what was printed meanwhile.
	public string Run(string line)
	{
		printed.Length = 0;
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || Ended)
			return "";
		string[] args = words.Skip(1).ToArray();
		try
		{
			Command(words[0], args, line);
		}
		catch (Exception e)
		{
			Print("bad command: " + line.Trim() + " (" + e.Message + ")");
		}
		return printed.ToString();
	}

	void Command(string name, string[] args, string line)
	{
		switch (name)
		{
			case "click": Click(args); break;
			case "send": Send(args); break;
			case "key": Key(args); break;
			case "tap": Tap(args); break;
			case "swap": Swap(args); break;
			case "touch": Touch(args); break;
			case "type": Type(line.Trim().Substring(4).Trim()); break;
			case "wait": Frames(Math.Max(1, (int)Math.Round(double.Parse(args[0], CultureInfo.InvariantCulture) * FramesPerSecond))); break;
			case "show": Show(); break;
			case "quit": Application.Quit(); Frames(1); break;
			default: Print("unknown command: " + name); break;
		}
	}

	// click [object/]Script.method [args]: the live behaviour (active first) gets the call.
	void Click(string[] args)
	{
		string target = args[0];
		int slash = target.LastIndexOf('/');
		string objectName = slash < 0 ? null : target.Substring(0, slash);
		string[] scriptAndMethod = target.Substring(slash + 1).Split('.');
		Type script = FindScript(scriptAndMethod[0]);
		Component behaviour = script == null ? null : LiveComponents(script)
			.Where(c => objectName == null || c.gameObject.name == objectName)
			.OrderBy(c => IsActive(c) ? 0 : 1)
			.FirstOrDefault();
		if (behaviour == null)
		{
			Print("no " + target.Substring(0, target.LastIndexOf('.')) + " in the scene");
			return;
		}
		// a button whose collider is off takes no press (locked levels)
		Collider button = behaviour.GetComponent<Collider>();
		if (button != null && !button.enabled)
		{
			Print(behaviour.gameObject.name + " does not take the press");
			return;
		}
		string[] values = args.Skip(1).ToArray();
		MethodInfo method = null;
		object[] parameters = null;
		foreach (MethodInfo candidate in script.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (candidate.Name != scriptAndMethod[1] || candidate.GetParameters().Length != values.Length)
				continue;
			try
			{
				parameters = candidate.GetParameters().Select((p, k) => Convert(values[k], p.ParameterType)).ToArray();
				method = candidate;
				break;
			}
			catch (Exception)
			{
				// the arguments do not fit this overload
			}
		}
		if (method == null)
		{
			Print("no " + scriptAndMethod[0] + "." + scriptAndMethod[1] + " taking " + string.Join(" ", values));
			return;
		}
		// a button whose onClick calls the handler takes the press itself (a toggle on it flips too)
		UIButton[] buttons = LiveComponents(typeof(UIButton)).Cast<UIButton>()
			.Where(b => values.Length == 0 && IsActive(b) && b.onClick.Any(d => d.target == behaviour && d.methodName == method.Name)).ToArray();
		if (buttons.Length > 0)
		{
			UIButton pressed = buttons.FirstOrDefault(b => b.collider == null || b.collider.enabled);
			if (pressed == null)
				Print(buttons[0].gameObject.name + " does not take the press");
			else
				pressed.gameObject.SendMessage("OnClick");
			Frames(1);
			return;
		}
		try
		{
			method.Invoke(behaviour, parameters);
		}
		catch (TargetInvocationException e)
		{
			Print("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
		Frames(1);
	}

	// send object Message [arg]: the engine's SendMessage, the argument converted to what the receiver takes.
	void Send(string[] args)
	{
		GameObject target = StubEngine.AllObjects().Where(o => o.name == args[0])
			.OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault();
		if (target == null)
		{
			Print("no object " + args[0]);
			return;
		}
		if (args.Length < 3)
		{
			target.SendMessage(args[1]);
		}
		else
		{
			Type parameterType = typeof(string);
			foreach (Component component in Components(target))
			{
				MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == args[1] && m.GetParameters().Length == 1);
				if (method != null)
				{
					parameterType = method.GetParameters()[0].ParameterType;
					break;
				}
			}
			target.SendMessage(args[1], Convert(args[2], parameterType));
		}
		Frames(1);
	}

	void Key(string[] args)
	{
		Input.SetKeyDownForFrame((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true));
		Frames(1);
	}

	void Touch(string[] args)
	{
		Vector3 point = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), 0);
		PointerDownUp(point, point);
	}

	void Tap(string[] args)
	{
		Vector3 point = CellPoint(int.Parse(args[0]), int.Parse(args[1]));
		PointerDownUp(point, point);
	}

	void Swap(string[] args)
	{
		Vector3 from = CellPoint(int.Parse(args[0]), int.Parse(args[1]));
		Vector3 to = CellPoint(int.Parse(args[2]), int.Parse(args[3]));
		PointerDownUp(from, to);
	}

	// Down at one point, moved (when it differs) and up at the other, a frame each.
	void PointerDownUp(Vector3 down, Vector3 up)
	{
		Input.SetPointer(down, true);
		Frames(1);
		if (up != down)
		{
			Input.SetPointer(up, true);
			Frames(1);
		}
		Input.SetPointer(up, false);
		Frames(1);
	}

	// The screen point of board cell (i,j): CalControl.elementPos through the main camera.
	Vector3 CellPoint(int i, int j)
	{
		CalControl calControl = LiveComponents(typeof(CalControl)).Cast<CalControl>().First(IsActive);
		Vector3 point = Camera.main.WorldToScreenPoint(calControl.elementPos[i, j]);
		return new Vector3(point.x, point.y, 0);
	}

	// type text: the text goes to the active label the scene marks as the input (a name holding "Input").
	void Type(string text)
	{
		UILabel input = LiveComponents(typeof(UILabel)).Cast<UILabel>()
			.FirstOrDefault(label => IsActive(label) && label.gameObject.name.Contains("Input"));
		if (input == null)
		{
			Print("no input on the screen");
			return;
		}
		input.text = text;
		Frames(1);
	}

	// The screen as the next frame leaves it: labels, toggles, open panels, music, the touch points of
	// colliders outside the UI, and in a level the board.
	void Show()
	{
		Frames(1);
		Print("scene: " + Application.loadedLevelName);
		foreach (UILabel label in LiveComponents(typeof(UILabel)).Cast<UILabel>())
		{
			if (IsActive(label) && label.alpha > 0 && !string.IsNullOrEmpty(label.text))
				Print(label.gameObject.name + ": " + label.text.Replace("\n", " / "));
		}
		foreach (UIToggle toggle in LiveComponents(typeof(UIToggle)).Cast<UIToggle>())
		{
			if (IsActive(toggle))
				Print(toggle.gameObject.name + ": " + (toggle.value ? "[x]" : "[ ]"));
		}
		// a panel the game copies with Instantiate shows as its copy, "Name(Clone)"
		HashSet<string> panelNames = new HashSet<string>(SceneKit.Panels.Where(panel => panel != null).Select(panel => panel.name + "(Clone)"));
		string[] panels = SceneKit.Panels.Where(panel => panel != null && IsOpen(panel))
			.Concat(StubEngine.AllObjects().Where(copy => IsOpen(copy) && panelNames.Contains(copy.name)))
			.Select(panel => panel.name).ToArray();
		if (panels.Length > 0)
			Print("panels: " + string.Join(", ", panels));
		foreach (AudioSource source in LiveComponents(typeof(AudioSource)).Cast<AudioSource>())
		{
			if (source.isPlaying && source.clip != null)
				Print("playing " + source.clip.name + " (" + source.gameObject.name + "), volume " + source.volume.ToString(CultureInfo.InvariantCulture));
		}
		Camera camera = Camera.main;
		if (camera != null)
		{
			foreach (BoxCollider box in LiveComponents(typeof(BoxCollider)).Cast<BoxCollider>())
			{
				// board cells are shown as the board (tap i j)
				if (!IsActive(box) || !box.enabled || UnderUIRoot(box.transform) || box.GetComponent<CalSelf>() != null)
					continue;
				Vector3 point = camera.WorldToScreenPoint(box.transform.position);
				if (point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height)
					Print("touch " + box.gameObject.name + ": " + Mathf.RoundToInt(point.x) + " " + Mathf.RoundToInt(point.y));
			}
		}
		ShowBoard();
	}

	// In a level: the board as rows of colour letters, then moves or time, score and tasks.
	void ShowBoard()
	{
		CalControl calControl = LiveComponents(typeof(CalControl)).Cast<CalControl>().FirstOrDefault(IsActive);
		if (calControl == null)
			return;
		CalSelf[,] elements = calControl.elements_self;
		if (elements != null)
		{
			// elements_self[i,j]: i across, j up; the top row first, each row after its j.
			for (int j = elements.GetLength(1) - 1; j >= 0; j--)
			{
				StringBuilder row = new StringBuilder(j.ToString().PadLeft(2) + " ");
				for (int i = 0; i < elements.GetLength(0); i++)
				{
					CalSelf element = elements[i, j];
					row.Append(element == null || element.tag == "Untagged" || element.tag == "" ? '.' : element.tag[0]);
				}
				Print(row.ToString());
			}
			string[] pieces = elements.Cast<CalSelf>().Where(e => e != null && PieceName(e) != null)
				.Select(e => e.i + "," + e.j + " " + PieceName(e)).ToArray();
			if (pieces.Length > 0)
				Print("pieces: " + string.Join("; ", pieces));
		}
		CalScore calScore = CalScore.GetInstance;
		Print(calScore.isTime ? "time: " + calScore.totalTime : "moves: " + calScore.totalMoveCount);
		Print("score: " + calScore.integral);
		if (calScore.taskHashNew.Count > 0)
			Print("tasks: " + string.Join(", ", calScore.taskHashNew.Keys.Cast<object>().Select(key => key + " " + calScore.taskHashNew[key]).ToArray()));
	}

	// The level's own pieces by SpecialDataInfo's indices; a plain tile has none.
	static string PieceName(CalSelf element)
	{
		int index = element.index_element;
		if (index >= 7 && index <= 24)
			return element.tag + new[] { " row", " column", " bomb" }[(index - 7) % 3];
		if (index == 25)
			return "jewel";
		if (index == 59)
			return "bomb " + element.boomCount + " turns";
		if (index == 60)
			return "target";
		if (index == 71)
			return "door body";
		if (index > 71 && index <= 78)
			return element.tag + " door head";
		return element.GetComponent<SelfChange>() != null ? element.tag + " changing" : null;
	}

	// active, and not shrunk to nothing (the game hides some panels by their scale)
	static bool IsOpen(GameObject panel)
	{
		return panel.activeInHierarchy && panel.transform.localScale.x != 0;
	}

	static bool UnderUIRoot(Transform transform)
	{
		for (Transform t = transform; t != null; t = t.parent)
		{
			if (t.GetComponent<UIRoot>() != null)
				return true;
		}
		return false;
	}

	static bool IsActive(Component component)
	{
		Behaviour behaviour = component as Behaviour;
		return component.gameObject.activeInHierarchy && (behaviour == null || behaviour.enabled);
	}

	static Type FindScript(string name)
	{
		return game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes())
			.FirstOrDefault(type => type.Name == name && typeof(Component).IsAssignableFrom(type));
	}

	static IEnumerable<Component> Components(GameObject owner)
	{
		return owner.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == owner);
	}

	static IEnumerable<Component> LiveComponents(Type type)
	{
		return StubEngine.AllObjects().SelectMany(Components).Where(c => type.IsInstanceOfType(c));
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(string))
			return text;
		if (type.IsEnum)
			return Enum.Parse(type, text, true);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}
