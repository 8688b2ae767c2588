// Stands in for the TaskManager coroutine helper: StartTask runs a coroutine outside any MonoBehaviour, on a
// hidden runner object that survives level loads; the returned TaskState tells whether it still runs.
using System.Collections;
using UnityEngine;

public static class TaskManager
{
    private static Runner _runner;

    public static TaskState StartTask(IEnumerator coroutine)
    {
        if (_runner == null)
        {
            var go = new GameObject("TaskManager");
            Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }
        var state = new TaskState();
        _runner.StartCoroutine(Run(coroutine, state));
        return state;
    }

    private static IEnumerator Run(IEnumerator coroutine, TaskState state)
    {
        yield return coroutine;
        state.IsRunning = false;
    }

    public class TaskState
    {
        public bool IsRunning { get; internal set; } = true;
    }

    private class Runner : MonoBehaviour
    {
    }
}
