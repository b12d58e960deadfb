using UnityEngine;

using com.amazon.device.iap.cpt;


namespace com.amazon.device.iap.cpt
{
	// defining the GetUserDataResponseDelegate
	public delegate void GetUserDataResponseDelegate(GetUserDataResponse eventName);
}
