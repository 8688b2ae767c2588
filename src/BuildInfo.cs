/// <summary>
/// The game's version, exchanged when an online match starts: both sides must have the same one.
/// </summary>
public static class BuildInfo {
	public const int MajorVersion = 1;
	public const int MinorVersion = 0;
}
