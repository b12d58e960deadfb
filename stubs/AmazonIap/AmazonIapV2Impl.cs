// Stand-in for the Amazon In-App Purchasing v2 Unity plugin (com.amazon.device.iap.cpt): the service. It keeps
// the SKUs the game asks about and answers every purchase unpaid ("FAILED", as the store says when the payment did
// not go through; "INVALID_SKU" for a SKU it was never told of). Answers come back on a later frame through the
// listeners the game registered, as the plugin's do. Only a test's own call to GrantNextPurchaseForTest makes it
// grant one purchase.
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.device.iap.cpt
{
	public class AmazonIapV2Impl : IAmazonIapV2
	{
		static AmazonIapV2Impl s_Instance;
		static bool s_GrantNextPurchase;

		public static IAmazonIapV2 Instance
		{
			get
			{
				if (s_Instance == null)
					s_Instance = new AmazonIapV2Impl();
				return s_Instance;
			}
		}

		// For tests only: the next purchase of a known SKU is paid for.
		public static void GrantNextPurchaseForTest()
		{
			s_GrantNextPurchase = true;
		}

		GetUserDataResponseDelegate m_UserDataListeners;
		GetProductDataResponseDelegate m_ProductDataListeners;
		PurchaseResponseDelegate m_PurchaseListeners;
		GetPurchaseUpdatesResponseDelegate m_PurchaseUpdatesListeners;

		List<string> m_Skus = new List<string>();
		List<System.Action> m_Answers = new List<System.Action>();
		int m_LastRequestId;
		AmazonIapV2Events m_Events;

		public void AddGetUserDataResponseListener(GetUserDataResponseDelegate responseDelegate) { m_UserDataListeners += responseDelegate; }
		public void AddGetProductDataResponseListener(GetProductDataResponseDelegate responseDelegate) { m_ProductDataListeners += responseDelegate; }
		public void AddPurchaseResponseListener(PurchaseResponseDelegate responseDelegate) { m_PurchaseListeners += responseDelegate; }
		public void AddGetPurchaseUpdatesResponseListener(GetPurchaseUpdatesResponseDelegate responseDelegate) { m_PurchaseUpdatesListeners += responseDelegate; }

		public RequestOutput GetUserData()
		{
			GetUserDataResponse response = new GetUserDataResponse();
			response.AmazonUserData = new AmazonUserData();
			response.AmazonUserData.Marketplace = "US";
			return Answer(() => { if (m_UserDataListeners != null) m_UserDataListeners(response); });
		}

		public RequestOutput GetProductData(SkusInput skusInput)
		{
			foreach (string sku in skusInput.Skus)
			{
				if (!m_Skus.Contains(sku))
					m_Skus.Add(sku);
			}
			// The store has no catalogue of its own: no product details come back, so the game keeps its own.
			GetProductDataResponse response = new GetProductDataResponse();
			response.ProductDataMap = new Dictionary<string, ProductData>();
			return Answer(() => { if (m_ProductDataListeners != null) m_ProductDataListeners(response); });
		}

		public RequestOutput Purchase(SkuInput skuInput)
		{
			PurchaseResponse response = new PurchaseResponse();
			if (!m_Skus.Contains(skuInput.Sku))
			{
				response.Status = "INVALID_SKU";
			}
			else if (s_GrantNextPurchase)
			{
				s_GrantNextPurchase = false;
				response.Status = "SUCCESSFUL";
				response.PurchaseReceipt = new PurchaseReceipt();
				response.PurchaseReceipt.Sku = skuInput.Sku;
			}
			else
			{
				response.Status = "FAILED";
			}
			Debug.Log("Amazon IAP (stand-in): purchase of " + skuInput.Sku + ": " + response.Status +
				(response.Status == "FAILED" ? " (the payment did not go through)" : string.Empty));
			return Answer(() => { if (m_PurchaseListeners != null) m_PurchaseListeners(response); });
		}

		public RequestOutput GetPurchaseUpdates(ResetInput resetInput)
		{
			GetPurchaseUpdatesResponse response = new GetPurchaseUpdatesResponse();
			RequestOutput output = Answer(() => { if (m_PurchaseUpdatesListeners != null) m_PurchaseUpdatesListeners(response); });
			response.RequestId = output.RequestId;
			return output;
		}

		// queues the answer for a later frame and returns the request's id
		RequestOutput Answer(System.Action answer)
		{
			m_Answers.Add(answer);
			if (m_Events == null)
			{
				GameObject go = new GameObject("AmazonIapV2");
				Object.DontDestroyOnLoad(go);
				m_Events = go.AddComponent<AmazonIapV2Events>();
				m_Events.m_Service = this;
			}
			RequestOutput output = new RequestOutput();
			output.RequestId = (++m_LastRequestId).ToString();
			return output;
		}

		internal void DeliverAnswers()
		{
			List<System.Action> answers = m_Answers;
			m_Answers = new List<System.Action>();
			foreach (System.Action answer in answers)
				answer();
		}
	}

	// Delivers the service's answers from the frame loop, where a native plugin's answers reach the game.
	public class AmazonIapV2Events : MonoBehaviour
	{
		internal AmazonIapV2Impl m_Service;

		void Update()
		{
			m_Service.DeliverAnswers();
		}
	}
}
