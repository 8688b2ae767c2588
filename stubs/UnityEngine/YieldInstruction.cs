// The engine stand-in's YieldInstruction: base of the things a coroutine yields.
namespace UnityEngine;

public class YieldInstruction
{
}
