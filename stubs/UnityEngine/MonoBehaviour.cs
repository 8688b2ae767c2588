// The engine stand-in's MonoBehaviour: script base whose lifecycle methods the Engine calls by name; coroutines.

namespace UnityEngine;

public class MonoBehaviour : Behaviour
{
	[NonSerialized] internal bool awoken, started;

	public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
}
