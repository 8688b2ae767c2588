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

    public bool IsResourceTile()
    {
        var game = Game.Controller;
        return game != null && game.ResourceGrid != null && game.ResourceGrid.ResourceTiles.Contains(Idx);
    }
}
