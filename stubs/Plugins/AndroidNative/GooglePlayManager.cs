using System.Collections.Generic;

// Stands in for the Android native plug-in's Google Play games manager: the signed-in player, the
// achievements and leaderboards screens and achievement unlocks, kept in memory. The host side sets the
// device's account and reads what the game opened and unlocked.
public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
    /// <summary>Host side: the account the device signs in with; null (the default) makes sign-in fail.</summary>
    public GooglePlayerTemplate Account;
    /// <summary>Host side: the screens the game opened, in order ("Achievements", "Leaderboards").</summary>
    public readonly List<string> OpenedScreens = new List<string>();
    /// <summary>Host side: the achievement ids the game unlocked, each once.</summary>
    public readonly List<string> UnlockedAchievements = new List<string>();

    /// <summary>The signed-in player; null while signed out.</summary>
    public GooglePlayerTemplate player { get; internal set; }

    public void ShowAchievementsUI() { OpenedScreens.Add("Achievements"); }

    public void ShowLeaderBoardsUI() { OpenedScreens.Add("Leaderboards"); }

    public void UnlockAchievementById(string achievementId)
    {
        if (!UnlockedAchievements.Contains(achievementId)) UnlockedAchievements.Add(achievementId);
    }
}
