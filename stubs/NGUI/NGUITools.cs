// Stand-in for the NGUI library (NGUITools): the helpers the scripts call: the UI sound volume
// and its one-shot sounds, children made from a prefab, lookups up the tree, camera corners.
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1f;

	// Plays the clip once at soundVolume through an AudioSource on the main camera.
	public static void PlaySound(AudioClip clip)
	{
		Camera cam = Camera.main;
		if (clip == null || cam == null || soundVolume < 0.01f) return;
		AudioSource source = cam.GetComponent<AudioSource>();
		if (source == null) source = cam.gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(clip, soundVolume);
	}

	// A copy of the prefab under the parent, at the parent's origin, unrotated, unscaled, on its layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	// The T on the object or the nearest of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null) return found;
		}
		return null;
	}

	// The corners of the camera's view at the depth (bottom left, top left, top right, bottom
	// right), in relativeTo's local space.
	public static Vector3[] GetWorldCorners(Camera cam, float depth, Transform relativeTo)
	{
		float w = Screen.width, h = Screen.height;
		Vector3[] corners =
		{
			cam.ScreenToWorldPoint(new Vector3(0f, 0f, depth)),
			cam.ScreenToWorldPoint(new Vector3(0f, h, depth)),
			cam.ScreenToWorldPoint(new Vector3(w, h, depth)),
			cam.ScreenToWorldPoint(new Vector3(w, 0f, depth)),
		};
		if (relativeTo != null)
			for (int i = 0; i < 4; i++) corners[i] = relativeTo.InverseTransformPoint(corners[i]);
		return corners;
	}
}
