using UnityEngine;

/// <summary>
/// Plays a small animation on an interface sprite; LOOP_ROTATE turns it round and round until the
/// object is hidden.
/// </summary>
public class PlayUISpritAnimation : MonoBehaviour
{
	public enum PlayMode
	{
		LOOP_ROTATE
	}

	/// <summary>
	/// Degrees a second.
	/// </summary>
	public float rotateSpeed = 180f;

	bool isPlaying = false;
	PlayMode mode;

	public void play(PlayMode playMode)
	{
		mode = playMode;
		isPlaying = true;
	}

	void Update()
	{
		if (isPlaying && mode == PlayMode.LOOP_ROTATE)
		{
			transform.localEulerAngles += new Vector3(0, 0, -rotateSpeed * Time.deltaTime);
		}
	}

	void OnDisable()
	{
		isPlaying = false;
	}
}
