// Stands in for NGUI's UIInput: a text field; setting value to a new text runs onChange with
// UIInput.current set to this field (how a scene or test types into it).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public Color defaultColor { get; set; }

    [SerializeField] private string _value = "";

    public string value
    {
        get { return _value; }
        set
        {
            if (value == null) value = "";
            if (value == _value) return;
            _value = value;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
