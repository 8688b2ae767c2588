using System.Collections.Generic;

/// <summary>
/// The lasting effect of a cast rune on its tile (see Rune for the effects). It is applied to the
/// unit on the tile when cast and to each unit that arrives there later; ending it lifts the shields
/// and speeds it gave, gives an obstacle's tile back its type, and clears it from the tile.
/// </summary>
public class RuneEffect
{
    private readonly List<GameUnit> _affected = new List<GameUnit>();
    private readonly TileNode.TileTypes _tileTypes;

    public RuneEffect(Rune rune, TileNode node)
    {
        Rune = rune;
        Node = node;
        _tileTypes = node.TileTypesMask;
        node.RuneEffect = this;
        if (rune.RuneType == Rune.Type.Obstacle)
        {
            node.TileTypesMask = TileNode.TileTypes.Obstacle;
        }
    }

    public Rune Rune { get; private set; }

    public TileNode Node { get; private set; }

    public void Apply(GameUnit unit)
    {
        if (unit == null || unit.IsKilled)
        {
            return;
        }
        switch (Rune.RuneType)
        {
            case Rune.Type.Damage:
                unit.Damage(Rune.Value);
                break;
            case Rune.Type.Heal:
                unit.Heal(Rune.Value);
                break;
            case Rune.Type.Shield:
                unit.IsShielded = true;
                _affected.Add(unit);
                break;
            case Rune.Type.Speed:
                if (unit is Creature)
                {
                    ((Creature)unit).SpeedFactor = Rune.Value;
                    _affected.Add(unit);
                }
                break;
            case Rune.Type.SetAttributeTo:
                if (Rune.Value <= 0)
                {
                    unit.Kill();
                }
                else
                {
                    unit.Hitpoints = Rune.Value;
                }
                break;
        }
    }

    internal void End()
    {
        foreach (var unit in _affected)
        {
            if (unit == null)
            {
                continue;
            }
            if (Rune.RuneType == Rune.Type.Shield)
            {
                unit.IsShielded = false;
            }
            else
            {
                ((Creature)unit).SpeedFactor = 1f;
            }
        }
        if (Node.RuneEffect == this)
        {
            Node.RuneEffect = null;
            if (Rune.RuneType == Rune.Type.Obstacle)
            {
                Node.TileTypesMask = _tileTypes;
            }
        }
    }
}
