// Plug-in stand-in (not Google Play billing): no store here. Every purchase answers unpaid (the
// buyer cancelled), unless a test's own call set TestNextPurchasePaid: then that one purchase is paid
// and handed, as the game's re-confirm step expects, to RequestRetryConsume on the NetworkManager object.
using UnityEngine;

public class GooglePurchaseTemplate
{
	public string SKU;
	public string developerPayload;
	public string signature;
	public string token;
}

public static class GPaymnetManagerExample
{
	public static bool TestNextPurchasePaid;
	static int purchases;

	public static bool isInited { get; private set; }

	public static void init() { isInited = true; Debug.Log("GPaymnetManagerExample.init"); }

	public static void purchase(string SKU, string developerPayload)
	{
		if (!TestNextPurchasePaid)
		{
			Debug.Log("GPaymnetManagerExample.purchase " + SKU + ": cancelled, unpaid");
			return;
		}
		TestNextPurchasePaid = false;
		purchases++;
		var product = new GooglePurchaseTemplate { SKU = SKU, developerPayload = developerPayload, token = "google-token-" + purchases, signature = "google-signature-" + purchases };
		Debug.Log("GPaymnetManagerExample.purchase " + SKU + ": paid, " + product.token);
		GameObject.Find("NetworkManager").SendMessage("RequestRetryConsume", product);
	}
}
