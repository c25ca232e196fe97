// Plug-in stand-in (not the Naver in-app purchase plug-in): no store here. Every payment answers
// unpaid (the buyer cancelled), unless a test's own call set TestNextPurchasePaid: then that one
// payment is paid and stays owned until it is consumed; getPurchases lists the owned ones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace kr.telnozo.naver { class NamespaceMarker { } }

public class NIAPPurchase
{
	readonly Dictionary<string, string> data;
	internal NIAPPurchase(Dictionary<string, string> data) { this.data = data; }

	public string getProductCode() { return data["productCode"]; }
	public string getDeveloperPayload() { return data["developerPayload"]; }
	public string getPackageName() { return data["packageName"]; }
	public string getPurchaseToken() { return data["purchaseToken"]; }
	public string getSignature() { return data["signature"]; }
	public string getOriginalPurchaseAsJsonText() { return data["originalPurchaseAsJsonText"]; }
}

public class NIAPResult
{
	readonly string result;
	internal NIAPResult(string result) { this.result = result; }
	public string getResult() { return result; }
	public override string ToString() { return result; }
}

public class NIAPResultError
{
	readonly string code, message;
	internal NIAPResultError(string code, string message) { this.code = code; this.message = message; }
	public string getCode() { return code; }
	public string getMessage() { return message; }
	public override string ToString() { return code + ": " + message; }
}

public class NIAPNativeExtension
{
	public static bool TestNextPurchasePaid;

	static NIAPNativeExtension instance;
	public static NIAPNativeExtension Instance { get { return instance ?? (instance = new NIAPNativeExtension()); } }

	/// <summary>
	/// Owned purchases live only in this object's memory and are gone on the next run, unlike the
	/// store, which keeps unconsumed purchases.
	/// </summary>
	readonly List<Dictionary<string, string>> owned = new List<Dictionary<string, string>>();
	int payments;

	public void initialize(string publicKey) { Debug.Log("NIAPNativeExtension.initialize"); }

	/// <summary>
	/// In this stub every callback runs before requestPayment returns, and onFailure is never
	/// called; the plug-in shows the store's payment screen and answers later.
	/// </summary>
	public void requestPayment(string productCode, int paymentCount, string developerPayload, Action<NIAPPurchase> onSuccess, Action<NIAPResult> onCanceled, Action<NIAPResultError> onFailure)
	{
		if (!TestNextPurchasePaid)
		{
			Debug.Log("NIAPNativeExtension.requestPayment " + productCode + ": cancelled, unpaid");
			onCanceled(new NIAPResult("cancelled"));
			return;
		}
		TestNextPurchasePaid = false;
		payments++;
		var original = JsonSerializer.Serialize(new Dictionary<string, string> { { "productCode", productCode }, { "developerPayload", developerPayload }, { "paymentSeq", "naver-payment-" + payments } });
		var data = new Dictionary<string, string>
		{
			{ "productCode", productCode }, { "developerPayload", developerPayload }, { "packageName", Application.bundleIdentifier }, { "paymentSeq", "naver-payment-" + payments },
			{ "purchaseToken", "naver-token-" + payments }, { "signature", "naver-signature-" + payments }, { "originalPurchaseAsJsonText", original },
		};
		owned.Add(data);
		Debug.Log("NIAPNativeExtension.requestPayment " + productCode + ": paid, " + data["purchaseToken"]);
		onSuccess(new NIAPPurchase(data));
	}

	public void requestConsume(string originalPurchaseAsJsonText, string signature, Action<NIAPResult> onSuccess, Action<NIAPResultError> onFailure)
	{
		var data = owned.FirstOrDefault(d => d["originalPurchaseAsJsonText"] == originalPurchaseAsJsonText && d["signature"] == signature);
		if (data == null)
		{
			Debug.Log("NIAPNativeExtension.requestConsume: no such paid purchase");
			onFailure(new NIAPResultError("NOT_OWNED", "no such paid purchase"));
			return;
		}
		owned.Remove(data);
		Debug.Log("NIAPNativeExtension.requestConsume " + data["productCode"] + ": consumed");
		onSuccess(new NIAPResult(originalPurchaseAsJsonText));
	}

	public void getPurchases(Action<NIAPResult> onSuccess, Action<NIAPResultError> onFailure) { onSuccess(new NIAPResult(JsonSerializer.Serialize(owned))); }
}
