using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFab
{
    public class PlayFabError
    {
        public string GenerateErrorReport() { throw new System.NotImplementedException(); }
    }
}
