// Stands in for PlayMaker's TooltipAttribute: the competition scripts only alias it, so it is a plain attribute.
using System;

namespace HutongGames.PlayMaker
{
    public sealed class TooltipAttribute : Attribute
    {
    }
}
