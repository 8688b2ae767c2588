/*
 * A data asset that pairs a video file string with timed subtitle entries, each holding text plus
 * start and end times.
 */
using UnityEngine;

public class Video : ScriptableObject
{
    [System.Serializable]
    public class Subtitle
    {
        public string Text;
        public float StartTime;
        public float EndTime;
    }

    public string File;
    public Subtitle[] Subtitles;
}
