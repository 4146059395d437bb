/*
 * On Start, sets buttonLabel to SendPackage.buttonLabel and replaces each of SendPackage's three
 * old labels in connextLabel's text with that same label.
 */
using UnityEngine;

public class PackageLabel : MonoBehaviour {

	public UILabel connextLabel;
	public UILabel buttonLabel;
	
	void Start () {
		if(buttonLabel != null)
		{
			buttonLabel.text = SendPackage.buttonLabel;
		}
		if(connextLabel!=null)
		{
			connextLabel.text = connextLabel.text.Replace(SendPackage.oldLabel1,SendPackage.buttonLabel);
			connextLabel.text = connextLabel.text.Replace(SendPackage.oldLabel2,SendPackage.buttonLabel);
			connextLabel.text = connextLabel.text.Replace(SendPackage.oldLabel3,SendPackage.buttonLabel);
		}
	}

}
