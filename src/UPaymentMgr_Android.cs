/*
 * Android in-app purchases of the three gem packages. init registers the product IDs, subscribes
 * the purchase handler and loads the store. buyItem starts a purchase whose outcome arrives in
 * onProductPurchased, which grants the matching package through UShoperSystem.BuyGem, hides the
 * shop's processing view and shows a result message.
 */
using UnityEngine;



public class UPaymentMgr_Android {
	public const string GEM_PACKAGE0 		= "gem_package_0";
	public const string GEM_PACKAGE1 		= "gem_package_1";
	public const string GEM_PACKAGE2 		= "gem_package_2";

	public static void init() {
		AndroidInAppPurchaseManager.instance.addProduct(GEM_PACKAGE0);
		AndroidInAppPurchaseManager.instance.addProduct(GEM_PACKAGE1);
		AndroidInAppPurchaseManager.instance.addProduct(GEM_PACKAGE2);
		
		AndroidInAppPurchaseManager.instance.addEventListener(AndroidInAppPurchaseManager.ON_PRODUCT_PURCHASED, onProductPurchased);
		
		AndroidInAppPurchaseManager.instance.loadStore();

		UDebug.Log("Init PaymentMgr_Android!");
	}
	
	public static void buyItem(string productId) {
		AndroidInAppPurchaseManager.instance.purchase(productId);
	}

	private static void onProductPurchased(CEvent e) {
		AndroidBillingResult result = e.data as AndroidBillingResult;

		if(!result.isSuccess) {
			UGlobal.gGUIMgrShop.ShowProcessing(false);
			AndroidNative.showMessage("Fail", result.message);
			return;
		}

		UDebug.Log("BILLING GOT BUY: "+result.productId);
		
		// The package index, 0 to 2, follows the product ID. An unknown ID grants nothing, but the
		// handler still hides processing and reports success.
		switch(result.productId) {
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
		AndroidNative.showMessage("Success", "product " + result.productId + " is purchased");
	}
}
