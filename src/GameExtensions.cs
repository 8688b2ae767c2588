using UnityEngine;

/// <summary>
/// The game's small helpers on numbers, masks, tiles and components.
/// </summary>
public static class GameExtensions
{
    /// <summary>
    /// Reads a creature's 8-bit direction mask (bit i is the MapDirections value 1 &lt;&lt; i, clockwise
    /// from North) as seen from the given side: side 1 keeps it, side 2 faces the other way, so every
    /// direction turns by 180 degrees (four bits round).
    /// </summary>
    public static MapDirections ToMapDirections(this int directions, int playerSide)
    {
        int mask = directions & 0xFF;
        if (playerSide == 2)
        {
            mask = ((mask << 4) | (mask >> 4)) & 0xFF;
        }
        return (MapDirections)mask;
    }

    /// <summary>
    /// True when every flag of flags is set in mask; no flags at all are always set.
    /// </summary>
    public static bool IsSet(this TileNode.TileTypes mask, TileNode.TileTypes flags)
    {
        return (mask & flags) == flags;
    }

    public static void SetGameObjectActive(this Component component, bool active)
    {
        component.gameObject.SetActive(active);
    }

    /// <summary>
    /// The first T on the object or, going up, on one of its parents; null (default) when there is none.
    /// </summary>
    public static T GetComponentInParents<T>(this GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
            {
                return found;
            }
        }
        return default(T);
    }
}
