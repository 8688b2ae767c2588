/*
 * Drives the battle AI end to end. Each test builds a battle with Battle and places units with
 * Put. It then either lets the computer take a whole turn through the turn loop (ComputerTurn) or
 * runs a hand-built behaviour tree for player 2 directly (Play), and checks where units end up and
 * what they lost. View prepares the tree state that the static estimate and condition helpers
 * read, so they can be called outside a turn. Every helper uses the game and player fields that
 * Battle fills, so Battle must run first.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class AITests
{
    GameController game;
    GamePlayer p1, p2;

    /// <summary>
    /// xUnit creates a new instance for each test, so resetting here gives every test a fresh
    /// engine clock, scene and game state.
    /// </summary>
    public AITests()
    {
        Engine.Reset();
    }

    // The battle scene, player 1's turn; a campaign when campaignAI is given (its node's behaviour data).
    void Battle(bool p1Human, bool p2Human, string campaignAI = null)
    {
        Engine.RegisterLevel(2, "CustomGame", () => { });
        Engine.RegisterLevel(4, "Battle", BattleScene.Build);
        Game.Init();
        if (campaignAI == null)
        {
            Game.PlaySkirmish();
        }
        else
        {
            var node = new CampaignNode { AIBehavior = new TextAsset(Tree(campaignAI)) };
            Game.LoadCampaign(new Campaign { Nodes = new[] { node } });
        }
        // Loading is asynchronous, and the wait is capped at two game seconds.
        Engine.RunUntil(() => !Game.IsLoading, 2f);
        // The human flags are set after loading finishes and before the battle level loads, so the
        // players that level builds take them up.
        Game.IsPlayer1Human = p1Human;
        Game.IsPlayer2Human = p2Human;
        Engine.LoadLevel(4);
        // One step runs the new scene's first frame; only then are the controller and its two
        // players read.
        Engine.Step();
        game = Game.Controller;
        p1 = game.Players[0];
        p2 = game.Players[1];
    }

    static string Tree(string behaviors)
    {
        return "<AIBehaviorTree>" + behaviors + "</AIBehaviorTree>";
    }

    static TileNode At(int x, int y)
    {
        // Tiles are stored row by row, so tile (x, y) sits at index x + y * Columns.
        return Game.Controller.Map.nodes[x + y * BattleScene.Columns];
    }

    static Creature Put(GamePlayer player, string name, int x, int y, int hitpoints = 0)
    {
        // Spawning charges the player. Power is raised to the maximum for the spawn and then put
        // back, so placing a unit never changes the power a test set.
        int power = player.Power;
        player.Power = player.MaxPower;
        var creature = (Creature)player.SpawnUnit(Resources.Load("Units/" + name, typeof(Creature)) as Creature, At(x, y), null);
        player.Power = power;
        Engine.Step();
        // The creature is stepped once first, then given the requested hitpoints, or its start
        // value when hitpoints is 0 or less.
        creature.Hitpoints = hitpoints > 0 ? hitpoints : creature.StartHitpoints;
        return creature;
    }

    // Player 2's turn as a computer player: ends player 1's turn, runs until player 1's comes back.
    void ComputerTurn()
    {
        game.EndTurn();
        Assert.True(Engine.RunUntil(() => game.CurrentPlayer == p1, 60f));
    }

    // Runs a tree of the given behaviours for player 2 (on its turn) to its end.
    void Play(string behaviors)
    {
        var tree = new AIBehaviorTree(new TextAsset(Tree(behaviors))) { Player = p2, Enemy = p1 };
        bool done = false;
        // Then sets done only once Apply has run to its end, and the test fails if that takes more
        // than 60 game seconds.
        p2.StartCoroutine(Then(tree.Apply(), () => done = true));
        Assert.True(Engine.RunUntil(() => done, 60f));
    }

    static IEnumerator Then(IEnumerator routine, Action next)
    {
        // Yielding the inner enumerator makes the coroutine runner finish it before next is
        // called.
        yield return routine;
        next();
    }

    // Makes player 2's tree the current one without acting (the AI's view of the board).
    void View()
    {
        // One MoveNext advances Apply only to its first yield. The enumerator is then dropped, so
        // the rest of the tree never runs.
        p2.CreatureDeck.Clear();
        new AIBehaviorTree(new TextAsset(Tree(""))) { Player = p2, Enemy = p1 }.Apply().MoveNext();
    }

    [Fact]
    public void Computer_turn_pauses_runs_its_tree_acts_and_ends()
    {
        Battle(true, false);
        game.EndTurn();
        // After 1.4 seconds of player 2's turn nothing has been summoned yet. Within 60 seconds
        // the computer has summoned and handed the turn back.
        Engine.Run(1.4f);
        Assert.Empty(p2.Creatures);

        Assert.True(Engine.RunUntil(() => game.CurrentPlayer == p1, 60f));
        Assert.NotEmpty(p2.Creatures);
        Assert.Same(p2, AIBehaviorTree.Current.Player);
    }

    [Fact]
    public void Computer_without_behaviour_data_still_ends_its_turn()
    {
        ((Warlord)Resources.Load("Warlords/Mistveil")).AIBehavior = null;
        Battle(true, false);
        ComputerTurn();
        Assert.Empty(p2.Creatures);
    }

    [Fact]
    public void Computer_summons_on_its_spawn_nodes_while_it_can_afford_creatures()
    {
        Battle(true, false);
        p2.MaxPower = 10;
        p2.Power = 10;
        ComputerTurn();

        // Ten power buys one warrior, one wizard and one healer, all on row 7, and all ten count
        // as spent on summons.
        Assert.Equal(new[] { UnitType.Warrior, UnitType.Wizard, UnitType.Healer }, p2.Creatures.Select(c => c.Type));
        Assert.All(p2.Creatures, c => Assert.Equal(7, c.Node.Y));
        Assert.Equal(10, p2.Stats.RavenPowerUsedSummonCreatures);
    }

    [Fact]
    public void Summoning_takes_only_free_spawn_nodes_and_the_kinds_fewest_on_the_board_first()
    {
        Battle(true, true);
        game.EndTurn();
        // Three warriors fill spawn tiles 0 to 2 of row 7. Put leaves player 2's power unchanged,
        // and the test then sets it to 6.
        for (int x = 0; x < 3; x++)
        {
            Put(p2, "Warrior", x, 7);
        }
        p2.Power = 6;
        Play("");

        // Exactly one creature is added: a wizard on a free tile of row 7, not a fourth warrior.
        Assert.Equal(new[] { UnitType.Wizard }, p2.Creatures.Skip(3).Select(c => c.Type));
        Assert.True(p2.Creatures[3].Node.Y == 7 && p2.Creatures[3].Node.X >= 3);
    }

    [Fact]
    public void Computer_moves_a_creature_off_a_rune_that_would_kill_it()
    {
        Battle(true, false);
        // The warrior has 5 hitpoints. Player 1's first rune hits it for 3 at once, leaving 2, and
        // its effect stays on the tile to strike again.
        var warrior = Put(p2, "Warrior", 2, 6, 5);
        p1.Runes[0].Cast(At(2, 6));
        Engine.Run(1f);
        // With no deck and no runes, player 2 can neither summon nor cast. The warrior must leave
        // the tile, and it keeps its 2 hitpoints.
        p2.CreatureDeck.Clear();
        p2.Runes.Clear();
        ComputerTurn();

        Assert.NotSame(At(2, 6), warrior.Node);
        Assert.Equal(2, warrior.Hitpoints);
    }

    [Fact]
    public void Movement_flees_sure_death_only_takes_resources_and_advances_on_the_enemy_strongholds()
    {
        Battle(true, true);
        var doomed = Put(p2, "Warrior", 2, 6, 5);
        var other = Put(p2, "Warrior", 0, 7);
        p1.Runes[0].Cast(At(2, 6));
        Engine.Run(1f);
        game.EndTurn();
        p2.CreatureDeck.Clear();

        // Each Play runs a single movement mode. Only the doomed warrior, at 2 hitpoints on the
        // rune's tile, moves, while the safe one stays.
        Play("<AIMovementBehavior Mode=\"MoveAwayFromSureDeath\" />");
        Assert.NotSame(At(2, 6), doomed.Node);
        Assert.Same(At(0, 7), other.Node);

        // With a resource weight, the safe warrior walks three rows up to the resource tile at (0,
        // 4) and takes control of it.
        Play("<AIMovementBehavior Mode=\"MoveToResource\" ResourceWeight=\"5\" />");
        Assert.Same(At(0, 4), other.Node);
        Assert.Same(p2, At(0, 4).ControlledByPlayer);

        var third = Put(p2, "Warrior", 4, 7);
        Play("<AIMovementBehavior Mode=\"MoveTowardsEnemyStronghold\" />");
        // Player 1's strongholds stand on row 0, so advancing on them lowers the row number.
        Assert.True(third.Node.Y < 7);

        var capped = Put(p2, "Warrior", 2, 7);                    // a move costing more than 1 is out, whatever it reaches
        p2.Power = 3;
        Play("<AIMovementBehavior OffensiveRate=\"100\" MaxCost=\"1\" ResourceWeight=\"5\" />");
        // Whatever the other settings ask for, the capped warrior ends exactly one tile from where
        // it started.
        Assert.Equal(1, At(2, 7).DistanceTo(capped.Node));
    }

    [Fact]
    public void Default_movement_steps_out_of_reach_when_defensive_and_towards_fights_when_offensive()
    {
        Battle(true, true);
        Put(p1, "Warrior", 2, 4);
        game.EndTurn();
        var threatened = Put(p2, "Warrior", 2, 5);
        var idle = Put(p2, "Warrior", 0, 7);
        p2.CreatureDeck.Clear();
        // Player 1's warrior at (2, 4) is the threat. The warrior at (2, 5) stands right next to
        // it, and each run below gets one power, enough for one step.
        p1.Power = 1;

        p2.Power = 1;
        Play("<AIMovementBehavior OffensiveRate=\"0\" />");
        // When defensive, the threatened warrior steps back one row and the idle one stays where
        // it is.
        Assert.Same(At(2, 6), threatened.Node);
        Assert.Same(At(0, 7), idle.Node);

        p2.Power = 1;
        Play("<AIMovementBehavior OffensiveRate=\"100\" />");
        // When offensive, the idle warrior uses its one step to move up a row.
        Assert.Same(At(0, 6), idle.Node);
    }

    [Fact]
    public void Computer_healer_heals_a_wounded_ally()
    {
        Battle(true, false);
        Put(p2, "Healer", 2, 7);
        var wounded = Put(p2, "Warrior", 2, 6, 4);
        p2.Power = 1;
        p2.Runes.Clear();
        ComputerTurn();

        // A heal adds 2 to 4, so the warrior's 4 hitpoints become 6 to 8.
        Assert.InRange(wounded.Hitpoints, 6, 8);
    }

    [Fact]
    public void Healing_offensive_heals_the_healthier_ally_and_defensive_the_most_wounded()
    {
        Battle(true, true);
        game.EndTurn();
        p2.CreatureDeck.Clear();
        Put(p2, "Healer", 2, 6);
        var healthier = Put(p2, "Warrior", 1, 6, 8);
        var wounded = Put(p2, "Warrior", 3, 6, 3);
        // Two healers stand by, and each run gets one power. The healthier warrior has 8 hitpoints
        // and the wounded one has 3.
        Put(p2, "Healer", 2, 7);

        p2.Power = 1;
        Play("<AIHealingBehavior OffensiveRate=\"100\" />");
        // The offensive run heals the healthier warrior and leaves the wounded one at 3. The
        // defensive run then heals the wounded one.
        Assert.True(healthier.Hitpoints > 8 && wounded.Hitpoints == 3);

        p2.Power = 1;
        Play("<AIHealingBehavior OffensiveRate=\"0\" />");
        Assert.True(wounded.Hitpoints > 3);
    }

    [Fact]
    public void Computer_casts_a_damage_rune_that_surely_kills()
    {
        Battle(false, true);
        // Player 1 is the computer here and cannot summon, so only its runes act during its turn.
        p1.CreatureDeck.Clear();
        var strong = Put(p2, "Warrior", 1, 5);
        var weak = Put(p2, "Ranger", 3, 5, 3);
        Assert.True(Engine.RunUntil(() => game.CurrentPlayer == p2, 60f));

        // The 3-hitpoint ranger dies to the Firebolt's 3 damage, and the warrior at full hitpoints
        // is left alone.
        Assert.True(weak.IsKilled);
        Assert.Equal(10, strong.Hitpoints);
    }

    [Fact]
    public void Rune_behaviours_target_by_type_and_sure_kill_waits_for_a_kill()
    {
        Battle(true, true);
        var enemy = Put(p1, "Warrior", 2, 3);
        var other = Put(p1, "Warrior", 4, 3);
        game.EndTurn();
        p2.CreatureDeck.Clear();
        // Copies of three rune assets join player 2's runes. play refills power to 30 before each
        // run and returns the first rune of the asked type.
        foreach (var name in new[] { "Firebolt", "Stoneskin", "Haste" })
        {
            var rune = (Rune)UnityEngine.Object.Instantiate(Resources.Load("Runes/" + name, typeof(Rune)));
            rune.Owner = p2;
            p2.Runes.Add(rune);
        }
        var doomed = Put(p2, "Warrior", 2, 6, 2);
        var hurt = Put(p2, "Warrior", 4, 7, 5);
        var runner = Put(p2, "Warrior", 0, 7);
        p2.MaxPower = 30;
        Func<string, Rune> play = type =>
        {
            p2.Power = 30;
            Play("<AIRuneBehavior RuneType=\"" + type + "\" AttackSureKill=\"true\" OffensiveRate=\"0\" />");
            return p2.Runes.First(r => r.RuneType.ToString() == type);
        };

        // The enemy warrior has 10 hitpoints, more than one Damage cast can take, so with
        // sure-kill the rune stays ready and the enemy unhurt.
        Assert.True(play("Damage").IsReady && enemy.Hitpoints == 10);
        play("Obstacle");
        Assert.Equal(TileNode.TileTypes.Obstacle, At(2, 5).TileTypesMask);
        play("Shield");
        Assert.True(doomed.IsShielded);
        play("Heal");
        // The heal takes the hurt warrior from 5 hitpoints to 9.
        Assert.Equal(9, hurt.Hitpoints);
        play("Speed");
        Assert.Equal(0f, runner.SpeedFactor);
        enemy.Hitpoints = 3;
        // At 3 hitpoints the enemy can now be killed, so the rune is cast and is no longer ready.
        Assert.False(play("Damage").IsReady);
        Assert.True(enemy.IsKilled);
        other.LinkWith(At(2, 3));                                  // on the Firebolt's tile: no Hex, and no turn held up
        Play("<AIRuneBehavior RuneType=\"SetAttributeTo\" /><AIMovementBehavior Mode=\"MoveToResource\" />");
        Assert.True(other.Hitpoints == 10 && p2.Creatures.Any(c => c.Node.IsResourceTile()));
        // Two turn ends bring player 2's turn back. The SetAttributeTo rune then lands on the tile
        // the other warrior holds.
        game.EndTurn();
        game.EndTurn();
        Assert.Same(play("SetAttributeTo"), At(2, 3).RuneEffect.Rune);
    }

    [Fact]
    public void Campaign_behaviour_acts_only_while_its_condition_holds()
    {
        Battle(true, false, "<AIRuneBehavior RuneType=\"Heal\"><AIRavenpowerCondition Mode=\"Enemy\" Compare=\"Less\" RavenPowerAmount=\"4\" /></AIRuneBehavior>");
        var wounded = Put(p2, "Warrior", 2, 6, 3);
        p2.CreatureDeck.Clear();
        ComputerTurn();
        // Player 1 has 6 power, and the condition needs less than 4, so no heal happens and the
        // warrior stays at 3.
        Assert.Equal(3, wounded.Hitpoints);

        // Lowering player 1's maximum to 3 pulls its power under 4. The condition then holds, and
        // the heal takes the warrior from 3 hitpoints to 7.
        p1.MaxPower = 3;
        ComputerTurn();
        Assert.Equal(7, wounded.Hitpoints);
    }

    [Fact]
    public void Conditions_compare_damage_guard_the_home_row_roll_once_and_read_power_and_runes()
    {
        Battle(true, true);
        var first = Put(p1, "Warrior", 2, 7);
        game.EndTurn();
        Put(p2, "Warrior", 2, 5);
        Put(p2, "Warrior", 0, 5);
        p2.Power = 5;
        View();

        Assert.True(new AIDamageCondition { PriorityType = AIDamageCondition.DamageConditionType.LargerThanEnemy, AttackPriority = Priority.Medium, DefensePriority = Priority.Medium }.IsSet(true));
        Assert.True(new AIDamageCondition { PriorityType = AIDamageCondition.DamageConditionType.LessThanEnemy, AttackPriority = Priority.Low, DefensePriority = Priority.Medium }.IsSet(true));
        var guard = new AIDefendStrongholdCondition();
        // With player 1's warrior alone on player 2's spawn row, the guard holds. A player 2
        // warrior beside it turns the guard off.
        Assert.True(guard.IsSet(true));
        Put(p2, "Warrior", 3, 7);
        Assert.False(guard.IsSet(true));
        first.Hitpoints = 1;                                       // killable, yet a later enemy stands alone
        Put(p1, "Warrior", 0, 7);
        Assert.True(guard.IsSet(true));

        // Factor 0 fails when passed true but holds when passed false. Factor 100 holds.
        Assert.Equal(new[] { false, true, true }, new[] { new AIRandomCondition { SuccessFactor = 0 }.IsSet(true), new AIRandomCondition { SuccessFactor = 0 }.IsSet(false), new AIRandomCondition { SuccessFactor = 100 }.IsSet(true) });
        Func<AIRavenpowerCondition.RavenPowerMode, CompareType, int, bool> power = (mode, compare, amount) => new AIRavenpowerCondition { Mode = mode, Compare = compare, RavenPowerAmount = amount }.IsSet(true);
        // Player 2 has 5 power and player 1 has 6. Their maxima are equal, so the difference is 0
        // and not larger.
        Assert.True(power(AIRavenpowerCondition.RavenPowerMode.Own, CompareType.Equal, 5) && power(AIRavenpowerCondition.RavenPowerMode.Enemy, CompareType.EqualLarger, 6));
        Assert.True(power(AIRavenpowerCondition.RavenPowerMode.OwnMaxVsEnemyMax, CompareType.Equal, 0) && !power(AIRavenpowerCondition.RavenPowerMode.OwnMaxVsEnemyMax, CompareType.Larger, 0));
        Func<AIRuneCondition.RuneConditionMode, Rune.Type, bool, bool> rune = (mode, type, ready) => new AIRuneCondition { ConditionMode = mode, RuneType = type, IsReady = ready }.IsSet(true);
        // Player 2 holds a ready Heal rune and no Damage rune. Player 1 holds both a Damage rune
        // and a Shield rune.
        Assert.True(rune(AIRuneCondition.RuneConditionMode.HasRune, Rune.Type.Heal, true) && !rune(AIRuneCondition.RuneConditionMode.HasRune, Rune.Type.Heal, false));
        Assert.True(rune(AIRuneCondition.RuneConditionMode.HasNotRune, Rune.Type.Damage, true) && rune(AIRuneCondition.RuneConditionMode.EnemyHasRune, Rune.Type.Damage, true));
        Assert.False(rune(AIRuneCondition.RuneConditionMode.EnemyHasNotRune, Rune.Type.Shield, true));
    }

    [Fact]
    public void Estimates_count_enemy_reach_the_enemy_can_pay_for_by_priority_passive_and_rune_damage()
    {
        Battle(true, true);
        var striker = Put(p1, "Warrior", 2, 3);
        Put(p1, "Assassin", 0, 3);
        var target = Put(p2, "Warrior", 4, 6, 5);
        // Player 2's warrior takes the Firebolt's 3 on its tile, so its 5 hitpoints become 2.
        p1.Runes[0].Cast(At(4, 6));
        Engine.Run(1f);
        game.EndTurn();
        View();
        // Cutting player 1's power to 1 limits how far its units can pay to move before striking.
        p1.Power = 1;

        // The damage expected at (2, 4) grows with priority: 3 at low, 4 at medium and 5 at high.
        Assert.Equal(new[] { 3, 4, 5 }, new[] { Priority.Low, Priority.Medium, Priority.High }.Select(p => AIBehavior.GetTileNodeDamage(At(2, 4), p)));
        Assert.Equal(4 + 1, AIBehavior.GetTileNodeMinDamage(At(1, 4)));
        // Staying on the Firebolt's tile costs its 3 damage again, while moving one row up costs
        // nothing.
        Assert.Equal(new[] { 3, 3, 0 }, new[] { AIBehavior.GetTileNodeEnvironmentDamage(At(4, 6)), AIBehavior.GetMoveDamage(target, At(4, 6)), AIBehavior.GetMoveDamage(target, At(4, 5)) });
        // With 2 hitpoints the target cannot survive those 3, so it is sure death. Player 2's
        // first unit is not.
        Assert.True(AIBehavior.IsSureDeath(target) && !AIBehavior.IsSureDeath(p2.Units[0]));
        int max, min;
        target.IsShielded = true;
        // Against the shielded target the striker does 0 at least and 0 at most. With no target
        // given, its minimum attack is 3.
        Assert.Equal(new[] { 0, 0, 3 }, new[] { AIBehavior.GetCreatureMinAttackPower(striker, target, out max, out min), max, AIBehavior.GetCreatureMinAttackPower(striker) });
    }
}
