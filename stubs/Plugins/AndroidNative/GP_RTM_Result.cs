using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GP_RTM_Result
{
    public GP_GamesStatusCodes status { get; }
}
