using UnityEngine;

/// <summary>
/// Bubble effect on a button. CreatNewAnimation puts a looping clip on the object's Animation:
/// a soft squash and stretch of the scale, or with State.Jump a hop of jumpHeight.
/// </summary>
public class eff_qipao : MonoBehaviour
{
	public enum State
	{
		Bubble, Jump
	}
	public State state = State.Bubble;
	public float jumpHeight = 20f;

	private string clipName = "qipao";
	private Vector3 originPos;
	private Vector3 originScale;

	void Awake()
	{
		originPos = transform.localPosition;
		originScale = transform.localScale;
	}

	public void CreatNewAnimation()
	{
		if (animation == null)
		{
			gameObject.AddComponent<Animation>();
		}
		AnimationClip clip = new AnimationClip();
		if (state == State.Jump)
		{
			// Up and down in half a second, from where the button rests.
			AnimationCurve curveY = new AnimationCurve();
			curveY.AddKey(0f, originPos.y);
			curveY.AddKey(0.25f, originPos.y + jumpHeight);
			curveY.AddKey(0.5f, originPos.y);
			clip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		}
		else
		{
			// Wider and lower, then narrower and taller, back to rest in 1.2 seconds.
			AnimationCurve curveX = new AnimationCurve();
			AnimationCurve curveY = new AnimationCurve();
			curveX.AddKey(0f, originScale.x);
			curveX.AddKey(0.3f, originScale.x * 1.08f);
			curveX.AddKey(0.6f, originScale.x * 0.95f);
			curveX.AddKey(1.2f, originScale.x);
			curveY.AddKey(0f, originScale.y);
			curveY.AddKey(0.3f, originScale.y * 0.92f);
			curveY.AddKey(0.6f, originScale.y * 1.05f);
			curveY.AddKey(1.2f, originScale.y);
			clip.SetCurve("", typeof(Transform), "localScale.x", curveX);
			clip.SetCurve("", typeof(Transform), "localScale.y", curveY);
		}
		animation.AddClip(clip, clipName);
		animation.wrapMode = WrapMode.Loop;
		animation.Play(clipName);
	}
}
