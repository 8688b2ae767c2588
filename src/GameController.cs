using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The root of the battle scene: it starts the battle and carries out the players' actions.
/// Rules:
/// - Start: Player 1 and 2 (a GamePlayer when Game says the side is human, an AIPlayer otherwise)
///   get PlayerID 1 and 2, the map, their warlord (Warlord1, Warlord2) and its creatures as deck,
///   StartingPower as power and maximum, copies of the warlord's runes, and one of the warlord's
///   strongholds on every tile of their back row (row 0 for side 1, the last row for side 2); LifeForce
///   and LifeForceMax are the number of strongholds and each lost stronghold takes one. In a campaign
///   the node's behaviour is used by AIPlayer itself. Player 1's turn starts at once.
///   Online each player also gets the network player with its PlayerID (Game.Network).
/// - Actions (summon, move, attack, rune cast) are taken only by the player whose turn it is.
/// - EndTurn: each unit of the ending player standing on a Damage rune's tile takes its Value, and
///   each of its units takes the PassiveAreaDamage of every enemy creature around it; then the player's
///   turn ends (power refills) and the other player's starts.
/// - Every placed unit gets its floating HUD text under HUDRoot.go, following the unit.
/// - When a player's life force reaches 0 the battle is over: in a campaign a win of the human player
///   completes Game.CampaignNode; then Game loads the menu.
/// - A resource tile (its index is in ResourceGrid) passes to the player whose creature arrives on it;
///   each one a player controls adds one to its MaxPower.
/// Game.Controller is this controller while the battle scene is loaded.
/// </summary>
public class GameController : MonoBehaviour
{
    #region Scene Fields

    public Warlord Warlord1;
    public Warlord Warlord2;
    public MapNav Map;
    public ResourceGrid ResourceGrid;
    public GUIRootGame UI;
    public int StartingPower = 6;
    public int MaxPlayerCreatures = 6;

    #endregion

    /// <summary>Invoked when a player's turn starts.</summary>
    public event Action<GamePlayer> CurrentPlayerChanged;

    public List<GamePlayer> Players { get; private set; }

    public GamePlayer Player1 { get { return Players.FirstOrDefault(); } }

    public GamePlayer CurrentPlayer { get; private set; }

    #region Unity Messages

    public void Awake()
    {
        Players = new List<GamePlayer>();
        Game.Controller = this;
    }

    public void Start()
    {
        Players.Add(CreatePlayer(1, Warlord1, Game.IsPlayer1Human));
        Players.Add(CreatePlayer(2, Warlord2, Game.IsPlayer2Human));
        foreach (var player in Players)
        {
            foreach (var node in player.GetStartNodes(1))
            {
                Place(player, player.Warlord.Stronghold, node);
            }
            player.LifeForceMax = player.Units.Count;
            player.LifeForce = player.Units.Count;
        }
        StartTurn(Player1);
    }

    public void OnDestroy()
    {
        if (Game.Controller == this)
        {
            Game.Controller = null;
        }
    }

    #endregion

    #region Actions

    /// <summary>Ends the current player's turn and starts the other player's.</summary>
    public void EndTurn()
    {
        var player = CurrentPlayer;
        if (player == null)
        {
            return;
        }
        foreach (var unit in player.Units.ToList())
        {
            unit.Damage(unit.Node.GetEndOfTurnDamage(player));
        }
        player.OnTurnEnded();
        StartTurn(Players.First(p => p != player));
    }

    /// <summary>
    /// Summons a copy of creature for player on node: only in the player's turn, on one of its valid
    /// spawn tiles for that creature, within MaxPlayerCreatures and for its RavenCost. Null when refused.
    /// </summary>
    public GameUnit SpawnUnit(Creature creature, GamePlayer player, TileNode node)
    {
        if (creature == null || player == null || player != CurrentPlayer || !player.GetValidSpawnNodes(creature).Contains(node))
        {
            return null;
        }
        return Place(player, creature, node);
    }

    /// <summary>Moves the creature along its path to one of its MoveNodes for its move cost; false when refused.</summary>
    public bool MoveCreature(Creature creature, TileNode target)
    {
        if (!CanAct(creature) || target == null || !creature.MoveNodes.Contains(target))
        {
            return false;
        }
        var path = creature.GetPathTo(target);
        creature.Owner.Power -= creature.GetMoveCost(target);
        creature.IsSpent = true;
        creature.IsMoving = true;
        StartCoroutine(MoveRoutine(creature, path));
        creature.Owner.OnMovePerformed();
        return true;
    }

    /// <summary>Whether the creature can attack (or heal) target from fromNode now, moving there first if needed.</summary>
    public bool CanAttackUnit(Creature creature, GameUnit target, TileNode fromNode)
    {
        return CanAct(creature) && creature.IsValidTarget(target) && fromNode != null &&
            (fromNode == creature.Node || creature.MoveNodes.Contains(fromNode)) &&
            creature.CanAttackFromNode(fromNode, target.Node) &&
            creature.GetAttackCost(fromNode, target.Node) <= creature.Owner.Power;
    }

    /// <summary>Attacks (or heals) target with the creature from fromNode for its attack cost; false when refused.</summary>
    public bool AttackUnit(Creature creature, GameUnit target, TileNode fromNode)
    {
        if (!CanAttackUnit(creature, target, fromNode))
        {
            return false;
        }
        var path = fromNode == creature.Node ? new List<TileNode>() : creature.GetPathTo(fromNode);
        creature.Owner.Power -= creature.GetAttackCost(fromNode, target.Node);
        creature.IsSpent = true;
        creature.IsAttacking = true;
        creature.IsMoving = path.Count > 0;
        StartCoroutine(AttackRoutine(creature, target, path));
        creature.Owner.OnMovePerformed();
        return true;
    }

    #endregion

    #region Private Methods

    private GamePlayer CreatePlayer(int id, Warlord warlord, bool isHuman)
    {
        var go = new GameObject("Player " + id);
        go.transform.parent = transform;
        var player = isHuman ? go.AddComponent<GamePlayer>() : go.AddComponent<AIPlayer>();
        player.PlayerID = id;
        player.Map = Map;
        if (Game.GameMode == GameMode.Multiplayer)
        {
            player.NetworkPlayer = Game.Network.GetPlayer(id);
        }
        player.Warlord = warlord;
        player.CreatureDeck = new List<Creature>(warlord.Creatures);
        player.MaxPower = StartingPower;
        player.Power = StartingPower;
        foreach (var rune in warlord.Runes)
        {
            var copy = Instantiate(rune) as Rune;
            copy.transform.parent = go.transform;
            copy.Owner = player;
            player.Runes.Add(copy);
        }
        return player;
    }

    private GameUnit Place(GamePlayer player, GameUnit unitFab, TileNode node)
    {
        var unit = player.SpawnUnit(unitFab, node, OnUnitEvent);
        if (unit != null)
        {
            // full hitpoints from the start, not only once the unit's Start has run
            unit.Hitpoints = unit.StartHitpoints;
            var hud = new GameObject("HUDText");
            hud.transform.parent = HUDRoot.go.transform;
            hud.AddComponent<UIFollowTarget>().target = unit.transform;
            unit.HUDText = hud.AddComponent<HUDText>();
        }
        return unit;
    }

    private void StartTurn(GamePlayer player)
    {
        CurrentPlayer = player;
        foreach (var rune in player.Runes)
        {
            rune.OnOwnerTurnStarted();
        }
        player.OnTurnStarted();
        if (CurrentPlayerChanged != null)
        {
            CurrentPlayerChanged(player);
        }
    }

    private bool CanAct(Creature creature)
    {
        return creature != null && !creature.IsKilled && !creature.IsSpent && creature.Owner != null && creature.Owner == CurrentPlayer;
    }

    private IEnumerator MoveRoutine(Creature creature, List<TileNode> path)
    {
        var start = creature.transform.position;
        creature.LinkWith(path.Last());
        creature.transform.position = start;
        yield return StartCoroutine(creature.Walk(path));

        var node = creature.Node;
        if (node.IsResourceTile() && node.ControlledByPlayer != creature.Owner)
        {
            if (node.ControlledByPlayer != null)
            {
                node.ControlledByPlayer.MaxPower--;
            }
            node.ControlledByPlayer = creature.Owner;
            creature.Owner.MaxPower++;
        }
        if (node.RuneEffect != null)
        {
            node.RuneEffect.Apply(creature);
        }
        creature.IsMoving = false;
    }

    private IEnumerator AttackRoutine(Creature creature, GameUnit target, List<TileNode> path)
    {
        if (path.Count > 0)
        {
            yield return StartCoroutine(MoveRoutine(creature, path));
        }
        if (!creature.IsKilled && !target.IsKilled)
        {
            creature.LookAt(target.transform, 0.2f);
            yield return new WaitForSeconds(0.3f);
            Strike(creature, target);
            creature.ResetRotation(0.2f, 0.2f);
        }
        creature.IsAttacking = false;
    }

    private void Strike(Creature creature, GameUnit target)
    {
        int amount = UnityEngine.Random.Range(creature.MinDamage, creature.MaxDamage + 1);
        if (creature.Type == UnitType.Healer)
        {
            target.Heal(amount);
            return;
        }
        var targetNode = target.Node;
        target.AttackedBy = creature;
        target.Damage(amount);
        if (creature.HasAOE)
        {
            foreach (var unit in creature.GetAreaNodes(targetNode).SelectMany(n => n.Units).OfType<GameUnit>().ToList())
            {
                if (unit.Owner != creature.Owner)
                {
                    unit.AttackedBy = creature;
                    unit.Damage(creature.AOEDamage);
                }
            }
        }
    }

    private void OnUnitEvent(NaviUnit unit, NaviUnit.UnitEvent eventCode)
    {
        // a type test, not the null rule: the unit may already be destroyed when it reports its death
        var gameUnit = unit as GameUnit;
        if (eventCode != NaviUnit.UnitEvent.OnDestroy || ReferenceEquals(gameUnit, null) || gameUnit.Owner == null)
        {
            return;
        }
        gameUnit.Owner.OnCreatureKilled(unit);
        if (unit is Stronghold)
        {
            gameUnit.Owner.LifeForce--;
            if (gameUnit.Owner.LifeForce == 0)
            {
                EndBattle(Players.First(p => p != gameUnit.Owner));
            }
        }
    }

    private void EndBattle(GamePlayer winner)
    {
        if (Game.CampaignNode != null && winner.IsHumanPlayer)
        {
            Game.CampaignNode.IsCompleted = true;
        }
        Game.LoadMenu();
    }

    #endregion
}
