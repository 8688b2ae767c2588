/*
 * Represents moving one creature to a target tile: IsValid requires an unspent creature and a free
 * target among its MoveNodes, and Apply starts the move then yields frames until movement ends or
 * ten real-time seconds pass.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Ai move action.
/// </summary>
public class AIMoveAction : AIAction
{
	public TileNode Target {
		get;
		set;
	}
	public Creature Creature {
		get;
		set;
	}

	public AIMoveAction() : base(AIActionType.Move)
	{
	}

	public override bool IsValid ()
	{
		return Creature != null && Target != null && !Creature.IsSpent && IsValidMove();
	}

	public override IEnumerator Apply ()
	{
		var time = Time.realtimeSinceStartup;
		Game.Controller.MoveCreature(Creature, Target);
		while (Creature.IsMoving && Time.realtimeSinceStartup - time < 10f) {
			yield return null;
		}
	}

	private bool IsValidMove()
	{
		return Creature.MoveNodes.Contains(Target) && !Target.IsOccupied;
	}
}
