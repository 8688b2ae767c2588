using UnityEngine;

/// <summary>
/// A list item showing one image, e.g. a page of the image viewer: its data is the Texture shown by the
/// UITexture on it or below it; data that is not a Texture clears the image.
/// </summary>
public class GUITextureListItem : TUIListItem
{
	protected override void OnDataChanged(object data)
	{
		var texture = GetComponentInChildren<UITexture>();
		if (texture != null)
		{
			texture.mainTexture = data as Texture;
		}
	}
}
