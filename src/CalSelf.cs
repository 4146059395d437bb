using UnityEngine;

/// <summary>
/// One tile of the board: its cell, its element index (SpecialDataInfo) and its part. The tag is
/// the colour name; the name is used as a state by SelfMoveing and PassWordDoor.
/// </summary>
public class CalSelf : MonoBehaviour
{
	public int i, j;
	public int index_element;
	public Effect effect;
	public Renderer myRenderer;
	/// <summary>
	/// Turns left on a bomb tile (element 59).
	/// </summary>
	[HideInInspector]
	public int boomCount;

	bool isSelected = false;

	/// <summary>
	/// Marks the tile as picked for a move by showing it larger.
	/// </summary>
	public void selectElement()
	{
		isSelected = true;
		transform.localScale = Vector3.one * 1.2f;
	}

	public void clearSelectElement()
	{
		if (isSelected)
		{
			isSelected = false;
			transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Called by SelfMoveing when a move ends: the spring ease may stop off the cell, so the tile
	/// settles on its cell's point.
	/// </summary>
	public void endMoving()
	{
		CalControl calControl = CalScore.GetInstance.calControl;
		if (calControl != null && calControl.elements_self[i, j] == this)
		{
			transform.position = calControl.elementPos[i, j];
		}
	}
}
