using System;

// Stands in for the Android native plug-in's Google Play sign-in connection: an in-memory session, no
// network. Connect signs in the device's account (GooglePlayManager.Account, set by the host) at once;
// without an account the sign-in fails and the player stays disconnected.
public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    static Action _connected, _disconnected;
    static Action<GooglePlayConnectionResult> _result;

    public static event Action ActionPlayerConnected { add { GPListeners.Check(); _connected += value; } remove { _connected -= value; } }
    public static event Action ActionPlayerDisconnected { add { GPListeners.Check(); _disconnected += value; } remove { _disconnected -= value; } }
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived { add { GPListeners.Check(); _result += value; } remove { _result -= value; } }

    internal static void Forget() { _connected = _disconnected = null; _result = null; }

    /// <summary>Disconnected until a connection exists and has signed in.</summary>
    public static GPConnectionState State
    {
        get { return HasInstance && Instance.IsConnected ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED; }
    }

    public bool IsConnected { get; private set; }

    /// <summary>Reports the result code, then the player connected (or, failing, disconnected).</summary>
    public void Connect()
    {
        if (IsConnected) return;
        var account = GooglePlayManager.Instance.Account;
        IsConnected = account != null;
        GooglePlayManager.Instance.player = account;
        if (_result != null) _result(new GooglePlayConnectionResult(IsConnected ? GP_ConnectionResultCode.SUCCESS : GP_ConnectionResultCode.SIGN_IN_REQUIRED));
        var done = IsConnected ? _connected : _disconnected;
        if (done != null) done();
    }

    public void Disconnect()
    {
        if (!IsConnected) return;
        IsConnected = false;
        GooglePlayManager.Instance.player = null;
        if (_disconnected != null) _disconnected();
    }
}
