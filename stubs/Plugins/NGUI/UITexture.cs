// Stands in for NGUI's UITexture: a widget showing a Texture.
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}
