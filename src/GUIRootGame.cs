using UnityEngine;

/// <summary>
/// The battle's UI root (GameController.UI): it holds the UI camera (a child) that unit labels
/// follow through, and the colour of each faction's labels (index FactionID - 1).
/// </summary>
public class GUIRootGame : MonoBehaviour
{
    public Color[] FactionHUDColors;
}
