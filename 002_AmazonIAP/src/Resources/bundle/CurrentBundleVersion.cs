/// <summary>
/// Stores the bundle version as text; CurrentBundleVersionAsFloat parses it with invariant culture,
/// giving 4.0 here, or logs and returns -1 if parsing fails.
/// </summary>
public static class CurrentBundleVersion {
	public static readonly string version = "4.0";
}

public static class CurrentBundleVersionAsFloat {
	public static float value {
		get {
			float floatVersion;
			if (float.TryParse(CurrentBundleVersion.version, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out floatVersion)) {
				return floatVersion;
			}

			UnityEngine.Debug.LogError("Unable to parse bundle version!");
			return -1.0f;
		}
	}
}
