using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class CompetitionManager
{
    public static event Action<bool> LoginEvent;
    public static event Action<string> EmailUpdated;
    public static bool IsEnabled { get; }
    public static string Email { get; }
    public static bool IsValidEmail(string email) { throw new System.NotImplementedException(); }
    public static void Register(string email, Action<PlayFab.ClientModels.LoginResult> resultCallback, Action<PlayFab.PlayFabError> errorCallback) { throw new System.NotImplementedException(); }
    public static void UpdateEmail(string email) { throw new System.NotImplementedException(); }
    public static void Login(Action<PlayFab.ClientModels.LoginResult> resultCallback, Action<PlayFab.PlayFabError> errorCallback) { throw new System.NotImplementedException(); }
}
