using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// A rune of a warlord; each player casts copies of its warlord's runes (GameController gives them).
/// Rules:
/// - A rune is cast at most once per turn of its owner, on its owner's turn, for RavenCost power;
///   it is ready again when its owner's next turn starts. Casting takes CastTime seconds.
/// - Valid tiles (no rune effect on them yet): Damage and SetAttributeTo an enemy unit; Heal and
///   Shield an own unit; Speed an own creature when Value is below 1, an enemy creature otherwise;
///   Obstacle an empty tile that is no obstacle.
/// - Effects: Damage deals Value, Heal heals Value, Shield shields, Speed sets the creature's move
///   cost factor to Value, SetAttributeTo sets the hitpoints to Value (0 or less kills), Obstacle
///   makes the tile an obstacle. The effect stands on its tile (RuneEffect) until the caster's next
///   turn starts, applies to a unit that arrives there, and then ends (shield, speed and obstacle undone).
/// </summary>
public class Rune : MonoBehaviour
{
    public enum Type { Damage, Heal, Shield, Obstacle, Speed, SetAttributeTo }

    /// <summary>Seconds a cast plays.</summary>
    public const float CastTime = 0.5f;

    public string Name;
    public Type RuneType;
    public int Value;
    public int RavenCost;

    private bool _usedThisTurn;
    private RuneEffect _effect;

    /// <summary>The player casting this copy.</summary>
    public GamePlayer Owner { get; set; }

    public bool IsReady
    {
        get { return !IsCasting && !_usedThisTurn; }
    }

    public bool IsCasting { get; private set; }

    public bool IsValidCastNode(TileNode node)
    {
        if (node == null || Owner == null || node.RuneEffect != null || node.TileTypesMask == TileNode.TileTypes.Obstacle)
        {
            return false;
        }
        var unit = node.Units.FirstOrDefault() as GameUnit;
        switch (RuneType)
        {
            case Type.Obstacle:
                return unit == null;
            case Type.Heal:
            case Type.Shield:
                return unit != null && !unit.IsKilled && unit.Owner == Owner;
            case Type.Speed:
                return unit is Creature && !unit.IsKilled && (unit.Owner == Owner) == (Value < 1);
            default:
                return unit != null && !unit.IsKilled && unit.Owner != Owner;
        }
    }

    /// <summary>Casts the rune on target when it is ready, valid there, its owner's turn and affordable; otherwise does nothing.</summary>
    public void Cast(TileNode target)
    {
        var game = Game.Controller;
        if (!IsReady || !IsValidCastNode(target) || game == null || game.CurrentPlayer != Owner || Owner.Power < RavenCost)
        {
            return;
        }
        Owner.Power -= RavenCost;
        _usedThisTurn = true;
        IsCasting = true;
        Owner.OnRuneCastBegin(this, target);
        StartCoroutine(CastRoutine(target));
    }

    /// <summary>Called by GameController when the owner's turn starts: the last effect ends and the rune is ready.</summary>
    internal void OnOwnerTurnStarted()
    {
        if (_effect != null)
        {
            _effect.End();
            _effect = null;
        }
        _usedThisTurn = false;
    }

    private IEnumerator CastRoutine(TileNode target)
    {
        yield return new WaitForSeconds(CastTime);
        _effect = new RuneEffect(this, target);
        var unit = target.Units.FirstOrDefault() as GameUnit;
        if (unit != null)
        {
            _effect.Apply(unit);
        }
        IsCasting = false;
        Owner.OnMovePerformed();
        Owner.OnRuneCastEnd(this, unit as Creature, target);
    }
}
