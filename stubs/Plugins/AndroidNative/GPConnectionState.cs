// Stands in for the Android native plug-in's Google Play connection state.
public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
