// Stand-in for Priralin's Facebook sign-in (over the native Facebook SDK): there is no Facebook account on this
// device, so no session opens and the user stays signed out.
using UnityEngine;

namespace Priralin
{
	public static class Facebook
	{
		public static void OpenActiveSessionWithReadPermissions(string permissions, bool showLoginUI)
		{
			Debug.Log("Facebook (stand-in): no Facebook account here, not signed in (asked for " + permissions + ")");
		}
	}
}
