using UnityEngine;

/// <summary>
/// Lays out its active direct children in one row, cellWidth apart, in child order; inactive
/// children take no cell, so hiding one closes the gap on the next Reposition.
/// </summary>
public class TUIGrid : MonoBehaviour
{
	public float cellWidth = 200.0f;

	public void Reposition()
	{
		int index = 0;
		foreach (Transform child in GetComponentsInChildren<Transform>())
		{
			if (child.parent == transform)
			{
				child.localPosition = new Vector3(cellWidth * index++, 0.0f, 0.0f);
			}
		}
	}
}
