using System.Collections;
using UnityEngine;

/// <summary>
/// Loading overlay that outlives the scene change and removes itself once Game stops loading.
/// </summary>
public class GUIRootLoader : MonoBehaviour
{
    public IEnumerator Start()
    {
        DontDestroyOnLoad(gameObject);
        Game.MusicPlayer.Stop(false, 1.0f);

        // wait till Game is not loading
        while (Game.IsLoading) { yield return null; }

        // wait 1 frame to make sure the newly loaded scene is initialized and destroy this game object
        yield return null;
        // Destroying one frame late keeps the overlay up until the new scene's first frame has
        // run.
        Destroy(gameObject);
    }
}
