// Stand-in for the native device helper that tells whether the user's own music (another app's) is playing:
// nothing else plays on this device.
public static class PlatformSpecificUtils
{
	public static bool IsMusicPlaying()
	{
		return false;
	}
}
