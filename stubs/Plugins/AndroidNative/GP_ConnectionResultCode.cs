// Stands in for the Android native plug-in's sign-in result code: SUCCESS, or SIGN_IN_REQUIRED when
// the device has no account to sign in with.
public enum GP_ConnectionResultCode { SUCCESS, SIGN_IN_REQUIRED }
