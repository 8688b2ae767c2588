// Stands in for NGUI's UIRect, the base of widgets and panels: here it only holds an alpha (1 = opaque).
using UnityEngine;

public class UIRect : MonoBehaviour
{
    [SerializeField] private float _alpha = 1f;
    public virtual float alpha { get { return _alpha; } set { _alpha = value; } }
}
