// Stand-in for the NGUI library (UITexture): keeps the texture it shows.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;
}
