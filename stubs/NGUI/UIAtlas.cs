// Stand-in for the NGUI library (UIAtlas): the atlas art is not shipped, so every sprite name
// that is asked for is there, as a blank entry.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public UISpriteData GetSprite(string name)
	{
		return string.IsNullOrEmpty(name) ? null : new UISpriteData();
	}
}

public class UISpriteData
{
}
