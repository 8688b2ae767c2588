// Stands in for the PlayFab client SDK's calls that the competition sign-up makes: an account service kept in this
// process's memory, no network. An account is found by its contact e-mail (case ignored), which one account holds
// at most. Results and errors arrive on the next frame, as a web reply would: a hidden object that survives level
// loads calls them in its first Update of a later frame than the call's. A test plays another device by calling
// these methods itself.
using System;
using System.Collections.Generic;
using UnityEngine;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        static readonly Dictionary<string, string> _accounts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        static string _loggedInEmail;

        /// <summary>Creates an account for the e-mail and logs it in; refuses an e-mail that has an account.</summary>
        public static void RegisterPlayFabUser(string email, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (email == null || _accounts.ContainsKey(email))
            {
                Reply(null, new PlayFabError("EmailAddressNotAvailable", "The email address " + email + " is already registered."), resultCallback, errorCallback);
                return;
            }
            _accounts[email] = (_accounts.Count + 1).ToString("X16");
            LoginWithEmailAddress(email, resultCallback, errorCallback);
        }

        /// <summary>Logs in the account of the e-mail; refuses an e-mail without one.</summary>
        public static void LoginWithEmailAddress(string email, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            if (email == null || !_accounts.ContainsKey(email))
            {
                Reply(null, new PlayFabError("AccountNotFound", "No account is registered with the email address " + email + "."), resultCallback, errorCallback);
                return;
            }
            _loggedInEmail = email;
            Reply(email, null, resultCallback, errorCallback);
        }

        /// <summary>Changes the logged-in account's contact e-mail; refuses when none is logged in or another account holds it.</summary>
        public static void AddOrUpdateContactEmail(string email, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            PlayFabError error = null;
            if (_loggedInEmail == null)
            {
                error = new PlayFabError("NotLoggedIn", "Log in before changing the contact email.");
            }
            else if (email == null || (_accounts.ContainsKey(email) && _accounts[email] != _accounts[_loggedInEmail]))
            {
                error = new PlayFabError("EmailAddressNotAvailable", "The email address " + email + " is already registered.");
            }
            else
            {
                string id = _accounts[_loggedInEmail];
                _accounts.Remove(_loggedInEmail);
                _accounts[email] = id;
                _loggedInEmail = email;
            }
            Reply(error == null ? email : null, error, resultCallback, errorCallback);
        }

        static void Reply(string email, PlayFabError error, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            LoginResult result = (error == null) ? new LoginResult { PlayFabId = _accounts[email] } : null;
            PlayFabReplies.Post(() =>
            {
                if (error != null && errorCallback != null) { errorCallback(error); }
                if (error == null && resultCallback != null) { resultCallback(result); }
            });
        }
    }

    /// <summary>Calls each reply in the first frame after the one it was posted in.</summary>
    internal sealed class PlayFabReplies : MonoBehaviour
    {
        static PlayFabReplies _instance;
        readonly List<KeyValuePair<float, Action>> _due = new List<KeyValuePair<float, Action>>();

        public static void Post(Action reply)
        {
            if (_instance == null)
            {
                GameObject host = new GameObject("PlayFab Replies");
                DontDestroyOnLoad(host);
                _instance = host.AddComponent<PlayFabReplies>();
            }
            _instance._due.Add(new KeyValuePair<float, Action>(Time.time, reply));
        }

        public void Update()
        {
            float now = Time.time;
            List<KeyValuePair<float, Action>> due = _due.FindAll(r => r.Key < now);
            _due.RemoveAll(r => r.Key < now);
            foreach (KeyValuePair<float, Action> reply in due) { reply.Value(); }
        }
    }
}
