/*
 * Polls the purchase manager until billing is available, then scans purchased products and records
 * car or time unlocks in PlayerPrefs. cagir either starts billing and waits for the connect
 * callback, or calls getStore directly when billing is already up; a successful connect result
 * also leads to getStore.
 */
using UnityEngine;

public class buyedItems : MonoBehaviour {
	public int buyedCarCount = 10;
	public string keyword = "shopCar";

	private void getStore()
	{
		if(UM_InAppPurchaseManager.instance.IsPurchasingAvailable)
		{
			foreach (UM_InAppProduct p in UM_InAppPurchaseManager.instance.InAppProducts)
			{
				if(UM_InAppPurchaseManager.instance.IsProductPurchased(p.id))
				{
					// A product id containing both "car" and "time" takes only the car branch.
					if(p.id.Contains("car"))
					{
						openAllCar();
					}
					else if(p.id.Contains("time"))
					{
						unlimitedTimeAdd();
					}
				}
			}
			try
			{
				if (IsInvoking("cagir") && transform != null)
				{
					CancelInvoke("cagir");
				}
			}
			catch (MissingReferenceException ex)
			{
				Debug.Log(ex.Message);
			}
		}
		else
		{
			Invoke("cagir", 1.0f);
		}
	}

	void Start () {
		Invoke("cagir", 0.5f);
	}

	private void cagir()
	{
		if (!UM_InAppPurchaseManager.instance.IsPurchasingAvailable)
		{
			UM_InAppPurchaseManager.instance.Init();
			UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
			UM_InAppPurchaseManager.instance.Init();
		}
		else
		{
			if (this != null)
			{
				getStore();
			}
		}
	}
		
	private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) 
	{
		// Unsubscribes first so one connect result triggers at most one getStore.
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
		
		if(result.isSuccess) {
			if (this != null)
			{
				getStore();
			}
		} else {
		}
	}

	private void openAllCar()
	{
		PlayerPrefs.SetInt("fullCar", 1);
		
		// With buyedCarCount 10 and keyword "shopCar", this writes keys shopCar0 through shopCar9,
		// each set to 1.
		for (int i = 0; i < buyedCarCount; i++)
		{
			PlayerPrefs.SetInt(keyword + i, 1);
		}
	}

	private void unlimitedTimeAdd()
	{
		PlayerPrefs.SetInt("unTime", 1);
	}
}
