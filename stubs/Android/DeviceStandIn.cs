// Stand-in for the game's Java activity on the phone (UnityPlayer.currentActivity): SMS billing
// (`pay`, unpaid unless a test's own call says otherwise) and the device questions and dialogs the
// scripts ask of it. Its answers to Unity are sent as UnitySendMessage sends them: to the object
// that carries the live SendPackage.
namespace UnityEngine
{
	public static class DeviceStandIn
	{
		internal const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";
		static bool answerPaid;

		// Makes billing answer paid (true) or unpaid (false, as it starts); for tests only.
		public static void AnswerPaidForTest(bool paid)
		{
			answerPaid = paid;
		}

		internal static object Call(string method, object[] args)
		{
			switch (method)
			{
				case "pay":
					UnitySendMessage("SendPackage", answerPaid ? "getReward" : "getRewardFail", (string)args[0]);
					return null;
				case "getChangeData":
					return false;
				case "setMusic":
					return true;
				case "getTipType":
					return 0;
				case "showDialog":
					StubEngine.Output("[dialog] Exit: Quit the game?");
					return null;
				case "showQuit":
					StubEngine.Output("[dialog] Notice: The game cannot be opened, it will close.");
					return null;
				default:
					throw new System.Exception("java.lang.NoSuchMethodError: " + ActivityClass + "." + method);
			}
		}

		// The Java side's UnitySendMessage: the message with its text argument to the active object
		// carrying the given script.
		static void UnitySendMessage(string script, string method, string arg)
		{
			foreach (GameObject root in StubEngine.AllObjects())
			{
				if (root.transform.parent != null) continue;
				foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>())
					if (mb.GetType().Name == script)
					{
						mb.gameObject.SendMessage(method, arg);
						return;
					}
			}
			Debug.Log("UnitySendMessage: no active object carries " + script);
		}
	}
}
