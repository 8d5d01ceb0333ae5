using System.Xml;

/// <summary>
/// Class storing player data about selected profile
/// </summary>
public class ProfilerData : ProfilerConstants
{
	/// <summary>
	/// This document is shared by all profile classes, so it must be loaded before any profile is
	/// created.
	/// </summary>
	protected static XmlDocument doc;
	public static string selectProfile;
	protected static string path;
}
