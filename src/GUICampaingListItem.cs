/*
 * List row for one campaign. When the list hands it data, OnDataChanged hides the row for anything
 * that is not a Campaign. Otherwise it fills the name, description and preview, and shows either
 * the play button or the lock icon.
 */
using UnityEngine;

public class GUICampaingListItem : TUIListItem
{
	public UILabel			NameLabel;
	public UILabel			DescriptionLabel;
	public GameObject		UnlockEffect;
	public GameObject		PlayButton;
	public GameObject		LockedIcon;
	public UITexture		PreviewImage;

	private Campaign	_campaign;

	protected override void OnDataChanged (object data)
	{
		_campaign = data as Campaign;
		if (_campaign == null)
		{
			gameObject.SetActive(false);
		}
		else
		{
			NameLabel.text = _campaign.Name;
			DescriptionLabel.text = _campaign.Description;
			PlayButton.SetActive(_campaign.IsUnlocked);
			LockedIcon.SetActive(!_campaign.IsUnlocked);
			PreviewImage.mainTexture = _campaign.PreviewImage;
		}
	}

	public void BTN_PlayCampaign()
	{
		if ((_campaign != null) && _campaign.IsUnlocked)
		{
			Game.LoadCampaign(_campaign);
		}
	}
}
