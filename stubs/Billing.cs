// Stand-in for the mobile plugin's billing (UM_InAppPurchaseManager, AndroidInAppPurchaseManager):
// a store that answers unpaid. Only a test's own call to AnswerNextPurchasePaid makes it answer paid.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class UM_BillingConnectionResult
{
	public bool isSuccess;
}

public class UM_InAppProduct
{
	public string id;
}

public class UM_PurchaseResult
{
	public bool isSuccess;
	public UM_InAppProduct product;
}

public class UM_InAppPurchaseManager
{
	public static readonly UM_InAppPurchaseManager Client = new UM_InAppPurchaseManager();
	public Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
	public Action<UM_PurchaseResult> OnPurchaseFinished;
	public bool IsConnected { get; private set; }

	public void Connect()
	{
		IsConnected = true;
		Console.WriteLine("Billing connected");
		OnBillingConnectFinishedAction?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
	}

	/// <summary>The store drops the connection, as when the device goes offline.</summary>
	public void Disconnect() => IsConnected = false;

	public bool IsProductPurchased(string id) => AndroidInAppPurchaseManager.Client.Inventory.owned.Contains(id);

	public void Purchase(string id) => AndroidInAppPurchaseManager.Instance.Purchase(id);
}

public class AndroidProductDetails
{
	public string SKU, LocalizedPrice;
}

public class AndroidInventory
{
	/// <summary>The products that the store lists; the host lists them.</summary>
	public readonly List<AndroidProductDetails> Products = new List<AndroidProductDetails>();
	internal readonly HashSet<string> owned = new HashSet<string>();

	public AndroidProductDetails GetProductDetails(string id) => Products.Find(p => p.SKU == id);
}

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager>
{
	public static AndroidInAppPurchaseManager Client => Instance;
	public readonly AndroidInventory Inventory = new AndroidInventory();
	bool payNext;

	/// <summary>For a test's own call only: the next purchase is paid, and the product is owned.</summary>
	public void AnswerNextPurchasePaid() => payNext = true;

	public void Purchase(string id)
	{
		bool paid = payNext;
		payNext = false;
		if (paid) Inventory.owned.Add(id);
		Console.WriteLine($"Store purchase {id}: {(paid ? "paid" : "unpaid")}");
		UM_InAppPurchaseManager.Client.OnPurchaseFinished?.Invoke(new UM_PurchaseResult { isSuccess = paid, product = new UM_InAppProduct { id = id } });
	}
}
