// Stands in for the Android native plug-in's sign-in result.
public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(GP_ConnectionResultCode code) { this.code = code; }

    public GP_ConnectionResultCode code;
}
