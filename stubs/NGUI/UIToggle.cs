// Stand-in for the NGUI library (UIToggle): keeps its value, which starts as startsActive and
// flips on a click; the active sprite shows while the value is true.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive;
	public UIWidget activeSprite;
	bool mValue;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set
		{
			if (!mStarted)
			{
				startsActive = value;
				return;
			}
			mValue = value;
			if (activeSprite != null) activeSprite.alpha = value ? 1f : 0f;
		}
	}

	void Start()
	{
		mStarted = true;
		value = startsActive;
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}
