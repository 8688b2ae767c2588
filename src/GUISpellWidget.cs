using UnityEngine;

/// <summary>
/// A button showing one spell; GUIRootCustomGame opens the spell's info window when it is pressed.
/// </summary>
public class GUISpellWidget : MonoBehaviour
{
	[SerializeField]
	private Rune _spell;

	public Rune Spell
	{
		get { return _spell; }
		set { _spell = value; }
	}
}
