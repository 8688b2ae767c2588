// Stands in for NGUI's UIWidget: a rectangle with a colour and a height; its alpha is the colour's alpha.
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    public int height;
    public override float alpha { get { return color.a; } set { color.a = value; } }
}
