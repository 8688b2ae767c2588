/*
 * Loops a music track without gaps by alternating two audio sources and scheduling each next pass
 * on the audio clock just before the current one ends. Play starts a PlayRoutine through
 * TaskManager. The routine fades out what is playing, restarts the first source past the track's
 * padding samples and fades it in. It then keeps scheduling alternate sources until IsPlaying
 * drops or a newer Play takes over. Stop and Volume act on the same two sources, built on first
 * use under one object kept across scene loads.
 */
using System.Collections;
using UnityEngine;

public class MusicPlayer
{
    private GameObject _go;
    private AudioSource[] _sources;
    /// <summary>
    /// Index, 0 or 1, of the source heard now; fades act only on this one.
    /// </summary>
    private int _currentSource;
    /// <summary>
    /// Counts PlayRoutine starts so a routine can tell whether it is still the newest.
    /// </summary>
    private int _playCount;
    private float _volume;

    private readonly string _name;

    public MusicPlayer(string name)
    {
        _name = name;
    }

    public float Volume
    {
        get { return _volume; }
        set
        {
            // A nearly equal value changes nothing; otherwise both sources take it, though a
            // running fade overwrites the current source each frame.
            if (Mathf.Approximately(_volume, value))
            {
                return;
            }
            _volume = value;
            foreach (var source in Sources)
            {
                source.volume = _volume;
            }
        }
    }

    public bool IsPlaying { get; private set; }

    private AudioSource[] Sources
    {
        get
        {
            if (_sources == null)
            {
                if (_go != null)
                {
                    UnityEngine.Object.Destroy(_go);
                }

                // create audio game object
                _go = new GameObject(_name);
                UnityEngine.Object.DontDestroyOnLoad(_go);
                
                _sources = new AudioSource[2];
                for (int i = 0; i < 2; i++)
                {
                    var child = new GameObject("AudioSource" + i);
                    child.transform.parent = _go.transform;
                    _sources[i] = child.AddComponent<AudioSource>();
                    _sources[i].playOnAwake = false;
                }
            }
            return _sources;
        }
    }

    public void Play(MusicTrack track, float crossfadeTime = 2f)
    {
        // A null track stops both sources at once instead of fading.
        if (track == null)
        {
            Debug.LogWarning("MusicPlayer::Play - Track is null!");
            Stop(false, 1f);
            return;
        }
        // Both sources hold the same clip, so checking the first finds the track already looping.
        if (IsPlaying && track.Clip == Sources[0].clip)
        {
            return; // same track, return
        }
        TaskManager.StartTask(PlayRoutine(track, crossfadeTime));
    }

    public void Stop(bool fade = false, float fadeTime = 1f)
    {
        // Clearing this ends the PlayRoutine loop; with fade, the fade routine stops the current
        // source once it reaches zero volume.
        IsPlaying = false;
        
        if (fade)
        {
            TaskManager.StartTask(FadeToVolumeRoutine(0f, fadeTime));
        }
        else
        {
            foreach (var source in Sources)
            {
                source.Stop();
            }
        }
    }

    private IEnumerator FadeToVolumeRoutine(float toVolume, float duration)
    {
        float startTime = Time.time;
        float endTime = startTime + duration;
        float fromVolume = Sources[_currentSource].volume;

        while (Time.time < endTime)
        {
            // Linear in elapsed time: fading from 1 to 0 over 2 s gives 0.75 after 0.5 s. A
            // duration of 0 skips the loop and sets the target directly.
            float i = (Time.time - startTime) / duration;
            Sources[_currentSource].volume = Mathf.Lerp(fromVolume, toVolume, i);
            yield return null;
        }

        Sources[_currentSource].volume = toVolume;

        if (!IsPlaying)
        {
            Sources[_currentSource].Stop();
        }
    }

    private IEnumerator PlayRoutine(MusicTrack track, float crossfadeTime)
    {     
        if (track.Clip == null)
        {
            Debug.LogError("Clip not set in track!");
            yield break;
        }
        // A later PlayRoutine takes over the sources; this one then ends its loop.
        int play = ++_playCount;

        // The old track fades out over half the crossfade time; the new one fades in over the
        // other half.
        if (IsPlaying)
        {
            if (crossfadeTime > 0)
            {
                var task = TaskManager.StartTask(FadeToVolumeRoutine(0f, crossfadeTime / 2f));
                while (task.IsRunning)
                {
                    yield return null;
                }
            }
            IsPlaying = false;
            // Waits a frame so the earlier routine can leave its loop before both sources are
            // reassigned.
            yield return null;
        }

        // start the clip - pad the beginning by skipping a few samples
        double skipTime = (double)track.SamplesPadding / track.Clip.frequency;
        // The first source starts silent to be faded in; the second plays only when scheduled, so
        // it takes Volume now.
        Sources[0].volume = 0f;
        Sources[1].volume = Volume;
        Sources[0].clip = track.Clip;
        Sources[1].clip = track.Clip;
        _currentSource = 0;
        Sources[1].Stop();
        // Example: 4410 padding samples at 44100 Hz skip 0.1 s, so with a 30 s clip the next pass
        // is scheduled 29.9 s after this start.
        Sources[0].timeSamples = track.SamplesPadding;
        Sources[0].Play();

        // schedule the source to start playing just before the clip ends
        double nextSourceTime = AudioSettings.dspTime + track.Clip.length - skipTime;

        IsPlaying = true;

        if (Volume > 0f)
        {
            if (crossfadeTime > 0)
            {
                var task = TaskManager.StartTask(FadeToVolumeRoutine(Volume, crossfadeTime / 2f));
                while (task.IsRunning)
                {
                    yield return null;
                }
            }
            else
            {
                Sources[0].volume = Volume;
            }
        }

        while (IsPlaying && play == _playCount)
        {
            // see if it's time to start the next loop
            if (AudioSettings.dspTime + 1.0 > nextSourceTime)
            {
                _currentSource = 1 - _currentSource; // toggle between 0 and 1
                Sources[_currentSource].timeSamples = track.SamplesPadding;
                // Scheduling about a second ahead on the DSP clock lets the next pass start
                // exactly when the previous one ends.
                Sources[_currentSource].PlayScheduled(nextSourceTime);
                if (Game.DebugAudio)
                {
                    Debug.Log("Scheduled source " + _currentSource + " to start at time " + nextSourceTime + " (clip length: " + Sources[_currentSource].clip.length + ")");
                }
                nextSourceTime += Sources[_currentSource].clip.length - skipTime;
            }
            yield return null;
        }

        // The source still heard is left to a fading Stop, which stops it when the fade ends; one
        // only scheduled is stopped.
        if (!Sources[_currentSource].isPlaying)
        {
            _currentSource = 1 - _currentSource;
        }
        Sources[1 - _currentSource].Stop();
    }
}
