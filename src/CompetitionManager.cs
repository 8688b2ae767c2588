using System;
using System.Text.RegularExpressions;
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// The competition sign-up. The address signed up with is kept on this device (PlayerPrefs); holding one is being
/// signed up. Register creates the PlayFab account and keeps the address once PlayFab accepts it. Login logs the
/// kept address in. UpdateEmail keeps the new address at once and changes the account's contact email, going back
/// to the old address when PlayFab refuses. PlayFab answers on a later frame: LoginEvent tells the result of every
/// registration and login, EmailUpdated every change of the kept address.
/// </summary>
public static class CompetitionManager
{
	#region Constants
	private const string EMAIL_KEY = "CompetitionEmail";
	#endregion // Constants

	#region Events
	public static event Action<bool> LoginEvent;
	public static event Action<string> EmailUpdated;
	#endregion // Events

	#region Properties
	public static bool IsEnabled
	{
		get { return Email.Length > 0; }
	}

	/// <summary>
	/// The kept address, or an empty string before signing up.
	/// </summary>
	public static string Email
	{
		get { return PlayerPrefs.GetString(EMAIL_KEY, string.Empty); }
	}
	#endregion // Properties

	#region Methods
	/// <summary>
	/// A name, one "@" and a domain with a dot inside it, without spaces.
	/// </summary>
	public static bool IsValidEmail(string email)
	{
		return email != null && Regex.IsMatch(email, @"^[^@\s]+@[^@\s.][^@\s]*\.[^@\s.]+$");
	}

	public static void Register(string email, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
	{
		PlayFabClientAPI.RegisterPlayFabUser(email,
			result =>
			{
				Keep(email);
				OnLogin(true, result, resultCallback);
			},
			error => OnLogin(false, error, errorCallback));
	}

	public static void Login(Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
	{
		PlayFabClientAPI.LoginWithEmailAddress(Email,
			result => OnLogin(true, result, resultCallback),
			error => OnLogin(false, error, errorCallback));
	}

	/// <summary>
	/// The account is found by the old address, so it logs in with that before changing the contact email.
	/// </summary>
	public static void UpdateEmail(string email)
	{
		string previous = Email;
		Keep(email);
		PlayFabClientAPI.LoginWithEmailAddress(previous,
			login => PlayFabClientAPI.AddOrUpdateContactEmail(email, null, error => Refused(previous, error)),
			error => Refused(previous, error));
	}

	private static void Refused(string previous, PlayFabError error)
	{
		Debug.LogWarning(error.GenerateErrorReport());
		Keep(previous);
	}

	private static void Keep(string email)
	{
		PlayerPrefs.SetString(EMAIL_KEY, email);
		PlayerPrefs.Save();
		if (EmailUpdated != null)
		{
			EmailUpdated(email);
		}
	}

	private static void OnLogin<T>(bool success, T reply, Action<T> callback)
	{
		if (LoginEvent != null)
		{
			LoginEvent(success);
		}
		if (callback != null)
		{
			callback(reply);
		}
	}
	#endregion // Methods
}
