using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a video's subtitles: SubtitleLabel shows each subtitle from its StartTime until its
/// EndTime (empty between them), and PlayEnded is raised when the last subtitle ends. The movie
/// file itself has no decoder here, so a video without subtitles ends at once.
/// </summary>
public class GUIVideoPlayer : MonoBehaviour
{
	public UILabel SubtitleLabel;

	public event Action PlayEnded;

	public IEnumerator Play(Video video)
	{
		Video.Subtitle[] subtitles = video.Subtitles ?? new Video.Subtitle[0];
		float length = 0.0f;
		foreach (Video.Subtitle subtitle in subtitles)
		{
			length = Math.Max(length, subtitle.EndTime);
		}

		float startTime = Time.time;
		while (Time.time - startTime < length)
		{
			float time = Time.time - startTime;
			Video.Subtitle current = Array.Find(subtitles, s => s.StartTime <= time && time < s.EndTime);
			SubtitleLabel.text = (current != null) ? current.Text : string.Empty;
			yield return null;
		}

		SubtitleLabel.text = string.Empty;
		if (PlayEnded != null)
		{
			PlayEnded();
		}
	}
}
