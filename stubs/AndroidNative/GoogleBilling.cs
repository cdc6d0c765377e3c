// Stand-in for Google Play billing as the Android Native plugin reaches it: not the plugin's code.
// It answers unpaid: every purchase fails and the player owns nothing. Only a test's own call to
// AnswerPaid(true) makes purchases succeed; nothing in the game or the console player sets it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class BillingResult
{
	public string sku;
	public bool IsSuccess;
	public string message;
}

public static class GoogleBilling
{
	private static bool answersPaid;
	private static readonly HashSet<string> owned = new HashSet<string>();
	private static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

	public static bool IsConnected;
	public static readonly List<string> Requests = new List<string>();

	public static void AnswerPaid(bool paid)
	{
		answersPaid = paid;
	}

	public static void Reset()
	{
		answersPaid = false;
		owned.Clear();
		Requests.Clear();
		IsConnected = false;
	}

	// the store console's product list: sku and its localized price
	public static void Connect(Dictionary<string, string> products, Action<bool> onSetupFinished)
	{
		foreach (KeyValuePair<string, string> product in products)
		{
			prices[product.Key] = product.Value;
		}
		IsConnected = true;
		Requests.Add("connect");
		Debug.Log("[Billing stand-in] connected");
		onSetupFinished(true);
	}

	public static bool IsOwned(string sku)
	{
		return owned.Contains(sku);
	}

	public static string PriceOf(string sku)
	{
		string price;
		return prices.TryGetValue(sku, out price) ? price : string.Empty;
	}

	public static void Purchase(string sku, Action<BillingResult> onFinished)
	{
		Requests.Add("purchase:" + sku);
		BillingResult result = new BillingResult();
		result.sku = sku;
		result.IsSuccess = answersPaid && IsConnected && prices.ContainsKey(sku) && !owned.Contains(sku);
		result.message = result.IsSuccess ? "Purchased" : "Payment declined";
		if (result.IsSuccess)
		{
			owned.Add(sku);
		}
		Debug.Log("[Billing stand-in] purchase " + sku + ": " + result.message);
		onFinished(result);
	}

	public static void Consume(string sku)
	{
		Requests.Add("consume:" + sku);
		owned.Remove(sku);
		Debug.Log("[Billing stand-in] consumed " + sku);
	}
}
