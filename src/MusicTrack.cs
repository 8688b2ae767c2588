/*
 * Pairs a clip loaded through Resource with padding samples skipped per loop.
 */
using UnityEngine;

public class MusicTrack : ScriptableObject
{
    public int SamplesPadding;
    public Resource Track = new Resource();

    public AudioClip Clip
    {
        get { return Track.AudioClip; }
    }
}
