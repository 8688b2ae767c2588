// Stands in for the HUD Text add-on's HUDRoot: the object floating HUD entries are created under (HUDRoot.go).
using UnityEngine;

public class HUDRoot : MonoBehaviour
{
    public static GameObject go;

    public void Awake() { go = gameObject; }
}
