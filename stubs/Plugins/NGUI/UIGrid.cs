// Stands in for NGUI's UIGrid: Reposition lays the active direct children out in one row, cellWidth apart,
// starting at the grid's origin, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        Stack(transform, Vector3.right * cellWidth);
    }

    /// <summary>Places the active direct children of parent at 0, step, 2 * step, ...</summary>
    internal static void Stack(Transform parent, Vector3 step)
    {
        int i = 0;
        foreach (var child in parent.GetComponentsInChildren<Transform>())
        {
            if (child.parent == parent)
            {
                child.localPosition = step * i++;
            }
        }
    }
}
