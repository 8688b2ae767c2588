using System;
using UnityEngine;

// The engine's part: builds what each scene holds, loads level 0 and runs frames. It boots through
// the Android splash to the menu and prints it; with no argument it then plays a skirmish of two
// computer players from the menu through game setup into a few turns of battle.
public static class Program
{
    public static void Main(string[] args)
    {
        Engine.Reset(1);
        MenuScenes.Register();
        Engine.RegisterLevel(4, "Battle", BattleScene.Build);
        // A returning player (the menu shows at once) who set both skirmish sides to the computer.
        PlayerPrefs.SetInt("HasPlayedTutorial", 1);
        Game.IsPlayer1Human = false;
        Game.IsPlayer2Human = false;

        Engine.LoadLevel(0);
        Console.WriteLine("Splash: immersive mode {0}, expansion file {1}", ImmersiveMode.Instance.IsEnabled, GooglePlayDownloader.MainOBBFile ?? "missing, fetching");
        Engine.RunUntil(() => Engine.LoadedLevelName == "Menu", 10.0f);
        Console.WriteLine("Loaded {0} after {1:0.0} s; expansion file {2}", Engine.LoadedLevelName, Time.time, GooglePlayDownloader.MainOBBFile);
        Engine.Run(2.5f);
        var menu = MenuScene.Root;
        Console.WriteLine("Menu buttons: {0}", string.Join(", ", Array.ConvertAll(menu.GetComponentsInChildren<UIButton>(), b => b.name)));
        Console.WriteLine("Network panel: {0}", MenuScene.Panel.DisplayNameLabel.text);
        Console.WriteLine("Options: music {0}, sound {1}, 2D {2}; menu track playing {3}", menu.MusicOptionToggle.value, menu.SoundOptionToggle.value, menu.Use2DModeToggle.value, Game.MusicPlayer.IsPlaying);
        if (AndroidDialog.Current != null)
        {
            Console.WriteLine("Prompt: \"{0}\" [{1}] [{2}] [{3}] -> {2}", AndroidDialog.Current.Title, AndroidDialog.Current.Yes, AndroidDialog.Current.Neutral, AndroidDialog.Current.No);
            AndroidDialog.Current.Answer(AndroidDialogResult.CANCEL);
        }
        if (args.Length > 0) { return; }

        Console.WriteLine("Press Skirmish");
        MenuScenes.Press(menu, "Skirmish");
        Engine.RunUntil(() => Engine.LoadedLevelName == "CustomGame" && !Game.IsLoading, 5.0f);
        var setup = CustomGameScene.Root;
        Console.WriteLine("Setup ({0}): player 1 {1}, player 2 {2}, button {3}", Game.GameMode, setup.Player1OptionsLabel.text, setup.Player2OptionsLabel.text, setup.PlayOrReadyLabel.text);

        MenuScenes.Press(setup, "PlayOrReady");
        Engine.RunUntil(() => Game.Controller != null && Game.Controller.Players.Count == 2, 5.0f);
        Console.WriteLine("Battle: {0}", string.Join(" vs ", Game.Controller.Players.ConvertAll(p => p.Name + (p.IsHumanPlayer ? " (human)" : " (computer)"))));
        int turns = 0;
        Game.Controller.CurrentPlayerChanged += player => turns++;
        Engine.RunUntil(() => turns >= 16, 300.0f);
    }
}
