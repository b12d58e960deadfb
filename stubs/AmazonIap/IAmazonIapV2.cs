// Stand-in for the Amazon In-App Purchasing v2 Unity plugin (com.amazon.device.iap.cpt): the service interface,
// with the members InAppPurchaseManager_AndroidAmazon calls.
namespace com.amazon.device.iap.cpt
{
	public interface IAmazonIapV2
	{
		RequestOutput GetUserData();
		RequestOutput GetProductData(SkusInput skusInput);
		RequestOutput Purchase(SkuInput skuInput);
		RequestOutput GetPurchaseUpdates(ResetInput resetInput);

		void AddGetUserDataResponseListener(GetUserDataResponseDelegate responseDelegate);
		void AddGetProductDataResponseListener(GetProductDataResponseDelegate responseDelegate);
		void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate);
		void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate);
	}
}
