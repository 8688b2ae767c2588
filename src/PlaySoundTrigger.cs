using UnityEngine;

public static class PlaySoundTrigger
{
    /// 
    /// Simplified method to play any sound event in Fabric
    /// 
    public static void PlaySoundEvent(string audioEvent)
    {
        if (Game.DebugAudio)
        {
            Debug.Log("audioEvent: " + audioEvent);
        }
        // Requires a Fabric EventManager instance to be present in the scene.
        Fabric.EventManager.Instance.PostEvent(audioEvent);
    }
}
