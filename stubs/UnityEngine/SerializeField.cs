// The engine stand-in's SerializeField: marks a private field that Instantiate copies and resources set.

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}
