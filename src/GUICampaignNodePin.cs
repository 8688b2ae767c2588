/*
 * Shows one campaign node as a map pin. SetCampaignNode copies the node's unlock and completion
 * state into the sprite, tint, label, position and collider, and hides the pin when given null.
 * Awake falls back to a child UI2DSprite when none is assigned.
 */
using UnityEngine;

public class GUICampaignNodePin : MonoBehaviour
{
	public UI2DSprite			Sprite;
	public UnityEngine.Sprite	LockedSprite;
	public UnityEngine.Sprite 	UnlockedSprite;
	public UILabel				NameLabel;

	public CampaignNode Node { get; private set; }

	public void SetCampaignNode(CampaignNode node)
	{
		Node = node;
		if (Node != null)
		{
			Sprite.sprite2D	= (Node.IsUnlocked) ? UnlockedSprite : LockedSprite;
			// Red marks a node that is playable but not yet completed. Locked and completed nodes
			// stay white.
			Sprite.color	= (Node.IsUnlocked && !Node.IsCompleted) ? Color.red : Color.white;
			name			= string.Format("{0:00} - {1}", Node.Id, (Node.Battleground != null) ? Node.Battleground.Name : string.Empty);
			NameLabel.text	= Node.ShortName;

			transform.localPosition = new Vector3(Node.MapPosition.x, Node.MapPosition.y, 0.0f);
			if (collider != null)
			{
				collider.enabled = Node.IsUnlocked;
			}
		}
		gameObject.SetActive(Node != null);
	}

	public void Awake()
	{
		if (Sprite == null)
		{
			Sprite = GetComponentInChildren<UI2DSprite>();
		}
	}
}
