/*
 * On enable, clears the label when SendPackage.sp reports text type 1 or 2; any other value leaves
 * it unchanged.
 */
using UnityEngine;

public class ShowPackageContext : MonoBehaviour 
{
	public UILabel label;

	void OnEnable()
	{
		if(SendPackage.sp != null)
		{
			int temp = SendPackage.sp.showTextType();
			switch(temp)
			{
			case 0:
				break;
			case 1:
			case 2:
				if(label != null)
				{
					label.text = string.Empty;
				}
				break;
			}
		}
	}
}
