using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    public GooglePlayerTemplate player { get; }
    public void ShowAchievementsUI() { throw new System.NotImplementedException(); }
    public void ShowLeaderBoardsUI() { throw new System.NotImplementedException(); }
    public void UnlockAchievementById(string achievementId) { throw new System.NotImplementedException(); }
}
