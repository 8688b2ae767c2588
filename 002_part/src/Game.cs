using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Game
{
    public static bool IsInitialized { get; }
    public static void Init() { throw new System.NotImplementedException(); }
    public static GameController Controller { get; internal set; }
    public static IGameNetworkService Network { get; }
    public static MusicPlayer MusicPlayer { get; }
    public static GameMode GameMode { get; }
    public static CampaignNode CampaignNode { get; }
    public static bool IsLoading { get; }
    public static bool IsPlayer1Human { get; }
    public static bool IsPlayer2Human { get; }
    public static bool IsCustomGameHumanVsHuman { get; }
    public static bool FlipScreen { get; }
    public static bool CanShowRateAppPopUp { get; }
    public static bool DebugAudio { get; }
    public static bool MuteMusic { get; set; }
    public static bool MuteSFX { get; set; }
    public static bool Use2DMode { get; set; }
    public static void EnableInput(bool enable) { throw new System.NotImplementedException(); }
    public static void LoadMenu() { throw new System.NotImplementedException(); }
    public static void LoadCampaign(Campaign campaign) { throw new System.NotImplementedException(); }
    public static void LoadBattleground() { throw new System.NotImplementedException(); }
    public static void PlayCampaign() { throw new System.NotImplementedException(); }
    public static void PlaySkirmish() { throw new System.NotImplementedException(); }
    public static void PlayTutorial() { throw new System.NotImplementedException(); }
    public static void PlayMultiplayerLocal() { throw new System.NotImplementedException(); }
    public static void UnloadUnusedAssets(float delay) { throw new System.NotImplementedException(); }
    public static void Quit() { throw new System.NotImplementedException(); }
}
