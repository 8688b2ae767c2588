using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CampaignNode : UnityEngine.ScriptableObject
{
    public int Id;
    public string ShortName;
    public Vector2 MapPosition;
    public Battleground Battleground;
    public TextAsset AIBehavior;
    public bool IsUnlocked { get; }
    public bool IsCompleted { get; }
    public class CompetitionInfo
    {
        public string DrawDate;
        public string ShowVenue;
        public string ShowDate;
    }
}
