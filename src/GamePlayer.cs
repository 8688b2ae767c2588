using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// 
/// Player class. Heroes, multiplayer, and AI derive from this class.
/// Keeps track of power, units, and other things related to the player.
/// 
public class GamePlayer : MonoBehaviour
{
    /// 
    /// Invoked when the player's power has been updated.
    /// 
    public event Action<int, int> RavenPowerChanged;

    /// 
    /// Invoked when the maximum power has been updated.
    /// 
    public event Action<int, int> MaxRavenPowerChanged;

    /// 
    /// Invoked when a creature of this player has spawned.
    /// 
    public event Action<Creature> CreatureSpawned;

    /// 
    /// Invoked when a creature of this player has been killed.
    /// 
    public event Action<Creature> CreatureKilled;

    /// 
    /// Invoked when the life force of this player has changed.
    /// 
    public event Action<int> LifeForceChanged;
    
    /// 
    /// Invoked when casting a rune begins.
    /// 
    public event Action<Rune, TileNode> RuneCastBegin;
    
    /// 
    /// Invoked when a rune has been cast.
    /// 
    public event Action<Rune, Creature, TileNode> RuneCastEnd;

    /// <summary>
    /// Remaining power, kept within 0..MaxPower by the Power setter.
    /// </summary>
    private int _power;
    private int _maxPower;
    private PlayerStats _stats;
    private int _lifeForce;
    private int _lifeForceMax;

    /// 
    /// The name of this player
    /// The networked username or the Warlord's name
    /// 
    public string Name
    {
        get
        {
            if (this.NetworkPlayer != null && !String.IsNullOrEmpty(this.NetworkPlayer.UserName))
            {
                return this.NetworkPlayer.UserName;
            }
            if (this.Warlord != null)
            {
                return this.Warlord.Name;
            }
            return string.Empty;
        }
    }

    /// 
    /// The Warlord settings assigned to the player
    /// 
    public Warlord Warlord { get; set; }

    /// 
    /// The creature deck used by the player
    /// 
    public List<Creature> CreatureDeck { get; set; }
    
    /// 
    /// All GameUnits controlled by this player
    /// 
    public List<GameUnit> Units { get; private set; }

    /// 
    /// All Creatures controlled by this player
    /// 
    public List<Creature> Creatures { get { return Units.OfType<Creature>().ToList(); } }

    /// 
    /// All the runes owned by this player
    /// 
    public List<Rune> Runes { get; private set; }

    /// 
    /// The Maximum number of players raven power
    /// Invokes MaxRavenPowerChanged when changed and clamps the remaining power to the new maximum.
    /// 
    public int MaxPower
    {
        get { return this._maxPower; }
        set
        {
            if (_maxPower != value)
            {
                var oldMaxPower = _maxPower;
                this._maxPower = value;
                if (this.MaxRavenPowerChanged != null)
                {
                    this.MaxRavenPowerChanged(oldMaxPower, this._maxPower);
                }
                // Assigning through Power so a lowered maximum fires RavenPowerChanged and counts
                // the cut-off power as used in Stats.
                this.Power = Mathf.Clamp(Power, 0, _maxPower);
            }
        }
    }

    /// 
    /// The remaining power of this player
    /// 
    public int Power
    {
        get { return _power; }
        set
        {
            if (_power != value)
            {
                var oldPower = _power;
                // Clamped to 0..MaxPower, so a request of 12 with a maximum of 10 stores 10. The
                // changed check above compares the unclamped value, which can still end in no
                // change here.
                _power = Mathf.Clamp(value, 0, MaxPower);
                
                // Only decreases count as consumed power, including reductions caused by clamping.
                if (_power < oldPower)
                {
                    Stats.RavenPowerUsedTotal += oldPower - _power; // keep track of consumed power
                }
                
                if (RavenPowerChanged != null)
                {
                    RavenPowerChanged(oldPower, _power);
                }
            }
        }
    }

    /// 
    /// The side this player plays on:
    /// - Multiplayer returns 1 for the local player and 2 for the remote player
    /// - Player vs player with a flipped screen returns 1 for the current player
    /// - Otherwise returns the player's ID
    /// 
    public int PlayerSide
    {
        get
        {
            if (Game.GameMode == GameMode.Multiplayer)
            {
                return IsLocalPlayer ? 1 : 2;
            }
            else if (Game.IsCustomGameHumanVsHuman && Game.FlipScreen)
            {
                // In a flipped human-vs-human game the current player is always drawn on side 1,
                // so the side of a player changes every turn.
                return Game.Controller.CurrentPlayer == this ? 1 : 2;
            }
            return PlayerID;
        }
    }

    /// 
    /// The player's ID
    /// 
    public int PlayerID { get; set; }

    /// 
    /// The map on which this player plays
    /// 
    public MapNav Map { get; set; }

    /// 
    /// Whether it is this player's turn
    /// 
    public bool IsPlayerTurn { get; private set; }

    /// 
    /// Number of Creatures this player has on the board
    /// 
    public int NumberOfCreatures { get { return Creatures.Count; } }

    /// 
    /// The player's stats.
    /// 
    public PlayerStats Stats { get { return _stats; } }

    /// 
    /// Whether this player is human
    /// 
    public virtual bool IsHumanPlayer
    {
        get { return true; }
    }

    /// 
    /// Whether this player is the local player
    /// 
    public bool IsLocalPlayer
    {
        get
        {
            if (Game.GameMode != GameMode.Multiplayer)
            {
                return true;
            }
            // Depends on Game.Network.LocalPlayer being set in multiplayer.
            return this.PlayerID == Game.Network.LocalPlayer.PlayerID;
        }
    }

    /// 
    /// Whether this player is the local player and is human
    /// 
    public bool IsLocalHumanPlayer
    {
        get { return this.IsHumanPlayer && this.IsLocalPlayer; }
    }

    /// 
    /// The networking player containing name and id of the player.
    /// 
    public GameNetworkPlayer NetworkPlayer { get; set; }

    /// 
    /// Gets or sets the players life force maximum.
    /// If life force is greater than the new maximum, life force will be clamped to the new maximum.
    /// 
    public int LifeForceMax
    {
        get { return this._lifeForceMax; }
        set
        {
            this._lifeForceMax = value;
            // Lowering the maximum pulls the current value down; raising it leaves the current
            // value as is.
            if (LifeForce > this._lifeForceMax)
            {
                LifeForce = this._lifeForceMax;
            }
        }
    }

    /// 
    /// Gets or sets the players life force.
    /// Values above the maximum are ignored.
    /// 
    public int LifeForce
    {
        get { return this._lifeForce; }
        set
        {
            // Values above the maximum are dropped rather than clamped, so LifeForce keeps its old
            // value. The maximum must be raised first.
            if (value <= this.LifeForceMax && this._lifeForce != value)
            {
                this._lifeForce = value;
                if (this.LifeForceChanged != null)
                {
                    this.LifeForceChanged(this._lifeForce);
                }
            }
        }
    }

    public bool IsCasting
    {
        get { return Runes.Any(r => r.IsCasting); }
    }

    /// <summary>
    /// A Stronghold that is not a Creature is counted as a lost unit and a lost stronghold, but not
    /// as a lost creature.
    /// </summary>
    public void OnCreatureKilled(NaviUnit unit)
    {
        if (unit is Creature)
        {
            if (this.CreatureKilled != null)
            {
                this.CreatureKilled(unit as Creature);
            }
            Stats.NumberOfLostCreatures++;
        }
        if (unit is Stronghold)
        {
            Stats.NumberOfLostStrongholds++;
        }
        Stats.NumberOfLostUnits++;
    }

    public void OnRuneCastBegin(Rune rune, TileNode node)
    {
        if (this.RuneCastBegin != null)
        {
            this.RuneCastBegin(rune, node);
        }
    }
    
    public void OnRuneCastEnd(Rune rune, Creature creature, TileNode node)
    {
        if (this.RuneCastEnd != null)
        {
            this.RuneCastEnd(rune, creature, node);
        }
    }

    /// <summary>
    /// Creature prefabs are only spawned when the creature cap and the power cost allow it, and
    /// power is spent before the spawn. Returns null when refused. Non-creature units skip both
    /// checks.
    /// </summary>
    public GameUnit SpawnUnit(GameUnit unitFab, TileNode node, NaviUnit.UnitEventDelegate callback)
    {
        if (unitFab is Creature)
        {
            if (NumberOfCreatures >= Game.Controller.MaxPlayerCreatures)
            {
                return null;
            }

            Creature creatureFab = unitFab as Creature;
            if (Power >= creatureFab.RavenCost)
            {
                // Power and summon statistics are charged before NaviUnit.SpawnUnit runs, so a
                // failed spawn below does not refund them.
                Power -= creatureFab.RavenCost;
            }
            else
            {
                return null;
            }
                       
            Stats.NumberOfSummonedCreatures++;
            Stats.RavenPowerUsedSummonCreatures += creatureFab.RavenCost;

            if (Stats.NumberOfTimesUsedCreature.ContainsKey(creatureFab.Type) == false)
            {
                Stats.NumberOfTimesUsedCreature.Add(creatureFab.Type, 1);
            }
            else
            {
                Stats.NumberOfTimesUsedCreature[creatureFab.Type]++;
            }
        }

        // May return null. Ownership, the Units entry and Init are then skipped.
        var unit = NaviUnit.SpawnUnit(unitFab.gameObject, Map, node) as GameUnit;

        if (unit != null)
        {
            unit.transform.parent = transform;
            unit.Owner = this;
            Units.Add(unit);
            unit.Init(callback);
        }

        // The move is counted only when someone subscribes to CreatureSpawned.
        if (unit is Creature && this.CreatureSpawned != null)
        {
            this.CreatureSpawned(unit as Creature);

            // count the announced creature spawning as a move
            OnMovePerformed();
        }

        return unit;
    }

    public List<TileNode> GetStartNodes(int range)
    {
        List<TileNode> nodes = new List<TileNode>();

        if (Map == null)
        {
            Debug.LogError("Map is null!");
            return nodes;
        }

        // The nodes array is row-major and nodesXCount wide. Side 1 starts at row 0 and side 2 at
        // the last row. With a 5x4 board, side 2 starts at index 15.
        int backRowIndex = PlayerSide == 1 ? 0 : Map.nodes.Count() - Map.nodesXCount;

        for (int x = 0; x < Map.nodesXCount; x++)
        {
            for (int i = 0; i < range; i++)
            {
                // Steps one row inward per i. Side 1 goes down the array and side 2 goes up. A
                // range larger than the row count indexes outside the array.
                int nodeIndex = PlayerSide == 1 ? backRowIndex + (i * Map.nodesXCount) : backRowIndex - (i * Map.nodesXCount);
                var node = Map.nodes[nodeIndex];
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
            ++backRowIndex;
        }
        return nodes;
    }

    public List<TileNode> GetSpawnNodes()
    {
        return GetSpawnNodes(PlayerSide);
    }

    public List<TileNode> GetEnemySpawnNodes()
    {
        int side = this.PlayerSide == 1 ? 2 : 1;
        return GetSpawnNodes(side);
    }

    public List<TileNode> GetValidSpawnNodes()
    {
        // A node counts as valid only while no unit stands on it.
        return GetSpawnNodes().Where(n => n.Units.Any() == false).ToList();
    }

    public List<TileNode> GetValidSpawnNodes(Creature creature)
    {
        if (!creature)
        {
            return new List<TileNode>();
        }

        // The creature's occupy-layer mask must match the tile's type mask.
        return GetValidSpawnNodes().Where(n => creature.OccupyTileLayers.IsSet(n.TileTypesMask)).ToList();
    }

    public bool IsSpawnNode(TileNode node)
    {
        return GetSpawnNodes().Contains(node);
    }

    public bool IsValidSpawnNode(TileNode node)
    {
        return GetValidSpawnNodes().Contains(node);
    }

    public bool IsEnemySpawnNode(TileNode node)
    {
        return GetEnemySpawnNodes().Contains(node);
    }

    public virtual void OnTurnStarted()
    {
        _stats.NumberOfTurns++; // increment the number of turns counter
        IsPlayerTurn = true;
        
        foreach (var unit in Units)
        {
            unit.OnPlayerTurnStarted();
        }
    }

    public void OnTurnEnded()
    {
        IsPlayerTurn = false;
        // Power refills to the maximum at the end of the player's own turn.
        Power = MaxPower;
        
        foreach (var unit in Units)
        {
            unit.OnPlayerTurnEnded();
        }
    }

    public void OnMovePerformed()
    {
        if (IsPlayerTurn)
        {
            _stats.Moves++;
        }
    }

    private List<TileNode> GetSpawnNodes(int playerSide)
    {
        List<TileNode> nodes = new List<TileNode>();

        if (Map == null)
        {
            return nodes;
        }

        // Scans the player's back row. Strongholds stand there, and each living one opens the tile
        // one row toward the centre.
        int backRowIndex = playerSide == 1 ? 0 : Map.nodes.Count() - Map.nodesXCount;
        for (int x = 0; x < Map.nodesXCount; x++)
        {
            var node = Map.nodes[backRowIndex];
            if (node != null && node.Units.Any() == true)
            {
                // Only the first unit on the back-row node is checked for being a Stronghold.
                var stronghold = node.Units.First() as Stronghold;
                if (stronghold != null && stronghold.Hitpoints > 0)
                {
                    int frontIndex = playerSide == 1 ? backRowIndex + Map.nodesXCount : backRowIndex - Map.nodesXCount;
                    node = Map.nodes[frontIndex]; // get the node in front of the stronghold
                    if (node != null)
                    {
                        nodes.Add(node);
                    }
                }
            }
            ++backRowIndex;
        }
        return nodes;
    }

    /// <summary>
    /// Lists and stats are created here, so Units, Runes and Stats are null before Awake runs.
    /// </summary>
    public void Awake()
    {
        Units = new List<GameUnit>();
        Runes = new List<Rune>();
        _stats = new PlayerStats();
    }

    public void Update()
    {
        if (IsPlayerTurn)
        {
            // increment time used on turns
            _stats.TimeUsedOnTurns += Time.deltaTime;
        }
    }
}
