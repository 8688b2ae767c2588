/*
 * Runs the computer opponent's turn: it waits, runs a behavior tree built from a text asset
 * against the one other player, then ends the turn. Start finds the game controller, the enemy and
 * the behavior data. OnTurnStarted starts the CalculateBehaviour coroutine, which looks up the
 * controller and enemy again if they are still missing. In tutorial mode, or when the component is
 * disabled, no behavior runs and this class does not call EndTurn.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class AIPlayer : GamePlayer
{
	public const int MAX_WEIGHT = 10;

	/// <summary>
	/// Delays in seconds; CalculateBehaviour waits WAIT_TIME_NORMAL times 3, that is 1.5 seconds,
	/// before acting.
	/// </summary>
	public const float WAIT_TIME_SLOW = 1.0f;
	public const float WAIT_TIME_NORMAL = 0.5f;
	public const float WAIT_TIME_FAST = 0.2f;
	public const float WAIT_TIME_VERY_FAST = 0.01f;

    #region Private Variables

    GameController _game;
    GamePlayer     _enemy;
    AIBehaviorTree _behavior;

    #endregion

    #region Public Properties

    public override bool IsHumanPlayer
    {
        get { return false; }
    }

    #endregion

    public void Start()
	{
        _game = Game.Controller;
		_enemy = _game.Players.Where(p => p != this).First();

        if (_enemy == null)
        {
            Debug.LogError("Enemy not found!");
            enabled = false;
        }

		// A campaign node's own behavior asset is used first; otherwise the Warlord default is
		// used.
		TextAsset behavior = Game.CampaignNode != null && Game.CampaignNode.AIBehavior  != null ? Game.CampaignNode.AIBehavior : Warlord.AIBehavior;

        if (behavior == null)
        {
            Debug.LogError("No AI Behavior data available!");
        }
        else
        {
            _behavior = new AIBehaviorTree(behavior)
            {
                Player = this,
                Enemy = _enemy
            };
        }
	}

    public override void OnTurnStarted()
    {
		
		base.OnTurnStarted();

		 if ( Game.GameMode == GameMode.Tutorial ) 
		 { return; }

        StartCoroutine(CalculateBehaviour());
    }

    IEnumerator CalculateBehaviour()
    {
        if (!enabled)
            yield break;

        // Polls once per second until both the controller and an opponent are found, so a turn
        // that starts before setup ends still runs.
        while (_enemy == null || _game == null)
        {
            if (_game == null)
                _game = Game.Controller;

            if (_game != null && _game.Players != null)
            {
                _enemy = _game.Players.Where(p => p != this).FirstOrDefault();
            }
            yield return new WaitForSeconds(1);
        }

		yield return new WaitForSeconds(WAIT_TIME_NORMAL * 3.0f);

        if (_behavior != null)
        {
            yield return StartCoroutine(_behavior.Apply());
        }

        _game.EndTurn();
    }

}
