// The engine stand-in's WaitForSeconds: a coroutine yield that resumes after game seconds.
namespace UnityEngine;

public sealed class WaitForSeconds : YieldInstruction
{
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}
