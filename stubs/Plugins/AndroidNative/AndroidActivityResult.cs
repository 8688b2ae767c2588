using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidActivityResult
{
    public bool IsSucceeded { get; }
}
