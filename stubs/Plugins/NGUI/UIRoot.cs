// Stands in for NGUI's UIRoot: marks the root of a UI hierarchy; no member is used.
public class UIRoot : UnityEngine.MonoBehaviour
{
}
