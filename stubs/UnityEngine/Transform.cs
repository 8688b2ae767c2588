// The engine stand-in's Transform: parent/children and positions (world = parent world + local; rotations compose).

namespace UnityEngine;

public class Transform : Component
{
	[NonSerialized] internal Transform p;
	[NonSerialized] internal readonly List<Transform> children = new();

	public Vector3 localPosition { get; set; }
	public Quaternion localRotation { get; set; } = Quaternion.identity;
	public Vector3 localScale { get; set; } = Vector3.one;

	public Vector3 position
	{
		get => p is null ? localPosition : p.position + localPosition;
		set { localPosition = p is null ? value : value - p.position; }
	}

	public Quaternion rotation
	{
		get => p is null ? localRotation : p.rotation * localRotation;
		set { localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value; }
	}

	/// <summary>Setting the parent keeps the world position and rotation, and sends OnEnable/OnDisable if activity changes.</summary>
	public Transform parent
	{
		get => p;
		set
		{
			bool was = go.activeInHierarchy;
			var pos = position;
			var rot = rotation;
			Attach(value);
			position = pos;
			rotation = rot;
			if (was != go.activeInHierarchy) Engine.Changed(go, !was);
		}
	}

	internal void Attach(Transform parent)
	{
		p?.children.Remove(this);
		p = parent;
		p?.children.Add(this);
	}
}
