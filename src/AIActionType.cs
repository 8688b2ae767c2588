/// <summary>
/// The kind of an AIAction.
/// </summary>
public enum AIActionType { Spawn, Move, Rune, Attack }
