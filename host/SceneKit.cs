using System.Collections.Generic;
using UnityEngine;

// Builds the objects of a scene while the host sets the scene up: paths "a/b/c" under the
// scene's roots (objects kept from an earlier scene are not looked at).
public static class SceneKit
{
	static readonly List<GameObject> roots = new List<GameObject>();
	static readonly List<GameObject> panels = new List<GameObject>();

	// Called by the host before each scene's setup.
	public static void BeginScene()
	{
		roots.Clear();
		panels.RemoveAll(panel => panel == null);
	}

	// Finds or creates the object at the path, creating the missing parents; new objects are active.
	public static GameObject Make(string path)
	{
		string[] names = path.Split('/');
		GameObject current = roots.Find(root => root != null && root.name == names[0]);
		if (current == null)
		{
			current = new GameObject(names[0]);
			roots.Add(current);
		}
		for (int k = 1; k < names.Length; k++)
		{
			Transform child = current.transform.FindChild(names[k]);
			if (child == null)
			{
				child = new GameObject(names[k]).transform;
				child.parent = current.transform;
			}
			current = child.gameObject;
		}
		return current;
	}

	public static T Add<T>(string path) where T : Component
	{
		return Make(path).AddComponent<T>();
	}

	// Make(path), marked as a panel: `show` lists it by name while it is active.
	public static GameObject Panel(string path)
	{
		GameObject panel = Make(path);
		if (!panels.Contains(panel))
			panels.Add(panel);
		return panel;
	}

	public static IEnumerable<GameObject> Panels
	{
		get { return panels; }
	}
}
