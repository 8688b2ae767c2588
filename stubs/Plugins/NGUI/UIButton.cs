// Stands in for NGUI's UIButton: NGUI sends OnClick to a clicked object; the button then runs its onClick
// list with UIButton.current set to itself. A scene or test presses a button by calling OnClick().
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void OnClick()
    {
        var previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}
