// Stands in for the Android native plug-in's real-time delivery kind; the in-memory stand-in always delivers.
public enum GP_RTM_PackageType { RELIABLE }
