// Stands in for Google's expansion-file (OBB) downloader plug-in: the device's external storage and
// its main expansion file are kept in memory; FetchOBB downloads the file, which is there after
// DownloadSeconds of game time.
using UnityEngine;

public static class GooglePlayDownloader
{
    /// <summary>The device's expansion-file folder; null or empty when there is no external storage.</summary>
    public static string ExternalStoragePath = "/sdcard/Android/obb/game";
    /// <summary>The main expansion file's name once it is on the storage; null before.</summary>
    public static string MainOBBFile;
    /// <summary>Game seconds a download takes.</summary>
    public static float DownloadSeconds = 1.0f;
    public static int FetchCount;

    static float _downloadEndTime = -1.0f;

    public static string GetExpansionFilePath()
    {
        return ExternalStoragePath;
    }

    /// <summary>The main expansion file's full path, or null while it is not on the storage.</summary>
    public static string GetMainOBBPath(string expansionFilePath)
    {
        if (string.IsNullOrEmpty(expansionFilePath)) { return null; }
        if (MainOBBFile == null && _downloadEndTime >= 0.0f && Time.time >= _downloadEndTime)
        {
            MainOBBFile = "main.obb";
            _downloadEndTime = -1.0f;
        }
        return MainOBBFile == null ? null : expansionFilePath + "/" + MainOBBFile;
    }

    /// <summary>Starts downloading the main expansion file (no-op while one is under way).</summary>
    public static void FetchOBB()
    {
        FetchCount++;
        if (_downloadEndTime < 0.0f) { _downloadEndTime = Time.time + DownloadSeconds; }
    }
}
