// Stand-in for the in-app billing plug-in (not available here). No store is reached: product data answers with
// the SKUs asked for, and a purchase answers unpaid a second later. Only a test may set testAnswersPaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IAPProduct
{
	public string productId;
}

public static class IAP
{
	public static bool testAnswersPaid;
	public static string publicKey;

	public static void init(string key) { publicKey = key; }

	public static void requestProductData(string[] iosProductIds, string[] androidSkus, Action<List<IAPProduct>> completion)
	{
		completion(androidSkus.Select(s => new IAPProduct { productId = s }).ToList());
	}

	public static void purchaseNonconsumableProduct(string productId, Action<bool> completion)
	{
		bool paid = testAnswersPaid;
		Engine.Later(1, () => completion(paid));
	}
}
