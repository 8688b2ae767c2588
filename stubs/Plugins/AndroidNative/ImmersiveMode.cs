// Stands in for the Android native plug-in's immersive mode (hides the system bars): it records
// that the mode was asked for, as there are no system bars here.
using UnityEngine;

public class ImmersiveMode : SA.Common.Pattern.Singleton<ImmersiveMode>
{
    /// <summary>True once the system bars were hidden.</summary>
    public bool IsEnabled { get; private set; }

    public void EnableImmersiveMode()
    {
        IsEnabled = true;
    }
}
