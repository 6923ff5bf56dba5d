// Stand-in for Unity's Android bridge and the phone's in-app billing (not a real one): the activity
// passes inAppInitCallByUnity to a billing that answers unpaid, as the plug-in answers a game, by
// sending iabBuyFailedResult(reason). Only a test's own call may set it to answer otherwise.
namespace UnityEngine {

	public class AndroidJavaObject {
		public const string Unpaid = "iabBuyFailedResult";

		// How the billing answers the next purchase: Unpaid, iabBuySuccessResult or iabAlreadyOwned.
		public static string billingAnswer = Unpaid;

		public void Call(string methodName, params object[] args){
			if(methodName == "inAppInitCallByUnity"){
				string answer = billingAnswer;
				billingAnswer = Unpaid;
				Engine.Send(answer, answer == Unpaid ? "no payment was made" : args[1]);
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className){}

		public FieldType GetStatic<FieldType>(string fieldName){
			return (FieldType)(object)new AndroidJavaObject();
		}
	}
}
