using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnectionResult
{
    public GP_ConnectionResultCode code;
}
