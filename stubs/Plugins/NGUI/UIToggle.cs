// Stands in for NGUI's UIToggle: a check box; setting value to a new state runs onChange with
// UIToggle.current set to this toggle (how a scene or test clicks it).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            if (value == _value) return;
            _value = value;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
