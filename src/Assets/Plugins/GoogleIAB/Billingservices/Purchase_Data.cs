/*
 * A plain Serializable container for one purchase record. Its string fields start as string.Empty,
 * and nonce and paymentTime start at zero, so a partly filled record has no nulls.
 */
using UnityEngine;
using System;
[System.Serializable]
public class PURCHASE_DATA
{
    public string appName = string.Empty;
    public string originalPurchaseAsJsonText = string.Empty;
    public string developerPayload = string.Empty;
    public string environment = string.Empty;
    public string packageName = string.Empty;
    public string productCode = string.Empty;
    public long nonce = 0;
    public long paymentTime = 0;
    public string paymentSeq = string.Empty;
    public string purchaseType = string.Empty;
    public string purchaseToken = string.Empty;
    public string signature = string.Empty;
    
}
