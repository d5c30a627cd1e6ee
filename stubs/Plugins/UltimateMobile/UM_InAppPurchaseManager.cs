// Stand-in for Ultimate Mobile's in-app billing: the catalogue comes from products.txt beside the
// assembly (Plugins/UltimateMobile/products.txt); Init connects at once and reads the account's
// inventory: products marked paid by then count as owned (restored purchases). It answers unpaid: a
// purchase flow ends unsuccessful unless a test marked the product paid with MarkPaid.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UM_InAppProduct
{
	public string id;
	public string Title;
	public string CurrencyCode;
	public string ActualPriceBrivalix;
}

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

	static UM_InAppPurchaseManager current;

	public static UM_InAppPurchaseManager instance
	{
		get
		{
			if (current == null) current = new UM_InAppPurchaseManager();
			return current;
		}
	}

	public bool IsInited { get; private set; }
	public bool IsPurchasingAvailable { get; private set; }
	public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

	readonly HashSet<string> paid = new HashSet<string>();
	readonly HashSet<string> purchased = new HashSet<string>();

	public void Init()
	{
		if (!IsInited) {
			LoadCatalogue();
			IsInited = true;
			IsPurchasingAvailable = true;
		}
		purchased.UnionWith(paid);
		Debug.Log("[Billing] Init: connected, " + InAppProducts.Count + " products");
		Action<UM_BillingConnectionResult> handler = OnBillingConnectFinishedAction;
		if (handler != null) handler(new UM_BillingConnectionResult { isSuccess = true });
	}

	// Only tests call this: the next purchases of productId are paid.
	public void MarkPaid(string productId)
	{
		paid.Add(productId);
	}

	public bool IsProductPurchased(string productId)
	{
		return purchased.Contains(productId);
	}

	public void Purchase(string productId)
	{
		UM_InAppProduct product = InAppProducts.Find(p => p.id == productId);
		bool success = paid.Contains(productId);
		if (success) purchased.Add(productId);
		Debug.Log("[Billing] Purchase " + productId + ": " + (success ? "success" : "failed (unpaid)"));
		Action<UM_PurchaseResult> handler = OnPurchaseFlowFinishedAction;
		if (handler != null) handler(new UM_PurchaseResult { isSuccess = success, product = product });
	}

	public void DeleteNonConsumablePurchaseRecord(UM_InAppProduct product)
	{
		Debug.Log("[Billing] DeleteNonConsumablePurchaseRecord " + product.id);
	}

	void LoadCatalogue()
	{
		InAppProducts.Clear();
		string path = Path.Combine(AppContext.BaseDirectory, "Plugins", "UltimateMobile", "products.txt");
		if (!File.Exists(path)) {
			Debug.LogError("[Billing] no catalogue at " + path);
			return;
		}
		foreach (string line in File.ReadAllLines(path)) {
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			string[] f = line.Split('|');
			if (f.Length < 4) continue;
			InAppProducts.Add(new UM_InAppProduct { id = f[0].Trim(), Title = f[1].Trim(), CurrencyCode = f[2].Trim(), ActualPriceBrivalix = f[3].Trim() });
		}
	}
}
