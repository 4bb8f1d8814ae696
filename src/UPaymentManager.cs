/*
 * Connects the shop to the iOS in-app purchase plugin. Init registers three product ids and the
 * three event listeners, then loads the store, so it must run before buyItem. The callbacks credit
 * gems through UShoperSystem, hide the shop's processing overlay and show a native message.
 */
using UnityEngine;



public class UPaymentManager {
	public const string GEM_PACKAGE0 		= "com.zendetor.spaceflight.cashtem0";
	public const string GEM_PACKAGE1 		= "com.zendetor.spaceflight.cashtem1";
	public const string GEM_PACKAGE2 		= "com.zendetor.spaceflight.cashtem2";

	public static void Init() {
		InAppPurchaseManager.instance.addProductId(GEM_PACKAGE0);
		InAppPurchaseManager.instance.addProductId(GEM_PACKAGE1);
		InAppPurchaseManager.instance.addProductId(GEM_PACKAGE2);
		
		InAppPurchaseManager.instance.addEventListener("product_bought", onProductBought);
		InAppPurchaseManager.instance.addEventListener("transaction_failed", onTransactionFailed);
		InAppPurchaseManager.instance.addEventListener("verification_responce", onVerificationResponce);
		
		InAppPurchaseManager.instance.loadStore();

		UDebug.Log("Init PaymentManager!");
	}
	
	public static void buyItem(string productId) {
		InAppPurchaseManager.instance.buyProduct(productId);
	}

	private static void onProductBought(CEvent e) {
		IOSStoreKitResponce responce = e.data as IOSStoreKitResponce;

		UDebug.Log("STORE KIT GOT BUY: "+responce.productIdentifier);
		
		// A matching product id maps to gem package index 0–2. An unknown id credits nothing but
		// still hides the overlay and shows the success message.
		switch(responce.productIdentifier) {
		case GEM_PACKAGE0:
			UShoperSystem.BuyGem(0);
			break;
		case GEM_PACKAGE1:
			UShoperSystem.BuyGem(1);
			break;
		case GEM_PACKAGE2:
			UShoperSystem.BuyGem(2);
			break;
		}
		
		
		UGlobal.gGUIMgrShop.ShowProcessing(false);
		IOSNative.showMessage("Success", "product " + responce.productIdentifier + " is purchased");
	}
	
	/// <summary>
	/// The failure and verification callbacks both clear the overlay before showing their message.
	/// </summary>
	private static void onTransactionFailed(CEvent e) {
		UGlobal.gGUIMgrShop.ShowProcessing(false);
		IOSStoreKitResponce responce = e.data as IOSStoreKitResponce;
		IOSNative.showMessage("Fail", responce.error);
	}
	
	private static void onVerificationResponce(CEvent e) {
		UGlobal.gGUIMgrShop.ShowProcessing(false);
		IOSStoreKitVerificationResponce responce = e.data as IOSStoreKitVerificationResponce;
		IOSNative.showMessage("Verification", "Transaction verification status: " + responce.status.ToString());
	}
}
