using UnityEngine;

/// <summary>
/// A chain of campaign nodes fought in order. A campaign is unlocked when it needs no other
/// campaign or that campaign is completed, i.e. all its nodes are.
/// </summary>
public class Campaign : ScriptableObject
{
	public string			Name;
	public string			Description;
	public Texture			PreviewImage;
	public CampaignNode[]	Nodes;
	public Campaign			RequiredCampaign;

	public bool IsUnlocked
	{
		get { return RequiredCampaign == null || RequiredCampaign.IsCompleted; }
	}

	public bool IsCompleted
	{
		get { return System.Array.TrueForAll(Nodes, n => n.IsCompleted); }
	}

	/// <summary>
	/// The first node not yet completed, or the last node once all are (to replay it).
	/// </summary>
	public CampaignNode NextNode
	{
		get
		{
			CampaignNode next = System.Array.Find(Nodes, n => !n.IsCompleted);
			return next ?? Nodes[Nodes.Length - 1];
		}
	}
}
