using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public sealed class TooltipAttribute : Attribute
    {
    }
}
