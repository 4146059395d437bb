using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the board's tiles with the material of their element, and keeps the dark covers the
/// tutorial lays over the cells it does not point at.
/// </summary>
public class ElementPool : MonoBehaviour
{
	/// <summary>
	/// The material of each element index (SpecialDataInfo), from Resources/Elements.
	/// </summary>
	public Material[] resourcesMats;

	[HideInInspector]
	public CalControl calControl;

	List<GameObject> leadObs = new List<GameObject>();
	int leadObsUsed = 0;

	void Awake()
	{
		if (resourcesMats == null || resourcesMats.Length == 0)
		{
			resourcesMats = new Material[SpecialDataInfo.GetInstance.passWordDoor_blue_index + 1];
			for (int k = 0; k < resourcesMats.Length; k++)
			{
				resourcesMats[k] = Resources.Load("Elements/element_" + k, typeof(Material)) as Material;
			}
		}
	}

	/// <summary>
	/// A new tile of element index with the tag tagName, standing at pos and held by cell (i,j).
	/// </summary>
	public CalSelf produce(int index, string tagName, int i, int j, Vector3 pos)
	{
		GameObject go = new GameObject("element");
		go.transform.position = pos;
		SpriteRenderer spr = go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider>().size = Vector3.one * calControl.cellSize;
		go.AddComponent<SelfMoveing>();
		CalSelf cs = go.AddComponent<CalSelf>();
		cs.myRenderer = spr;
		cs.i = i;
		cs.j = j;
		setElement(cs, index, tagName);
		calControl.elements_self[i, j] = cs;
		return cs;
	}

	public void setElement(CalSelf cs, int index, string tagName)
	{
		cs.index_element = index;
		cs.tag = tagName;
		cs.myRenderer.material = resourcesMats[index];
	}

	/// <summary>
	/// Puts away every cover.
	/// </summary>
	public void inIt_LeadObs()
	{
		for (int k = 0; k < leadObs.Count; k++)
		{
			leadObs[k].SetActive(false);
		}
		leadObsUsed = 0;
	}

	/// <summary>
	/// Lays a cover at pos, taking one put away before or making a new one.
	/// </summary>
	public void setLeadObs(Vector3 pos)
	{
		if (leadObsUsed == leadObs.Count)
		{
			GameObject ob = new GameObject("leadObs");
			ob.AddComponent<SpriteRenderer>().material = Resources.Load("Elements/leadObs", typeof(Material)) as Material;
			leadObs.Add(ob);
		}
		GameObject cover = leadObs[leadObsUsed++];
		cover.transform.position = pos;
		cover.SetActive(true);
	}
}
