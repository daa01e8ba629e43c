/// <summary>
/// The game's version string.
/// </summary>
public static class BundleVersion {
	public const string version = "1.0.0";
}
