// The engine stand-in's RequireComponent: AddComponent adds the named (non-abstract) component first if missing.

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
	internal readonly Type type;
	public RequireComponent(Type requiredComponent) { type = requiredComponent; }
}
