// Stands in for the HUD Text add-on's HUDText: Add shows a floating text for stayDuration plus one second
// of fading; the shown entries are kept in Entries (numbers show with their sign, e.g. "+5", "-3").
using System.Collections.Generic;
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public class Entry
    {
        public string Text;
        public Color Color;
        public float Until;
    }

    public readonly List<Entry> Entries = new List<Entry>();

    public void Add(object obj, Color c, float stayDuration)
    {
        string text = obj is int && (int)obj > 0 ? "+" + obj : obj.ToString();
        Entries.Add(new Entry { Text = text, Color = c, Until = Time.time + stayDuration + 1f });
    }

    public void Update()
    {
        Entries.RemoveAll(e => e.Until <= Time.time);
    }
}
