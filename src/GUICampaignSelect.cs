/*
 * Awake runs Game.Init when Game is not yet initialised, and the return button loads the menu
 * through Game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUICampaignSelect : MonoBehaviour
{
	public TUIList		CampaignList;
	public TUIGrid		GridList;

	public void Awake()
	{
		if (!Game.IsInitialized)
		{
			Game.Init();
		}
	}

	public void BTN_ReturnToMenu()
	{
		Game.LoadMenu();
	}

	private void SetActive(IEnumerable<Transform> transforms, bool on)
	{
		foreach(Transform t in transforms)
		{
			t.gameObject.SetActive(on);
		}
	}
}
