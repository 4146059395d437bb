// Stand-in for the NGUI library (UIButton): a click runs its onClick list while the button and
// its collider are enabled; normalSprite is the sprite its target shows.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public string normalSprite
	{
		set
		{
			UISprite sprite = tweenTarget.GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	void OnClick()
	{
		if (enabled && (collider == null || collider.enabled)) EventDelegate.Execute(onClick);
	}
}
