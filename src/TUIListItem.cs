using UnityEngine;

/// <summary>
/// One entry of a TUIList. Setting Data hands the object to OnDataChanged, where a subclass shows
/// it.
/// </summary>
public abstract class TUIListItem : MonoBehaviour
{
	private object _data;

	/// <summary>
	/// The object this item shows; every set calls OnDataChanged, even with the same object.
	/// </summary>
	public object Data
	{
		get { return _data; }
		set
		{
			_data = value;
			OnDataChanged(value);
		}
	}

	protected virtual void OnDataChanged(object data)
	{
	}
}
