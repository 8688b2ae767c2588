/*
 * List row for competition details. OnDataChanged fills the draw date and a prize line built from
 * the venue and show date, and leaves the labels untouched when the data is not a CompetitionInfo.
 */
using UnityEngine;

public class GUICompetitionInfoListItem : TUIListItem
{
	[SerializeField]
	private UILabel _drawDateLabel;

	[SerializeField]
	private UILabel _prizeInfoLabel;

	protected override void OnDataChanged(object data)
	{
		CampaignNode.CompetitionInfo info = (data as CampaignNode.CompetitionInfo);
		if (info != null)
		{
			_drawDateLabel.text = info.DrawDate;
			_prizeInfoLabel.text = string.Format("Concert ticket and after party pass {0} {1}\nSigned copy Images and Words Vinyl",
				info.ShowVenue, info.ShowDate);
		}
	}
}
