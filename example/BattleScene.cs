/*
 * Builds the battle level's objects in code and attaches a console watcher. Build creates two
 * cameras, the HUD and UI roots, a 5 by 9 map, and a GameController wired to two warlords, a
 * resource grid, the map and the UI. BattleWatcher polls Game.Controller every frame. It hooks
 * each new player's RuneCastBegin and each new unit's HitpointsChanged once, and it keeps each
 * unit's last node and hit points so it can print turn changes, summons, moves and hit-point
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The battle scene (level 4, "Battle"): the cameras, the HUD root, the battle UI, the board
/// (Columns x Rows tiles) and its root, the GameController, with the fields a scene file would set;
/// and a watcher that prints what happens.
/// </summary>
public static class BattleScene
{
    public const int Columns = 5;
    public const int Rows = 9;

    public static void Build()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        var hud = new GameObject("HUDRoot");
        hud.AddComponent<HUDRoot>();
        HUDRoot.go = hud;

        var ui = new GameObject("GUIRootGame").AddComponent<GUIRootGame>();
        ui.FactionHUDColors = new[] { Color.red, Color.cyan };
        var uiCamera = new GameObject("UI Camera");
        uiCamera.transform.parent = ui.transform;
        uiCamera.AddComponent<Camera>();

        var map = new GameObject("Map").AddComponent<MapNav>();
        map.nodesXCount = Columns;
        map.nodesYCount = Rows;

        var game = new GameObject("GameController").AddComponent<GameController>();
        // The as casts leave a field null, rather than throwing, when the asset is missing or has
        // another type.
        game.Warlord1 = Resources.Load("Warlords/Ironclaw") as Warlord;
        game.Warlord2 = Resources.Load("Warlords/Mistveil") as Warlord;
        game.ResourceGrid = Resources.Load("Battle/Crossing") as ResourceGrid;
        game.Map = map;
        game.UI = ui;
        game.StartingPower = 6;
        game.MaxPlayerCreatures = 6;

        new GameObject("Battle Watcher").AddComponent<BattleWatcher>();
    }
}

/// <summary>
/// Prints each turn's summons, moves, attacks, casts and hit points as the battle changes them.
/// </summary>
public class BattleWatcher : MonoBehaviour
{
    /// <summary>
    /// Holds the last hit points seen for each unit; OnHitpointsChanged compares against this value
    /// and prints only real changes.
    /// </summary>
    private readonly Dictionary<GameUnit, int> _hitpoints = new Dictionary<GameUnit, int>();
    /// <summary>
    /// Holds the last node seen for each unit; its keys also mark the units whose HitpointsChanged
    /// is already hooked.
    /// </summary>
    private readonly Dictionary<GameUnit, TileNode> _nodes = new Dictionary<GameUnit, TileNode>();
    private readonly HashSet<GamePlayer> _players = new HashSet<GamePlayer>();
    private GamePlayer _current;

    public static string Describe(GameUnit unit)
    {
        return string.Format("P{0} {1}", unit.Owner != null ? unit.Owner.PlayerID : 0, unit.Name);
    }

    public static string Describe(TileNode node)
    {
        return node == null ? "-" : string.Format("({0},{1})", node.X, node.Y);
    }

    public void Update()
    {
        var game = Game.Controller;
        if (game == null || game.CurrentPlayer == null)
        {
            return;
        }
        // HashSet.Add returns true only the first time, so the lazy Where hooks each player once;
        // id is copied so each handler prints its own player's number.
        foreach (var player in game.Players.Where(p => _players.Add(p)))
        {
            var id = player.PlayerID;
            player.RuneCastBegin += (rune, node) => Console.WriteLine("  P{0} casts {1} ({2} {3}) on {4}", id, rune.Name, rune.RuneType, rune.Value, Describe(node));
        }
        if (game.CurrentPlayer != _current)
        {
            _current = game.CurrentPlayer;
            Console.WriteLine("Turn {0} of P{1} {2}: power {3}/{4}, life force {5}", _current.Stats.NumberOfTurns,
                _current.PlayerID, _current.Name, _current.Power, _current.MaxPower, _current.LifeForce);
        }
        // A unit missing from _nodes is new, so it is recorded and hooked once; only creatures
        // print a summon line, and other units are tracked without one.
        foreach (var unit in game.Players.SelectMany(p => p.Units).Where(u => !_nodes.ContainsKey(u)).ToList())
        {
            _nodes[unit] = unit.Node;
            _hitpoints[unit] = unit.Hitpoints;
            unit.HitpointsChanged += OnHitpointsChanged;
            if (unit is Creature)
            {
                Console.WriteLine("  {0} summoned at {1}, {2} hp", Describe(unit), Describe(unit.Node), unit.Hitpoints);
            }
        }
        // Killed units keep their old node and are never reported as moving; ToList snapshots the
        // keys before the loop writes to _nodes.
        foreach (var unit in _nodes.Keys.Where(u => !u.IsKilled && _nodes[u] != u.Node).ToList())
        {
            Console.WriteLine("  {0} moves {1} -> {2}", Describe(unit), Describe(_nodes[unit]), Describe(unit.Node));
            _nodes[unit] = unit.Node;
        }
    }

    private void OnHitpointsChanged(GameUnit unit)
    {
        if (_hitpoints[unit] == unit.Hitpoints)
        {
            return;
        }
        // The acting creature is taken to be the first creature of either player with IsAttacking;
        // with none, the line has no actor prefix.
        var actor = Game.Controller.Players.SelectMany(p => p.Creatures).FirstOrDefault(c => c.IsAttacking);
        Console.WriteLine("  {0}{1} at {2}: hp {3} -> {4}{5}", actor != null ? Describe(actor) + (actor.Type == UnitType.Healer ? " heals " : " strikes ") : "",
            Describe(unit), Describe(_nodes[unit]), _hitpoints[unit], unit.Hitpoints, unit.Hitpoints <= 0 ? ", killed" : "");
        // The new value is stored after printing, so a unit going from 8 to 5 and then to 2 prints
        // two lines, each starting from the previous value.
        _hitpoints[unit] = unit.Hitpoints;
    }
}
