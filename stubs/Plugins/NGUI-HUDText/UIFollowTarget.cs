// Stands in for the HUD Text add-on's UIFollowTarget: keeps its object over target every Update. The
// stand-in's game and UI cameras share one world space, so the UI position is the target's position.
using UnityEngine;

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;

    public void Update()
    {
        if (target != null) transform.position = target.position;
    }
}
