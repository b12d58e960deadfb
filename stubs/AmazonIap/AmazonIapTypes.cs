// Stand-in for the Amazon In-App Purchasing v2 Unity plugin (com.amazon.device.iap.cpt): the request inputs,
// the responses and their parts, and the plugin's exception, with the members the game uses.
using System.Collections.Generic;

namespace com.amazon.device.iap.cpt
{
	public class RequestOutput
	{
		public string RequestId { get; set; }
	}

	public class SkuInput
	{
		public string Sku { get; set; }
	}

	public class SkusInput
	{
		public List<string> Skus { get; set; }
	}

	public class ResetInput
	{
		public bool Reset { get; set; }
	}

	public class AmazonUserData
	{
		public string Marketplace { get; set; }
	}

	public class GetUserDataResponse
	{
		public AmazonUserData AmazonUserData { get; set; }
	}

	public class ProductData
	{
		public string ProductType { get; set; }
		public string Price { get; set; }
	}

	public class GetProductDataResponse
	{
		public Dictionary<string, ProductData> ProductDataMap { get; set; }
	}

	public class PurchaseReceipt
	{
		public string Sku { get; set; }
	}

	public class PurchaseResponse
	{
		public string Status { get; set; }
		public PurchaseReceipt PurchaseReceipt { get; set; }

		public override string ToString()
		{
			return "Status=" + Status + (PurchaseReceipt != null ? " Sku=" + PurchaseReceipt.Sku : string.Empty);
		}
	}

	public class GetPurchaseUpdatesResponse
	{
		public string RequestId { get; set; }
	}

	public class AmazonException : System.Exception
	{
	}
}
