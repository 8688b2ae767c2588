using UnityEngine;

// Part of the stand-in for the Android native plug-in's Google Play services (not a plug-in type).
// The services' static events outlive the engine's world; when the host resets it (Engine.Reset, a fresh
// app start) the listeners of the old world are forgotten before the first new one is added.
internal static class GPListeners
{
    static GameObject _world;

    internal static void Check()
    {
        if (_world != null) return;
        _world = new GameObject("Google Play services");
        Object.DontDestroyOnLoad(_world);
        GooglePlayConnection.Forget();
        GooglePlayRTM.Forget();
        GooglePlayInvitationManager.Forget();
    }
}
