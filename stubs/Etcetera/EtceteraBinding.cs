// Stand-in for Prime31 Etcetera's native calls, as the character editor's photo mode calls them: there is no camera
// nor photo album here, so the photo prompt ends with the user cancelling (EtceteraManager tells it on a later frame),
// and no image has a size.
using UnityEngine;

public static class EtceteraBinding
{
	public static void promptForPhoto(float scaledToSize, PhotoPromptType promptType)
	{
		Debug.Log("Etcetera (stand-in): photo prompt (" + promptType + "): no camera nor album, the user cancels");
		new GameObject("EtceteraManager").AddComponent<EtceteraManager>();
	}

	public static Vector2 getImageSize(string imagePath)
	{
		return Vector2.zero;
	}

	public static void resizeImageAtPath(string imagePath, float width, float height)
	{
	}
}
