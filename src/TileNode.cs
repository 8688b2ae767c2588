using System.Linq;

/// <summary>
/// The game's side of a board tile. A tile is occupied while a unit stands on it or it is an
/// obstacle. A lasting rune effect stands on its tile until it ends. A tile is a resource tile when
/// its index is in the battle's ResourceGrid; it belongs to the player whose creature last arrived
/// on it (nobody at the start).
/// </summary>
public partial class TileNode
{
    public bool IsOccupied
    {
        get { return Units.Any() || TileTypesMask == TileTypes.Obstacle; }
    }

    public RuneEffect RuneEffect { get; internal set; }

    public GamePlayer ControlledByPlayer { get; internal set; }

    /// <summary>The value of a damage rune lying here; 0 without one.</summary>
    public int RuneDamage
    {
        get { return RuneEffect != null && RuneEffect.Rune != null && RuneEffect.Rune.RuneType == Rune.Type.Damage ? RuneEffect.Rune.Value : 0; }
    }

    /// <summary>
    /// What a unit of player standing here takes at the end of its turn: the damage rune's value
    /// plus the passive area damage of the enemy creatures around it.
    /// </summary>
    public int GetEndOfTurnDamage(GamePlayer player)
    {
        return RuneDamage + GetAllInRangeWithUnits(1).SelectMany(n => n.Units).OfType<Creature>().Where(c => c.Owner != player).Sum(c => c.PassiveAreaDamage);
    }

    public bool IsResourceTile()
    {
        var game = Game.Controller;
        return game != null && game.ResourceGrid != null && game.ResourceGrid.ResourceTiles.Contains(Idx);
    }
}
