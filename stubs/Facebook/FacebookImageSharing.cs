// Stand-in for Priralin's Facebook image sharing (a screenshot posted with a message and a link): the user is not
// signed in to Facebook (see Facebook.cs), so nothing is posted and the success callback is never called.
using UnityEngine;

namespace Priralin
{
	public static class FacebookImageSharing
	{
		public static void Start(string message, string url, System.Action onSuccess)
		{
			Debug.Log("Facebook (stand-in): not signed in, nothing shared (\"" + message + "\" " + url + ")");
		}
	}
}
