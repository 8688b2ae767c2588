using UnityEngine;

/// <summary>
/// One battle of a campaign: its pin on the campaign map, the battleground and the behaviour the
/// computer player follows there. A node is unlocked when it needs no other node or that node is
/// completed; completion is kept in PlayerPrefs under the node's asset name.
/// </summary>
public class CampaignNode : ScriptableObject
{
	/// <summary>
	/// A competition's draw date and the prize show's venue and date.
	/// </summary>
	[System.Serializable]
	public class CompetitionInfo
	{
		public string DrawDate;
		public string ShowVenue;
		public string ShowDate;
	}

	public int				Id;
	public string			ShortName;
	public Vector2			MapPosition;
	public Battleground		Battleground;
	public TextAsset		AIBehavior;
	public CampaignNode		RequiredNode;

	public bool IsUnlocked
	{
		get { return RequiredNode == null || RequiredNode.IsCompleted; }
	}

	/// <summary>
	/// Set when the node's battle is won; kept across runs.
	/// </summary>
	public bool IsCompleted
	{
		get { return PlayerPrefs.GetInt("CampaignNodeCompleted_" + name, 0) == 1; }
		set { PlayerPrefs.SetInt("CampaignNodeCompleted_" + name, value ? 1 : 0); }
	}
}
