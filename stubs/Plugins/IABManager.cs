// Stands in for the in-app billing (IAB) bridge: there is no store, so a purchase is answered as cancelled (unpaid) unless a test has said otherwise.
using System.Collections.Generic;
using UnityEngine;

public class IABManager : MonoBehaviour
{
	public delegate void PurchaseItemSuccess(string receipt, string signature);
	public delegate void PurchaseItemFail(string errorCode);
	public delegate void PurchaseItemFinish();
	public delegate void PurchaseItemCancel();

	static IABManager mInstance;

	/// <summary>The one billing bridge; made on a persistent object when none exists.</summary>
	public static IABManager instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = Object.FindObjectOfType<IABManager>();
				if (mInstance == null)
				{
					GameObject go = new GameObject("IABManager");
					Object.DontDestroyOnLoad(go);
					mInstance = go.AddComponent<IABManager>();
				}
			}
			return mInstance;
		}
	}

	/// <summary>The store region; 0 here (no store).</summary>
	public static int shopLocale = 0;

	/// <summary>Only a test sets this: purchases are then answered as paid, with a placeholder receipt.</summary>
	public static bool answerPaid = false;

	public event PurchaseItemSuccess purchaseItemSuccess;
#pragma warning disable 67
	public event PurchaseItemFail purchaseItemFail;
#pragma warning restore 67
	public event PurchaseItemFinish purchaseItemFinish;
	public event PurchaseItemCancel purchaseItemCancel;

	/// <summary>Store prices by item ID; the store gives none.</summary>
	public Dictionary<string, string> purchasePriceDic = new Dictionary<string, string>();

	void Awake() { if (mInstance == null) mInstance = this; }
	void OnDestroy() { if (mInstance == this) mInstance = null; }

	/// <summary>Answers at once: cancelled (unpaid), or paid when a test set answerPaid.</summary>
	public void PurchaseItem(string itemID, short itemNo, string itemName, int cost)
	{
		if (answerPaid)
		{
			if (purchaseItemSuccess != null) purchaseItemSuccess("receipt-" + itemID, "signature-" + itemID);
		}
		else if (purchaseItemCancel != null) purchaseItemCancel();
	}

	/// <summary>The store is told the purchase is done; it answers with purchaseItemFinish.</summary>
	public void PurchaseFinish(string itemID, string payload, bool isPaid)
	{
		if (purchaseItemFinish != null) purchaseItemFinish();
	}
}
