// The engine stand-in's AudioSource: silent; keeps volume and clip and when, and from which sample, it plays, against
// AudioSettings.dspTime.

namespace UnityEngine;

public sealed class AudioSource : Behaviour
{
	[NonSerialized] double start;
	[NonSerialized] bool playing;

	public float volume { get; set; } = 1f;
	public AudioClip clip { get; set; }
	public bool playOnAwake { get; set; } = true;
	/// <summary>The sample a play starts from.</summary>
	public int timeSamples { get; set; }
	/// <summary>True from the (scheduled) start until the rest of the clip from timeSamples has passed or Stop.</summary>
	public bool isPlaying => playing && clip != null && AudioSettings.dspTime >= start && AudioSettings.dspTime < start + clip.length - (double)timeSamples / clip.frequency;
	public void Play() { PlayScheduled(AudioSettings.dspTime); }
	public void Stop() { playing = false; }
	public void PlayScheduled(double time) { start = time; playing = true; }
}
