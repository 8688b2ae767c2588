// The engine stand-in's ScriptableObject: data objects, loaded from .asset resources.
namespace UnityEngine;

public class ScriptableObject : Object
{
}
