/*
 * Holds a static handle to the scene loader. Either load overload resets the time scale, shows the
 * loading panel, starts an asynchronous scene load and forces a garbage collection.
 */
using UnityEngine;

public class StartLoading : MonoBehaviour 
{
	public static StartLoading sl;

	bool isLoading=false;

	Loading ld;
	public GameObject loadingPanel;

	void Start () 
	{
		sl = this;
	}

	public void load(int level)
	{
		// isLoading is only ever set, so each instance starts at most one load.
		if(isLoading)
			return;
		isLoading = true;

		AboutTimeParameter.changeTimeScale(1);
		if(loadingPanel != null)
		{
		    loadingPanel.SetActive(true);
		}
		Application.LoadLevelAsync(level);
		System.GC.Collect();
	}

	public void load(string levelName)
	{
		if(isLoading)
			return;
		isLoading = true;

		AboutTimeParameter.changeTimeScale(1);
		if(loadingPanel != null)
		{
		    loadingPanel.SetActive(true);
		}
		Application.LoadLevelAsync(levelName);
		System.GC.Collect();
	}
	
	Vector3 getPos()
	{	
		if(Application.loadedLevel == 2)
		{
			return new Vector3(110,-0.2f,0);
		}
		return new Vector3(0,-0.2f,0);
	}
}
