using UnityEngine;

/// <summary>
/// Finds the world point of a screen corner in the plane of this object, as seen by a camera.
/// </summary>
public class SelfAnchor : MonoBehaviour
{
	public enum Fashion
	{
		LEFT_TOP,
		RIGHT_TOP,
		LEFT_BOTTOM,
		RIGHT_BOTTOM
	}

	public Vector3 getAnchor(Fashion fashion, Camera cam)
	{
		float x = (fashion == Fashion.LEFT_TOP || fashion == Fashion.LEFT_BOTTOM) ? 0f : 1f;
		float y = (fashion == Fashion.LEFT_TOP || fashion == Fashion.RIGHT_TOP) ? 1f : 0f;
		// The depth keeps the point in this object's plane.
		float depth = transform.position.z - cam.transform.position.z;
		return cam.ViewportToWorldPoint(new Vector3(x, y, depth));
	}
}
