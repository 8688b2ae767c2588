// Stands in for the PlayFab client SDK's login result: the account a call reached.
namespace PlayFab.ClientModels
{
    public class LoginResult
    {
        /// <summary>The account's id, given when the account is created.</summary>
        public string PlayFabId;
    }
}
