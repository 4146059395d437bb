/*
 * Calls the method named methodname on the game UI controller through SendMessage.
 */
using UnityEngine;

public class OnClickSendMesageToTarget : MonoBehaviour {
     public string methodname;
	GlobeData_UI mGoda=GlobeData_UI.GetInstance;
	CalScore calScore=CalScore.GetInstance;
		
	public void startEventDelegate(){
			calScore.gameUICtrl.SendMessage(methodname);
	}
}
