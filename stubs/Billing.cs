// Stand-in for the in-app billing SDK: every purchase is answered unpaid. Only a test's own call,
// setting answerPaid from the test project, makes it answer paid.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public interface IGSSInAppPurchases
{
	void PurchaseSuccessful(string id);
	void PurchaseFailed(string id);
}

public class GSSInAppPurchases
{
	public class SKU
	{
		public string ID;
	}

	public static readonly GSSInAppPurchases instance = new GSSInAppPurchases();
	internal static bool answerPaid;
	/// <summary>[0] Remove Ads, [1] Unlock All.</summary>
	public readonly SKU[] SKUS = { new SKU { ID = "remove_ads" }, new SKU { ID = "unlock_all" } };

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		if (answerPaid) {
			listener.PurchaseSuccessful(id);
		}
		else {
			Console.WriteLine("purchase failed: " + id);
			listener.PurchaseFailed(id);
		}
	}
}
