using UnityEngine;

static partial class Scenes
{
	// Scene 3: the intro played on the first start: tapping the figure walks it along its path,
	// then the map loads.
	public static void AnimationScene()
	{
		GameObject cameraObject = SceneKit.Make("Main Camera");
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographicSize = 5;
		cameraObject.AddComponent<RayCheck>().camera_ = camera;

		PlayMovePathAnimation figure = SceneKit.Add<PlayMovePathAnimation>("figure");
		figure.transform.position = new Vector3(-2, -3, 0);
		figure.gameObject.AddComponent<BoxCollider>();
		Vector3[] path = { new Vector3(-2, -3, 0), new Vector3(-1, 0, 0), new Vector3(1, 1, 0), new Vector3(2, 3, 0) };
		figure.pathPoints = new Transform[path.Length];
		for (int k = 0; k < path.Length; k++)
		{
			figure.pathPoints[k] = SceneKit.Make("path/" + k).transform;
			figure.pathPoints[k].position = path[k];
		}

		SceneKit.Add<UIRoot>("UI Root");
		AddStartLoading("UI Root");
	}
}
