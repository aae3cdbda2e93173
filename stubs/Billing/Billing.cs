// Stand-in for the phone's store (the billing service behind PlatformCenter.callBilling), not any maker's SDK.
// It takes a purchase request and answers unpaid: nothing is reported until a test calls Store.pay().
using System;

namespace Billing
{
	public static class Store
	{
		/// <summary>Product id of the request waiting for an answer, or null.</summary>
		public static string pending;
		static Action<string> onPaid;

		public static void purchase(string product, Action<string> paid)
		{
			pending = product;
			onPaid = paid;
		}

		/// <summary>Test hook: the store reports the waiting request as paid. Returns false when none waits.</summary>
		public static bool pay()
		{
			if (pending == null)
				return false;
			string product = pending;
			Action<string> paid = onPaid;
			pending = null;
			onPaid = null;
			paid(product);
			return true;
		}
	}
}
