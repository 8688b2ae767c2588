// The engine stand-in's Coroutine: a running routine, what it waits for, and its step.

namespace UnityEngine;

public sealed class Coroutine : YieldInstruction
{
	internal readonly MonoBehaviour owner;
	readonly IEnumerator routine;
	internal bool done;
	internal int frame;
	internal double resumeAt;
	internal Coroutine waitFor;

	internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

	internal bool Ready => frame < Engine.frame && (waitFor is null ? Engine.time + 1e-5 >= resumeAt : waitFor.done);

	/// <summary>Runs to the next yield: null waits a frame, WaitForSeconds its time, a Coroutine or IEnumerator its end.</summary>
	internal void Advance()
	{
		frame = Engine.frame;
		waitFor = null;
		resumeAt = 0;
		try { done = !routine.MoveNext(); }
		catch { done = true; throw; }
		if (done) return;
		var y = routine.Current;
		if (y is WaitForSeconds w) resumeAt = Engine.time + w.seconds;
		else if (y is Coroutine c) waitFor = c;
		else if (y is IEnumerator e) waitFor = Engine.StartCoroutine(owner, e);
	}
}
