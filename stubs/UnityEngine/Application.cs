using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Application
    {
        public static void LoadLevel(int index) { throw new System.NotImplementedException(); }
        public static void LoadLevel(string name) { throw new System.NotImplementedException(); }
        public static void OpenURL(string url) { throw new System.NotImplementedException(); }
        public static void Quit() { throw new System.NotImplementedException(); }
    }
}
