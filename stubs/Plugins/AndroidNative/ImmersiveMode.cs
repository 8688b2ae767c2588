using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImmersiveMode : SA.Common.Pattern.Singleton<ImmersiveMode>
{
    public void EnableImmersiveMode() { throw new System.NotImplementedException(); }
}
