using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class TaskManager
{
    public static TaskState StartTask(IEnumerator coroutine) { throw new System.NotImplementedException(); }
    public class TaskState
    {
        public bool IsRunning { get; }
    }
}
