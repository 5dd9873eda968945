// Stand-in for the in-app billing service: no payment can be made here, so every purchase
// answers unpaid. Only a test's own call may set paid.
namespace Billing
{
	public static class InAppBilling
	{
		public static bool paid;

		public static bool Purchase(string product)
		{
			UnityEngine.Debug.Log("Billing stand-in: " + product + (paid ? " paid" : " not paid"));
			return paid;
		}
	}
}
