/// <summary>
/// What kind of game is being played: a campaign node, a skirmish from the setup screen, the
/// tutorial, two players on one device, or an online match.
/// </summary>
public enum GameMode { Campaign, Skirmish, Tutorial, MultiplayerLocal, Multiplayer }
