/*
 * Declares a void callback type taking one GetPurchaseUpdatesResponse argument.
 */
using UnityEngine;

using com.amazon.device.iap.cpt;


namespace com.amazon.device.iap.cpt
{
	public delegate void GetPurchaseUpdatesResponseDelegate(GetPurchaseUpdatesResponse eventName);
}
