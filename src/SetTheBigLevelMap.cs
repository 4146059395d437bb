using UnityEngine;

/// <summary>
/// One area's button on the big map (GlobelUICtrl.bigLevelMap), named by the area's index. When
/// the scene wakes it gives GlobeData_UI its collider and its place (GlobelUICtrl reads them in
/// Start); its onClick first makes its area the current one, then opens the area's ring.
/// </summary>
public class SetTheBigLevelMap : MonoBehaviour
{
	private GlobeData_UI mGoDa = GlobeData_UI.GetInstance;

	void Awake()
	{
		int index = int.Parse(name);
		BoxCollider box = GetComponent<BoxCollider>();
		mGoDa.myMapButton[index] = box;
		mGoDa.myMapColliderBounds[index] = box.size;
		mGoDa.addLevelTransInList(name, transform);
	}

	public void chooseThisMap()
	{
		mGoDa.CurrentMap = int.Parse(name);
	}
}
