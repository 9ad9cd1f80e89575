// Stand-in for the Hami (Chunghwa Telecom) billing plug-in (HamiIAP, HamiIAPManager, HamiProduct, HamiReceiptState and
// its purchase info). Nothing is paid: purchases are cancelled, product requests fail (no store to price them), a restore
// finishes with nothing. Only a test's own call HamiIAP.TestSetPaid(true) makes purchases complete. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public class HamiProduct
{
	public string m_identifier, m_price, m_locale;
}

public class HamiPurchaseInfo
{
	public string m_productIdentifier, m_transactionIdentifier, m_receipt;
	public override string ToString() { return m_productIdentifier + " (" + m_transactionIdentifier + ")"; }
}

public enum HamiReceiptState { Succeeded, Failed }

public static class HamiIAPManager
{
	public static Action m_onRequestLoginSucceeded, m_onRequestLoginCanceled, m_onPurchaseProductCanceled, m_onRequestRestoreFinished, m_onRequestRestoreCanceled;
	public static Action<List<HamiProduct>> m_onRequestProductCompleted;
	public static Action<string> m_onRequestProductFailed;
	public static Action<HamiPurchaseInfo> m_onPurchaseProductCompleted, m_onRequestRestoreCompleted;
	public static Action<string, int> m_onRequestTransactionStateCompleted;
}

public static class HamiIAP
{
	static bool s_paid;
	static int s_transactions;
	static readonly Dictionary<string, string> s_receipts = new Dictionary<string, string>();	// transaction -> receipt it gave

	static HamiIAP()
	{
		EngineHost.OnReset += () =>
		{
			s_paid = false;
			s_transactions = 0;
			s_receipts.Clear();
			HamiIAPManager.m_onRequestLoginSucceeded = HamiIAPManager.m_onRequestLoginCanceled = HamiIAPManager.m_onPurchaseProductCanceled = null;
			HamiIAPManager.m_onRequestRestoreFinished = HamiIAPManager.m_onRequestRestoreCanceled = null;
			HamiIAPManager.m_onRequestProductCompleted = null;
			HamiIAPManager.m_onRequestProductFailed = null;
			HamiIAPManager.m_onPurchaseProductCompleted = HamiIAPManager.m_onRequestRestoreCompleted = null;
			HamiIAPManager.m_onRequestTransactionStateCompleted = null;
		};
	}

	// For tests only: while true, purchases are paid and complete. Back to unpaid on EngineHost.Reset.
	public static void TestSetPaid(bool paid) { s_paid = paid; }

	public static void Init(string receiverName) { }

	public static void RequeseProducts(string appName, string[] productIdentifiers)
	{
		string identifiers = string.Join(",", productIdentifiers);
		DeviceCallbacks.Post(() => HamiIAPManager.m_onRequestProductFailed?.Invoke(identifiers));
	}

	public static void PurchaseProduct(string productIdentifier, int quantity)
	{
		if (!s_paid)
		{
			DeviceCallbacks.Post(() => HamiIAPManager.m_onPurchaseProductCanceled?.Invoke());
			return;
		}
		s_transactions++;
		HamiPurchaseInfo info = new HamiPurchaseInfo { m_productIdentifier = productIdentifier, m_transactionIdentifier = "hami-" + s_transactions };
		info.m_receipt = "receipt-" + s_transactions + "-" + productIdentifier;
		s_receipts[info.m_transactionIdentifier] = info.m_receipt;
		DeviceCallbacks.Post(() => HamiIAPManager.m_onPurchaseProductCompleted?.Invoke(info));
	}

	// Succeeded once for a receipt this stand-in gave; Failed otherwise.
	public static void RequestTransactionState(string productIdentifier, string transactionIdentifier, string receipt)
	{
		string given;
		bool valid = transactionIdentifier != null && s_receipts.TryGetValue(transactionIdentifier, out given) && given == receipt && s_receipts.Remove(transactionIdentifier);
		int state = (int)(valid ? HamiReceiptState.Succeeded : HamiReceiptState.Failed);
		DeviceCallbacks.Post(() => HamiIAPManager.m_onRequestTransactionStateCompleted?.Invoke(productIdentifier, state));
	}

	public static void RequestRestore(string appName)
	{
		DeviceCallbacks.Post(() => HamiIAPManager.m_onRequestRestoreFinished?.Invoke());
	}
}
