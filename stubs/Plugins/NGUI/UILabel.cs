// Stands in for NGUI's UILabel: holds the text it shows and its outline/shadow colour.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text;
    public Color effectColor;
}
