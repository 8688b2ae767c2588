using UnityEngine;

[System.Serializable]
public class _Player : MonoBehaviour {
	
	public GameObject test_prefab;
	/// <summary>
	/// Overwritten on each click; only its origin is read.
	/// </summary>
	private Ray ray;
	private RaycastHit rayCastHit;
	
	public _Player() {}
	
	/// <summary>
	/// On a left-click frame, spawns test_prefab unrotated at the mouse ray's origin x and y, with
	/// z fixed at -5.
	/// </summary>
	public void Update () {
		if(Input.GetMouseButtonDown(0)) //左クリック
		{
			//レイを更新
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			//レイからプレハブを生成
			Object.Instantiate(test_prefab, new Vector3(ray.origin.x, ray.origin.y, -5), Quaternion.identity);
		}
	}
	
	public void Main() {}
}
