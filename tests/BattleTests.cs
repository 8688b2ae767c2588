/*
 * Checks the battle rules through the game controller and its players. Each test starts a battle
 * with player 1 human and player 2 human unless told otherwise. It then makes units and runes
 * through the helpers, steps or runs the engine clock, and asserts on tiles, units, power, stats
 * and signals. Tiles come from the controller's node array, and units come from each tile's list.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    public BattleTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Registers the menu level too, because a finished campaign battle returns to it. Waits up to
    /// 2 seconds for loading, sets the human flags, then loads and steps the battle level before
    /// returning its controller.
    /// </summary>
    static GameController StartBattle(bool player2Human = true, Campaign campaign = null)
    {
        Engine.RegisterLevel(1, "Menu", () => { });
        Engine.RegisterLevel(2, "CustomGame", () => { });
        Engine.RegisterLevel(4, "Battle", BattleScene.Build);
        Game.Init();
        if (campaign != null) Game.LoadCampaign(campaign); else Game.PlaySkirmish();
        Engine.RunUntil(() => !Game.IsLoading, 2f);
        Game.IsPlayer1Human = true;
        Game.IsPlayer2Human = player2Human;
        Engine.LoadLevel(4);
        Engine.Step();
        return Game.Controller;
    }

    static TileNode At(int x, int y)
    {
        // Tiles are stored row by row, so tile (x, y) sits at index x + y * Columns.
        return Game.Controller.Map.nodes[x + y * BattleScene.Columns];
    }

    static GameUnit UnitAt(int x, int y)
    {
        return (GameUnit)At(x, y).Units[0];
    }

    static Creature Summon(string name, GamePlayer player, int x, int y)
    {
        // The controller refuses summons on a wrong turn, without enough power, off a valid spawn
        // tile or over the creature cap. The as-cast then yields null.
        return Game.Controller.SpawnUnit(Resources.Load("Units/" + name, typeof(Creature)) as Creature, player, At(x, y)) as Creature;
    }

    static Rune GiveRune(GamePlayer player, string name)
    {
        // Instantiate gives the player its own copy of the rune asset. It is appended, so the
        // newest rune given is Runes.Last().
        var rune = Object.Instantiate(Resources.Load("Runes/" + name, typeof(Rune))) as Rune;
        rune.Owner = player;
        player.Runes.Add(rune);
        return rune;
    }

    static void Cast(Rune rune, TileNode node)
    {
        rune.Cast(node);
        // Casting plays out over time, and the test fails if it has not finished within 2 game
        // seconds.
        Assert.True(Engine.RunUntil(() => !rune.IsCasting, 2f));
    }

    [Fact]
    public void Battle_starts_with_players_warlords_strongholds_and_player_1s_turn()
    {
        var game = StartBattle(player2Human: false);
        var p1 = game.Players[0];
        var p2 = game.Players[1];

        Assert.Same(p1, game.Player1);
        Assert.Equal(new[] { 1, 2 }, game.Players.Select(p => p.PlayerID));
        Assert.True(p1.IsHumanPlayer && p2 is AIPlayer);
        Assert.Equal("Ironclaw Mistveil", p1.Name + " " + p2.Name);
        Assert.Same(game.Map, p2.Map);
        // Each player begins with 6 power out of a maximum of 6.
        Assert.Equal(new[] { 6, 6 }, new[] { p1.Power, p1.MaxPower });
        Assert.Equal(new[] { "Firebolt", "Stoneskin", "Haste" }, p1.Runes.Select(r => r.Name));
        // The player's runes are objects separate from those on its warlord.
        Assert.DoesNotContain(p1.Runes[0], p1.Warlord.Runes);
        Assert.All(p1.GetStartNodes(1), n => Assert.Same(p1, Assert.IsType<Stronghold>(n.Units.Single()).Owner));
        // Player 1's strongholds stand on its start nodes, and player 2's fill row 8, one per
        // column.
        Assert.All(Enumerable.Range(0, BattleScene.Columns).Select(x => At(x, 8)), n => Assert.Same(p2, ((Stronghold)n.Units.Single()).Owner));
        Assert.True(game.CurrentPlayer == p1 && p1.IsPlayerTurn);
        // Only the stronghold of the player whose turn it is shows the turn effect.
        Assert.True(((Stronghold)UnitAt(0, 0)).PlayerTurnEffect.activeSelf);
        Assert.False(((Stronghold)UnitAt(0, 8)).PlayerTurnEffect.activeSelf);
    }

    [Fact]
    public void Tutorial_battle_hides_turn_markers_and_its_computer_player_waits()
    {
        // The tutorial loads the battle itself, so only the battle level is registered and no
        // skirmish set-up runs.
        Engine.RegisterLevel(4, "Battle", BattleScene.Build);
        Game.Init();
        Game.PlayTutorial();
        Engine.Run(0.5f);
        Game.Controller.EndTurn();
        // Five seconds into player 2's turn it is still that turn, nothing has been summoned, and
        // its stronghold's turn marker is off.
        Engine.Run(5f);

        Assert.Same(Game.Controller.Players[1], Game.Controller.CurrentPlayer);
        Assert.Empty(Game.Controller.Players[1].Creatures);
        Assert.False(((Stronghold)UnitAt(0, 8)).PlayerTurnEffect.activeSelf);
    }

    [Fact]
    public void Turns_alternate_refill_power_refresh_creatures_and_count()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        var warrior = Summon("Warrior", p1, 2, 1);
        GamePlayer changed = null;
        game.CurrentPlayerChanged += p => changed = p;

        Assert.True(game.MoveCreature(warrior, At(2, 2)));
        // A move spends the creature, so no move tiles remain for it.
        Assert.True(warrior.IsSpent && warrior.MoveNodes.Count == 0);
        // One second passes on player 1's turn before it ends, and this is counted as turn time.
        Engine.Run(1f);
        game.EndTurn();

        Assert.Same(game.Players[1], changed);
        // When player 1's turn ends, its power refills to 6 and the warrior is fresh again. Even
        // so, it cannot move during player 2's turn.
        Assert.True(!p1.IsPlayerTurn && p1.Power == 6 && !warrior.IsSpent);
        Assert.False(game.MoveCreature(warrior, At(2, 3)));
        game.EndTurn();
        Assert.Same(p1, changed);
        Assert.True(game.MoveCreature(warrior, At(2, 3)));
        // Player 1 has started two turns and made two moves, and only the first turn lasted about
        // a second.
        Assert.Equal(new[] { 2, 2 }, new[] { p1.Stats.NumberOfTurns, p1.Stats.Moves });
        Assert.InRange(p1.Stats.TimeUsedOnTurns, 0.9f, 1.1f);
    }

    [Fact]
    public void Summon_pays_and_places_a_creature_in_front_of_a_stronghold()
    {
        var game = StartBattle();
        var p1 = game.Players[0];

        var warrior = Summon("Warrior", p1, 2, 1);

        Assert.True(warrior.Owner == p1 && At(2, 1).Units.Single() == warrior);
        // The warrior costs 3 of the 6 power and starts with 10 hitpoints.
        Assert.Equal(new[] { 3, 10 }, new[] { p1.Power, warrior.Hitpoints });
        Assert.Null(Summon("Warrior", p1, 2, 1));   // taken
        Assert.Null(Summon("Warrior", p1, 2, 2));   // no spawn node
        Assert.Null(Summon("Ranger", p1, 3, 1));    // costs 4
        Assert.Null(Summon("Warrior", game.Players[1], 2, 7)); // not its turn
        // None of the refused summons charged anything.
        Assert.Equal(3, p1.Power);
    }

    [Fact]
    public void Spawn_nodes_answer_for_both_sides_and_close_behind_a_dead_stronghold()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        var p2 = game.Players[1];
        Summon("Warrior", p1, 0, 1);

        // Player 1's spawn tiles are row 1 without the tile now taken at (0, 1). Player 2's are
        // the whole of row 7.
        Assert.Equal(Enumerable.Range(1, 4).Select(x => At(x, 1)), p1.GetValidSpawnNodes());
        Assert.Equal(Enumerable.Range(0, BattleScene.Columns).Select(x => At(x, 7)), p2.GetValidSpawnNodes());
        // An occupied spawn tile is still a spawn tile, but it is no longer a valid one.
        Assert.True(p1.IsSpawnNode(At(0, 1)) && !p1.IsValidSpawnNode(At(0, 1)));
        Assert.True(p1.IsEnemySpawnNode(At(3, 7)) && p2.IsEnemySpawnNode(At(3, 1)));
        Assert.Equal(new[] { At(0, 8), At(0, 7) }, p2.GetStartNodes(2).Take(2));

        // Killing the stronghold at (4, 0) closes the spawn tile in front of it and turns its own
        // tile into a hidden obstacle. It also drops life force to 4 and counts as a lost
        // stronghold and a lost unit, but not as a lost creature.
        UnitAt(4, 0).Kill();
        Engine.Step();
        Assert.False(p1.IsSpawnNode(At(4, 1)));
        Assert.Equal(TileNode.TileTypes.Obstacle, At(4, 0).TileTypesMask);
        Assert.False(At(4, 0).gameObject.activeSelf);
        Assert.Equal(4, p1.LifeForce);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { p1.Stats.NumberOfLostStrongholds, p1.Stats.NumberOfLostUnits, p1.Stats.NumberOfLostCreatures });
    }

    [Theory]
    [InlineData(1, 1)]
    [InlineData(0, 0)]
    public void Last_stronghold_lost_ends_the_battle_and_a_campaign_win_completes_its_node(int loser, int next)
    {
        var road = (Campaign)Resources.Load("Campaigns/Iron Road");
        var game = StartBattle(campaign: road);

        // Killing every unit of the loser, strongholds included, ends the battle and returns to
        // the menu within 2 seconds. Reloading the campaign then gives node 1 if player 2 lost and
        // node 0 if player 1 lost.
        game.Players[loser].Units.ToList().ForEach(u => u.Kill());
        Assert.True(Engine.RunUntil(() => Engine.LoadedLevelName == "Menu" && !Game.IsLoading, 2f));
        Game.LoadCampaign(road);
        Assert.Same(road.Nodes[next], Game.CampaignNode);
    }

    [Fact]
    public void Summons_stop_at_the_creature_cap_and_at_tiles_the_creature_cannot_occupy()
    {
        var game = StartBattle();
        game.MaxPlayerCreatures = 1;
        var p1 = game.Players[0];
        Summon("Warrior", p1, 0, 1);

        // The summon is refused at the cap. Once the cap is raised it is refused again because the
        // tile is now an obstacle, and power stays at 3 throughout.
        Assert.Null(Summon("Assassin", p1, 1, 1));
        game.MaxPlayerCreatures = 6;
        At(1, 1).TileTypesMask = TileNode.TileTypes.Obstacle;
        Assert.Null(Summon("Assassin", p1, 1, 1));
        Assert.Equal(3, p1.Power);
    }

    [Fact]
    public void Move_walks_the_path_pays_and_takes_a_resource_tile()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        var warrior = Summon("Warrior", p1, 2, 1);

        // The path runs straight up the column and leaves out the start tile.
        Assert.Equal(new[] { At(2, 2), At(2, 3), At(2, 4) }, warrior.GetPathTo(At(2, 4)));
        Assert.True(game.MoveCreature(warrior, At(2, 4)));
        Assert.True(warrior.IsMoving);
        // Three steps cost the remaining 3 power, charged at once while the creature is still
        // walking.
        Assert.Equal(0, p1.Power);
        Assert.True(Engine.RunUntil(() => !warrior.IsMoving, 5f));

        Assert.Equal(Quaternion.identity, warrior.transform.rotation);    // walked straight ahead
        Assert.True(warrior.Node == At(2, 4) && At(2, 4).transform.position == warrior.transform.position);
        Assert.Same(p1, At(2, 4).ControlledByPlayer);
        // Holding the resource tile raises player 1's maximum power from 6 to 7.
        Assert.Equal(7, p1.MaxPower);
    }

    [Fact]
    public void Moves_follow_directions_cost_and_side_and_resources_change_hands()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        var p2 = game.Players[1];
        var warrior = Summon("Warrior", p1, 2, 1);

        // Tile (3, 2) is diagonal from (2, 1), so reaching it takes two steps at 1 power each.
        Assert.Equal(2, warrior.GetMoveCost(At(3, 2)));           // no diagonal step
        Assert.Contains(At(2, 4), warrior.MoveNodes);
        // With 3 power the warrior reaches (2, 4) but not (2, 5), and the move to (2, 5) is
        // refused without charge.
        Assert.DoesNotContain(At(2, 5), warrior.MoveNodes);       // power 3
        Assert.Equal(3, warrior.GetMoveRange(3));
        Assert.False(game.MoveCreature(warrior, At(2, 5)));
        Assert.Equal(3, p1.Power);
        Assert.True(game.MoveCreature(warrior, At(2, 4)));
        Assert.True(Engine.RunUntil(() => !warrior.IsMoving, 5f));
        // LinkWith puts the warrior on (1, 4) without a move, leaving (2, 4) free for player 2's
        // ranger.
        warrior.LinkWith(At(1, 4));

        game.EndTurn();
        var ranger = Summon("Ranger", p2, 2, 7);                   // shoots forward: down the rows
        // Player 2's ranger can shoot down the column from row 7 to row 3, but not back up from
        // row 3 to row 7.
        Assert.True(ranger.CanAttackFromNode(At(2, 7), At(2, 3)));
        Assert.False(ranger.CanAttackFromNode(At(2, 3), At(2, 7)));
        ranger.LinkWith(At(2, 5));
        Assert.True(game.MoveCreature(ranger, At(2, 4)));
        Assert.True(Engine.RunUntil(() => !ranger.IsMoving, 5f));
        Assert.Same(p2, At(2, 4).ControlledByPlayer);
        // Capturing (2, 4) moves its extra power from player 1 to player 2, giving maxima of 6 and
        // 7.
        Assert.Equal(new[] { 6, 7 }, new[] { p1.MaxPower, p2.MaxPower });
    }

    [Fact]
    public void Attack_action_moves_then_strikes_and_a_killed_unit_leaves()
    {
        PlayerPrefs.SetInt("MuteSFX", 1);                          // Sound off, saved before the start
        var game = StartBattle();
        var sounds = Fabric.EventManager.Instance;
        // With the sound preference saved before the start, the manager begins muted and posts
        // nothing for the strongholds. Unmuting lets the later events through.
        Assert.True(sounds.Muted && sounds.PostedEvents.Count == 0); // the strongholds came unheard
        Game.MuteSFX = false;
        var p1 = game.Players[0];
        var warrior = Summon("Warrior", p1, 2, 1);
        warrior.LinkWith(At(2, 5));
        var keep = UnitAt(2, 8);
        keep.Hitpoints = 3;
        var action = new AIAttackAction(keep);
        // The action moves the warrior from (2, 5) to (2, 7) and strikes player 2's 3-hitpoint
        // stronghold from there.
        action.AddCreature(warrior, At(2, 7));

        Assert.True(action.IsValid());
        // The attack from (2, 7) costs 3, exactly the power left after the summon, so power ends
        // at 0.
        Assert.Equal(3, warrior.GetAttackCost(At(2, 7), At(2, 8)));
        game.StartCoroutine(action.Apply());
        // One step lets the coroutine start before the wait for the attack to end.
        Engine.Step();
        Assert.True(Engine.RunUntil(() => !warrior.IsAttacking, 5f));

        Assert.True(warrior.Node == At(2, 7) && p1.Power == 0 && keep.IsKilled);
        // Three sounds are posted in order: the spawn, the hit, then the kill.
        Assert.Equal(new[] { "WarriorSpawned", "MistSpireHit", "MistSpireKilled" }, sounds.PostedEvents);
        Assert.Empty(At(2, 8).Units);
        Assert.DoesNotContain(keep, game.Players[1].Units);
        // A killed target makes the action invalid.
        Assert.False(action.IsValid());
        // Even an ownerless unit placed with LinkWith posts its spawn sound on the next step.
        var loose = (GameUnit)Object.Instantiate(Resources.Load("Units/Warrior", typeof(Creature))); // no owner
        loose.LinkWith(At(0, 4));
        Engine.Step();
        Assert.Equal("WarriorSpawned", sounds.PostedEvents.Last());
    }

    [Fact]
    public void Attacks_spare_the_shielded_hit_the_area_and_healers_heal_allies()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        p1.MaxPower = 20;
        p1.Power = 20;
        var wizard = Summon("Wizard", p1, 2, 1);
        var healer = Summon("Healer", p1, 1, 1);
        var warrior = Summon("Warrior", p1, 0, 1);
        Engine.Step();
        wizard.LinkWith(At(2, 5));
        var keeps = Enumerable.Range(1, 3).Select(x => UnitAt(x, 8)).ToArray();
        // The wizard strikes the middle of three strongholds. Its shielded neighbour on one side
        // is spared, and the neighbour on the other side loses 1.
        keeps[0].IsShielded = true;

        // A warrior cannot target an ally, but a healer can, in order to heal it.
        Assert.False(warrior.CanAttack(healer));
        Assert.True(healer.CanAttack(warrior));
        Assert.True(game.AttackUnit(wizard, keeps[1], wizard.Node));
        warrior.Hitpoints = 4;
        Assert.True(game.AttackUnit(healer, warrior, healer.Node));
        Assert.True(Engine.RunUntil(() => !wizard.IsAttacking && !healer.IsAttacking, 5f));

        // The strongholds start at 12 hitpoints. The shielded one keeps all 12, the target loses 2
        // to 4 and its other neighbour loses 1, while the warrior gains 2 to 4.
        Assert.Equal(12, keeps[0].Hitpoints);
        Assert.InRange(keeps[1].Hitpoints, 8, 10);
        Assert.Equal(11, keeps[2].Hitpoints);
        Assert.InRange(warrior.Hitpoints, 6, 8);
        // Each affected unit shows exactly one floating text entry.
        Assert.Equal(new[] { "Shielded", "-1", "+" + (warrior.Hitpoints - 4) }, new[] { keeps[0], keeps[2], warrior }.Select(u => u.HUDText.Entries.Single().Text));
        // The wizard has already attacked this turn, so it is refused.
        Assert.False(game.AttackUnit(wizard, keeps[2], wizard.Node));   // spent
    }

    [Fact]
    public void Rune_cast_pays_signals_damages_and_stays_on_its_tile()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        var firebolt = p1.Runes[0];
        var keep = UnitAt(2, 8);
        keep.Hitpoints = 6;
        int begun = 0, ended = 0;
        p1.RuneCastBegin += (r, n) => begun++;
        p1.RuneCastEnd += (r, c, n) => ended++;

        // The Firebolt cannot be cast on player 1's own stronghold row, but it can be cast on
        // player 2's.
        Assert.False(firebolt.IsValidCastNode(At(2, 0)));
        Assert.True(firebolt.IsValidCastNode(At(2, 8)));
        firebolt.Cast(At(2, 8));
        Assert.True(firebolt.IsCasting && !firebolt.IsReady);
        // Casting charges 3 of the 6 power and signals its start at once. The end signal comes
        // only when casting finishes.
        Assert.Equal(new[] { 3, 1, 0 }, new[] { p1.Power, begun, ended });
        Assert.True(Engine.RunUntil(() => !firebolt.IsCasting, 2f));

        // The stronghold drops from 6 hitpoints to 3, and the rune's effect stays on the tile.
        Assert.Equal(new[] { 3, 1 }, new[] { keep.Hitpoints, ended });
        Assert.Same(firebolt, At(2, 8).RuneEffect.Rune);
        firebolt.Cast(At(3, 8));
        // A cast while the rune is not ready is refused without charge.
        Assert.Equal(3, p1.Power);
        game.EndTurn();
        game.EndTurn();                                            // the keep ends its turn on the tile
        // The stronghold takes another 3 and dies, and its tile becomes an obstacle. The effect is
        // cleared and the rune is ready again.
        Assert.True(keep.IsKilled && At(2, 8).TileTypesMask == TileNode.TileTypes.Obstacle);
        Assert.True(At(2, 8).RuneEffect == null && firebolt.IsReady);
    }

    [Fact]
    public void Rune_types_heal_shield_block_speed_and_set_hitpoints()
    {
        var game = StartBattle();
        var p1 = game.Players[0];
        p1.MaxPower = 30;
        p1.Power = 30;
        var warrior = Summon("Warrior", p1, 2, 1);
        var keep = UnitAt(3, 0);

        keep.Hitpoints = 5;
        Cast(GiveRune(p1, "Mend"), At(3, 0));
        // Mend adds 4, taking player 1's own stronghold from 5 hitpoints to 9.
        Assert.Equal(9, keep.Hitpoints);
        Cast(p1.Runes[1], At(1, 0));                              // Stoneskin on an own stronghold
        Assert.True(UnitAt(1, 0).IsShielded);
        Cast(GiveRune(p1, "Bramblewall"), At(2, 3));
        Assert.True(At(2, 3).IsOccupied);
        // Bramblewall occupies the tile, which drops out of the warrior's move tiles.
        Assert.DoesNotContain(At(2, 3), warrior.MoveNodes);
        Cast(p1.Runes[2], warrior.Node);                           // Haste, Value 0
        // Under Haste with value 0, the five-step trip from (2, 1) to (4, 4) costs 1, against 5
        // once the effect ends.
        Assert.Equal(1, warrior.GetMoveCost(At(4, 4)));
        // Hex cannot be cast on an own stronghold. Cast on player 2's stronghold at (2, 8), it
        // sets its hitpoints to 2.
        Assert.False(GiveRune(p1, "Hex").IsValidCastNode(At(4, 0)));
        Cast(p1.Runes.Last(), At(2, 8));
        Assert.Equal(2, UnitAt(2, 8).Hitpoints);

        game.EndTurn();
        game.EndTurn();
        // Once player 1's next turn begins, the shield, wall and haste have all expired.
        Assert.False(UnitAt(1, 0).IsShielded || At(2, 3).IsOccupied);
        Assert.Equal(5, warrior.GetMoveCost(At(4, 4)));
    }

    [Fact]
    public void Passive_area_damage_hits_neighbours_at_the_end_of_their_turn()
    {
        var game = StartBattle();
        var assassin = Summon("Assassin", game.Players[0], 2, 1);
        assassin.LinkWith(At(2, 7));
        game.EndTurn();
        game.EndTurn();

        // The assassin at (2, 7) is next to the strongholds at x 1, 2 and 3 of row 8. After the
        // two turn ends each of them has dropped from 12 hitpoints to 11, and the one at x 0 is
        // untouched.
        Assert.Equal(new[] { 11, 11, 11, 12 }, new[] { 1, 2, 3, 0 }.Select(x => (UnitAt(x, 8)).Hitpoints));
    }

    [Fact]
    public void Spawned_unit_gets_a_faction_coloured_label_faces_forward_and_turns_over_time()
    {
        var game = StartBattle();
        var warrior = Summon("Warrior", game.Players[0], 2, 1);
        Engine.Step();

        var labels = HUDRoot.go.transform.GetComponentsInChildren<UILabel>();
        // The newest label is the warrior's: it shows 10 hitpoints with a red outline, while five
        // other labels have cyan outlines.
        Assert.Equal("10", labels.Last().text);
        Assert.Equal(Color.red, labels.Last().effectColor);
        Assert.Equal(5, labels.Count(l => l.effectColor.Equals(Color.cyan)));
        // The warrior's label sits 25 units to the right, and the sixth label sits 25 units to the
        // left.
        Assert.Equal(new[] { 25f, -25f }, new[] { labels.Last(), labels[5] }.Select(l => l.transform.localPosition.x));
        Assert.Equal(Quaternion.Euler(0, 0, 0), warrior.transform.localRotation);
        // Player 1's units face 0 degrees about y, and player 2's face 180.
        Assert.Equal(Quaternion.Euler(0, 180f, 0), UnitAt(0, 8).transform.localRotation);

        warrior.LookAt(At(3, 1).transform, 0.5f);
        Engine.Step();
        Assert.True(warrior.IsRotating);
        Engine.Run(0.5f);
        var turned = warrior.transform.rotation;
        // Turning to face (3, 1) over half a second rotates only about y.
        Assert.True(turned.y > 0.6f && turned.x == 0f && turned.z == 0f);    // about y only
        warrior.ResetRotation(0.2f, 0.2f);
        Engine.Run(0.1f);
        // ResetRotation starts another turn that is still running 0.1 seconds later.
        Assert.True(warrior.IsRotating);
    }

    [Fact]
    public void Power_and_life_force_stay_in_bounds_and_signal_each_change_once()
    {
        var p1 = StartBattle().Players[0];
        int power = 0, max = 0, life = 0;
        p1.RavenPowerChanged += (a, b) => power++;
        p1.MaxRavenPowerChanged += (a, b) => max++;
        p1.LifeForceChanged += v => life++;

        p1.Power = -1;
        // Power is held between 0 and the maximum, and each drop counts as power used: going from
        // 6 to 0 adds 6.
        Assert.Equal(new[] { 0, 6 }, new[] { p1.Power, p1.Stats.RavenPowerUsedTotal });
        p1.Power = 12;
        p1.MaxPower = 2;
        // Setting 12 stops at the maximum of 6. Lowering the maximum to 2 pulls power down to 2,
        // using 4 more for 10 in all. Three power changes and one maximum change are signalled.
        Assert.Equal(new[] { 2, 10, 3, 1 }, new[] { p1.Power, p1.Stats.RavenPowerUsedTotal, power, max });
        p1.LifeForce = 6;
        p1.LifeForceMax = 3;
        // Lowering the life-force maximum to 3 brings life force down to 3 too. Across both sets
        // only one life-force change is signalled.
        Assert.Equal(new[] { 3, 3, 1 }, new[] { p1.LifeForceMax, p1.LifeForce, life });
    }
}
