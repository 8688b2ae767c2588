using System;

/// <summary>
/// What the running device is. A phone or tablet is one whose operating system is Android or iOS.
/// </summary>
public static class Platforms
{
	public static bool IsMobilePlatform
	{
		get { return OperatingSystem.IsAndroid() || OperatingSystem.IsIOS(); }
	}
}
