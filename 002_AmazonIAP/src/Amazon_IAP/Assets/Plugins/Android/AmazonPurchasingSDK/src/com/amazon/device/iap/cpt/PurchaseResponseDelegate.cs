/*
 * Declares a void callback type taking one PurchaseResponse argument.
 */
using UnityEngine;


namespace com.amazon.device.iap.cpt
{
	public delegate void PurchaseResponseDelegate(PurchaseResponse eventName);
}
