/*
 * Enables immersive mode and shows the activity indicator. It then makes sure the main OBB
 * expansion file is present, starting a download when it is not and polling until its path
 * appears. After that it loads the menu scene.
 */
using System.Collections;
using UnityEngine;

public class GUIRootSplashscreenAndroid : MonoBehaviour
{
    public void Awake()
    {
        SA.Common.Pattern.Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
        Handheld.StartActivityIndicator();
    }

    public IEnumerator Start()
    {
        // Check if this application needs to download expansion assets to SD card
        var expPath = GooglePlayDownloader.GetExpansionFilePath();
        // An empty path is treated as missing external storage, and the app is asked to quit.
        if (string.IsNullOrEmpty(expPath))
        {
            Debug.LogError("External storage is not available!");
            Application.Quit();
        }
        else
        {
            var mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
            if (Debug.isDebugBuild) { Debug.Log("mainPath: " + mainPath); }
            if (string.IsNullOrEmpty(mainPath))
            {
                GooglePlayDownloader.FetchOBB();
                // Each pass waits 0.5 s and asks for the path again, so the loop exits only once a
                // non-empty path comes back.
                while (string.IsNullOrEmpty(mainPath))
                {
                    yield return new WaitForSeconds(0.5f);
                    mainPath = GooglePlayDownloader.GetMainOBBPath(expPath);
                }
            }
        }

        // Proceed to next scene (MENU)
        Application.LoadLevel(Game.LEVEL_MENU);
        // The indicator started in Awake is stopped after the menu load is requested.
        Handheld.StopActivityIndicator();
    }
}
