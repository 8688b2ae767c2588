// The engine stand-in's Camera: Camera.main and the screen-to-world mapping of an orthographic camera.
namespace UnityEngine;

/// <summary>
/// Always orthographic, looking along +z, rotation ignored. The screen is a fixed 800x600 pixels with (0,0) at the
/// bottom left; its centre is the camera's position and its height spans 2 * orthographicSize world units, so a
/// pixel is orthographicSize / 300 units. ScreenToWorldPoint's z is the distance in front of the camera.
/// </summary>
public sealed class Camera : Behaviour
{
	const float orthographicSize = 5f;

	/// <summary>The first enabled camera on an active object.</summary>
	public static Camera main
	{
		get
		{
			foreach (var go in Engine.objects)
				if (go.activeInHierarchy && go.GetComponent(typeof(Camera)) is Camera c && c.enabled) return c;
			return null;
		}
	}

	public Ray ScreenPointToRay(Vector3 position) => new(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)));

	public Vector3 ScreenToWorldPoint(Vector3 position)
	{
		var c = transform.position;
		float k = orthographicSize / 300f;
		return new(c.x + (position.x - 400f) * k, c.y + (position.y - 300f) * k, c.z + position.z);
	}
}
