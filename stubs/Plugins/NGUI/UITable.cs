// Stands in for NGUI's UITable: Reposition stacks the active direct children downwards, cellHeight apart,
// in child order (NGUI measures each child's bounds; the stand-in uses one fixed height).
using UnityEngine;

public class UITable : MonoBehaviour
{
    public float cellHeight = 50f;

    public void Reposition()
    {
        int i = 0;
        foreach (var child in GetComponentsInChildren<Transform>())
        {
            if (child.parent == transform)
            {
                child.localPosition = Vector3.up * (-cellHeight * i++);
            }
        }
    }
}
