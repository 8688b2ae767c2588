/*
 * Keeps one shared ghost object per ghost prefab name, which is created under this object on first
 * request and reused after that. Showing a ghost moves, rotates and activates it, and hiding it
 * only deactivates it. Awake sets a single static instance, and any later instance destroys
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitGhostManager : MonoBehaviour
{
    public static UnitGhostManager Instance { get; private set; }

    private Dictionary<string, GameObject> _unitGhosts;

    public void ShowGhost(GameUnit unit, TileNode node)
    {
        ShowGhost(unit, node.transform.position);
    }

    public void ShowGhost(GameUnit unit, Vector3 position)
    {
        GameObject ghost;
        // Ghosts are keyed by prefab name, so units whose ghost prefabs share a name share one
        // ghost, and showing it for one unit moves it away from the other.
        if (_unitGhosts.ContainsKey(unit.GhostPrefab.name))
        {
            ghost = _unitGhosts[unit.GhostPrefab.name];
        }
        else
        {
            ghost = Instantiate(unit.GhostPrefab) as GameObject;
            // Only a successful instantiation is cached; if the cast yields null, nothing is
            // cached and nothing is shown.
            if (ghost != null)
            {
                ghost.transform.parent = transform;
                _unitGhosts.Add(unit.GhostPrefab.name, ghost);
            }
        }

        if (ghost != null)
        {
            ghost.transform.position = position;
            ghost.transform.rotation = unit.ForwardRotation;
            ghost.SetActive(true);
        }
    }

    public void HideGhost(GameUnit unit)
    {
        // Unlike ShowGhost, this method tolerates a null unit or prefab and simply returns.
        if (unit == null || unit.GhostPrefab == null)
        {
            return;
        }

        if (_unitGhosts.ContainsKey(unit.GhostPrefab.name))
        {
            _unitGhosts[unit.GhostPrefab.name].SetActive(false);
        }
    }


    public void HideGhosts()
    {
        foreach (var item in _unitGhosts.Values)
        {
            item.SetActive(false);
        }
    }

    public void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("Already a UnitGhostManager - destroying new");
            Destroy(gameObject);
            return;
        }

        Instance = this;
        // ShowGhost, HideGhost and HideGhosts all rely on this dictionary, which exists only once
        // Awake has run.
        _unitGhosts = new Dictionary<string, GameObject>();
    }
}
