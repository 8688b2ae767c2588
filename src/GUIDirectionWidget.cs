/*
 * Shows which of eight map directions a creature may use for moving, attacking or area effects,
 * with one child object per direction. SetDirections either reads the creature's set for the
 * chosen DirectionType, converted for the owner's side, or takes a MapDirections value directly.
 * Both paths then call RefreshUI, which toggles the children from the flags and, only when a
 * creature is set, prints a cost value.
 */
using UnityEngine;

public class GUIDirectionWidget : MonoBehaviour
{
	public enum DirectionTypes
	{
		Move,
		Attack,
		AOE
	}

	public GUIDirectionWidget.DirectionTypes DirectionType;

	public GameObject North;
	public GameObject NorthEast;
	public GameObject East;
	public GameObject SouthEast;
	public GameObject South;
	public GameObject SouthWest;
	public GameObject West;
	public GameObject NorthWest;

	public UILabel CostModLabel;

	private Creature _creature;
	
	private MapDirections _directions;
	private MapDirections _aoeDirections;

	public void SetDirections(Creature creature)
	{
		_creature = creature;
		if(_creature == null)
		{
			Debug.LogWarning("Creature is null");
			return;
		}

		GamePlayer owner = _creature.Owner ?? Game.Controller.CurrentPlayer;
		// With neither an owner nor a current player, the side falls back to 1.
		int playerSide = (owner != null) ? owner.PlayerSide : 1;
		switch(DirectionType)
		{
		case DirectionTypes.Move:
			_directions = _creature.MoveDirections.ToMapDirections(playerSide);
			break;
		case DirectionTypes.Attack:
			_directions = _creature.AttackDirections.ToMapDirections(playerSide);
			break;
		case DirectionTypes.AOE:
			_directions = _creature.AOEDirections.ToMapDirections(playerSide);
			break;
		}
		RefreshUI();
	}

	public void SetDirections(MapDirections directions)
	{
		_directions = directions;
		// Clearing the creature makes RefreshUI skip the cost label, which keeps its last text.
		_creature = null;
		RefreshUI();
	}

	private void RefreshUI()
	{
		// Each direction is a flag bit. For example, a value holding North and East activates only
		// those two children.
		North.SetActive(!((_directions & MapDirections.North) == 0));
		NorthEast.SetActive(!((_directions & MapDirections.NorthEast) == 0));
		East.SetActive(!((_directions & MapDirections.East) == 0));
		SouthEast.SetActive(!((_directions & MapDirections.SouthEast) == 0));
		South.SetActive(!((_directions & MapDirections.South) == 0));
		SouthWest.SetActive(!((_directions & MapDirections.SouthWest) == 0));
		West.SetActive(!((_directions & MapDirections.West) == 0));
		NorthWest.SetActive(!((_directions & MapDirections.NorthWest) == 0));

		if(CostModLabel != null && _creature != null)
		{
			float costMod = 1;
			switch(DirectionType)
			{
			case DirectionTypes.Move:
				costMod = _creature.MoveCostMod;
				break;

			case DirectionTypes.Attack:
				costMod = _creature.AttackCostMod;
				break;

			case DirectionTypes.AOE: 
				costMod = _creature.AOERange;
				break;
			}
			// Formatted with one decimal, e.g. a modifier of 2 shows as 2.0.
			CostModLabel.text = string.Format("{0:0.0}", costMod);
		}
	}
}
