// Stand-in for the NGUI library (UIButtonColor): tints its target widget with the colour of its
// state (normal or disabled).
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Disabled }

	public Color disabledColor = Color.grey;
	Color mDefaultColor = Color.white;
	State mState = State.Normal;

	// The object whose widget is tinted: the button's own.
	public GameObject tweenTarget { get { return gameObject; } }

	public Color defaultColor
	{
		get { return mDefaultColor; }
		set
		{
			mDefaultColor = value;
			if (mState == State.Normal) SetState(State.Normal, true);
		}
	}

	// The tint is applied at once whether or not it is asked to be immediate.
	public void SetState(State state, bool immediate)
	{
		mState = state;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if (widget != null) widget.color = state == State.Disabled ? disabledColor : mDefaultColor;
	}
}
