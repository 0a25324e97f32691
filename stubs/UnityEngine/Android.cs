// Stand-in for the Android activity (UnityEngine AndroidJavaClass / AndroidJavaObject): every Call is
// printed; the phone's billing answers unpaid and checkNetwork answers the phone's network state.
// The user's answers to dialogs come back through UnitySendMessage (the player's `answer`).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		/// <summary>Items that a test's own call made paid; the billing stand-in answers unpaid for all others.</summary>
		public static readonly HashSet<string> PaidItems = new HashSet<string>();

		public void Call(string methodName, params object[] args)
		{
			Host.Event("[phone] " + methodName + (args.Length == 0 ? "" : " " + string.Join(" | ", args)));
			if (methodName == "BuyItem")
			{
				string item = (string)args[0];
				bool paid = PaidItems.Remove(item);
				Host.Event("[billing] " + item + (paid ? " ok" : " cancel"));
				if (paid) { UnitySendMessage("AndroidManager", "PurchaseResult", "ok"); UnitySendMessage("AndroidManager", "PurchaseOk", item); }
				else { UnitySendMessage("AndroidManager", "PurchaseResult", "cancel"); UnitySendMessage("AndroidManager", "PurchaseCancel", item); }
			}
			else if (methodName == "checkNetwork")
				UnitySendMessage("AndroidManager", "checkNetworkResult", Host.Offline ? "false" : "true");
		}

		/// <summary>The phone's message to a scene object, delivered at the next frame.</summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Host.Later(0f, () =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null) Debug.LogError("UnitySendMessage: object " + objectName + " not found");
				else go.SendMessage(methodName, message);
			});
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly AndroidJavaObject activity = new AndroidJavaObject();
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) { return (T)(object)activity; }
	}
}
