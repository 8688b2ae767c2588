using System;
using UnityEngine;

/// <summary>
/// Window describing one spell: its name, kind, strength and raven-power cost. One window exists; Show
/// fills it and BTN_Close hides it and calls the onClosed given to that Show once.
/// </summary>
public class GUISpellInfoWindow : MonoBehaviour
{
	private const string RESOURCE_PATH = "GUI/GUI Spell Info Window";

	public UILabel		NameLabel;
	public UILabel		DetailsLabel;

	private static GUISpellInfoWindow _instance;
	private Action _onClosed;

	public static void Show(Rune spell, Action onClosed)
	{
		if (_instance == null)
		{
			_instance = Instantiate(Resources.Load(RESOURCE_PATH, typeof(GUISpellInfoWindow))) as GUISpellInfoWindow;
			if (_instance == null)
			{
				Debug.LogError("Missing prefab for GUISpellInfoWindow!");
				return;
			}
		}

		_instance.NameLabel.text = spell.Name;
		_instance.DetailsLabel.text = string.Format("{0} {1}, costs {2} raven power", spell.RuneType, spell.Value, spell.RavenCost);
		_instance._onClosed = onClosed;
		_instance.gameObject.SetActive(true);
	}

	public void BTN_Close()
	{
		gameObject.SetActive(false);
		Action onClosed = _onClosed;
		_onClosed = null;
		if (onClosed != null)
		{
			onClosed();
		}
	}
}
