// Stands in for NGUI's NGUITools: only AddChild, which instantiates a prefab under a parent.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of prefab under parent (none if parent is null) at the parent's origin, unscaled.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)Object.Instantiate(prefab);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
