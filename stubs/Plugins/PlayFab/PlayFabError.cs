// Stands in for the PlayFab client SDK's error: why the account service refused a call.
namespace PlayFab
{
    public class PlayFabError
    {
        /// <summary>The service's short error name, e.g. "EmailAddressNotAvailable".</summary>
        public string Error;
        public string ErrorMessage;

        public PlayFabError(string error, string errorMessage)
        {
            Error = error;
            ErrorMessage = errorMessage;
        }

        public string GenerateErrorReport()
        {
            return Error + ": " + ErrorMessage;
        }
    }
}
