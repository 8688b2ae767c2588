/// <summary>
/// The kind of a unit. Healers heal allies where the others attack enemies.
/// </summary>
public enum UnitType { Warrior, Assassin, Ranger, Wizard, Healer }
