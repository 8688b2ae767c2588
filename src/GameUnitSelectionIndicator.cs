/*
 * Keeps a marker's renderer visible only while it has a target transform, and moves the marker to
 * that target plus Offset each frame. Setting Target shows or hides it at once.
 */
using UnityEngine;

public class GameUnitSelectionIndicator : MonoBehaviour
{
    private Transform _transform;
    private Transform _target;
    private Renderer _renderer;

    public Vector3 Offset = Vector3.zero;

    public Transform Target
    {
        get { return _target; }
        set
        {
            _target = value;
            if (_target != null)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }
    }

    /// <summary>
    /// Caches the renderer that Show and Hide use, and starts the marker hidden.
    /// </summary>
    public void Awake()
    {
        _transform = transform;
        _renderer = renderer;
        Hide();
    }

    public void Update()
    {
        if (Target != null)
        {
            // The indicator follows the target every frame, offset by Offset.
            _transform.position = Target.position + Offset;
        }
        else if (_renderer.enabled) // hide if no target
        {
            // Also reached when the target object is destroyed, since Unity then treats it as
            // equal to null.
            Hide();
        }
    }

    public void Hide()
    {
        _renderer.enabled = false;
    }

    public void Show()
    {
        _renderer.enabled = true;
    }
}
