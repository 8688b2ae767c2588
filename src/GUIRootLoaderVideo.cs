/*
 * Plays the video set in the static Video property while a scene loads, keeping itself alive
 * across the load. Playback ending, or any key pressed once loading is done, clears Video and
 * destroys the object. OnDestroy unhooks the end event and unloads unused assets.
 */
using System.Collections;
using UnityEngine;

public class GUIRootLoaderVideo : MonoBehaviour
{
    public GUIVideoPlayer VideoPlayer;
    public GameObject LoadingIndicator;

    bool _isLoading;


    public static Video Video { get; set; }

    public static bool IsRunning { get; private set; }


    private void OnMediaPlayerEnd()
    {
        Video = null;
        IsRunning = false;
        Destroy(gameObject);
    }


    public IEnumerator Start()
    {
        if (Video == null)
        {
            Debug.LogError("No video to play.");
            // With no video set it clears its state and destroys itself at once.
            OnMediaPlayerEnd();
            yield break;
        }

        DontDestroyOnLoad(gameObject);
        Game.MusicPlayer.Stop(false, 1.0f);
        _isLoading = true;
        VideoPlayer.PlayEnded += OnMediaPlayerEnd;
        StartCoroutine(VideoPlayer.Play(Video));
        IsRunning = true;
        var startTime = Time.time;

        // The loading indicator stays for at least one second, even if loading ends sooner.
        while (Game.IsLoading || Time.time - startTime < 1.0f) { yield return null; }

        TweenAlpha.Begin(LoadingIndicator, 0.2f, 0.0f);
        _isLoading = false;
    }

    public void Update()
    {
        // Keys pressed while _isLoading is still true are ignored, so skipping is only possible
        // after the indicator fades.
        if (Input.anyKey && !_isLoading) { OnMediaPlayerEnd(); }
    }

    public void OnDestroy()
    {
        IsRunning = false;
        VideoPlayer.PlayEnded -= OnMediaPlayerEnd;
        Game.UnloadUnusedAssets(1.0f);
    }
}
