/*
 * A game unit that shows a turn-indicator effect while its owner is the current player, except in
 * tutorial mode. It subscribes to the controller's player-change event on start and unsubscribes
 * on destroy. When killed, it hides its tile, turns the tile into an obstacle and disables the
 * tile's collider.
 */
using System.Collections;
using UnityEngine;

public class Stronghold : GameUnit
{
    public GameObject PlayerTurnEffect;

    public override void Start()
    {
        base.Start();

        if (Game.Controller != null)
        {
            Game.Controller.CurrentPlayerChanged += OnCurrentPlayerChanged;
            // Applies the state once right away, so the effect matches the player already current
            // at start rather than waiting for the next change.
            OnCurrentPlayerChanged(Game.Controller.CurrentPlayer);
        }
    }

    public override void OnDestroy()
    {
        if (Game.Controller != null)
        {
            Game.Controller.CurrentPlayerChanged -= OnCurrentPlayerChanged;
        }
        base.OnDestroy();
    }

    private void OnCurrentPlayerChanged(GamePlayer player)
    {
        if (PlayerTurnEffect != null)
        {
            PlayerTurnEffect.SetActive(Game.GameMode != GameMode.Tutorial && player == Owner);
        }
    }

    protected override IEnumerator OnKilled()
    {
		if (Node != null)
		{
        	Node.Show(false);
			// Replaces the tile's whole type mask with Obstacle instead of adding a flag to it.
			Node.TileTypesMask = TileNode.TileTypes.Obstacle;
			Node.collider.enabled = false;
		}

        return base.OnKilled();
    }
}
