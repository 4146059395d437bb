using UnityEngine;

/// <summary>
/// A board cell picked for a tool: its world position and its indices.
/// </summary>
public class ChangeInfo
{
	public Vector3 pos;
	public int i, j;
}
