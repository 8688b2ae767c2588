using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayDownloader
{
    public static string GetExpansionFilePath() { throw new System.NotImplementedException(); }
    public static string GetMainOBBPath(string expansionFilePath) { throw new System.NotImplementedException(); }
    public static void FetchOBB() { throw new System.NotImplementedException(); }
}
