/*
 * Each frame, moves the object to the first touch's screen position, converted through the nearest
 * Camera in its parents, then adds Offset in local space. When Start finds no camera, the
 * component disables itself.
 */
using UnityEngine;

public class GUIFollowFingerPosition : MonoBehaviour 
{
	public Vector3 Offset;

	private Transform _transform;
	private Camera _camera;

	// Use this for initialization
	public void Start ()
	{
		_transform = transform;
		_camera = gameObject.GetComponentInParents<Camera>();
		if(_camera == null)
		{
			Debug.LogError("No camera found for layer");
			enabled = false;
		}
	}

	// Update is called once per frame
	public void Update () 
	{
		if(FingerGestures.Touches.Count > 0)
		{
			FingerGestures.Finger f = FingerGestures.Touches[0];
			_transform.position = _camera.ScreenToWorldPoint(f.Position);
			_transform.localPosition += Offset;
		}
	}
}
