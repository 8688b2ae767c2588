/*
 * Spawns a given creature for a player on a chosen tile. IsValid requires the tile to be free and
 * the player to hold fewer than 6 creatures. Apply hands the spawn to the game controller, then
 * waits one second.
 */
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class AISpawnAction : AIAction
{
    public GamePlayer Player;
	public TileNode   SpawnNode;
	public Creature   Creature;

    public AISpawnAction()
        : base (AIActionType.Spawn)
    {}

	public override bool IsValid ()
	{
		return !SpawnNode.IsOccupied && Player.Creatures.Count < 6 ;
	}

	public override IEnumerator Apply ()
	{
		Game.Controller.SpawnUnit( Creature , Player , SpawnNode );
		yield return new WaitForSeconds( 1f );
	}
}
