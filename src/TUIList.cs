using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a list of objects: one copy of ItemTemplate per object, placed in Grid, each given its
/// object as Data. Start shows the serialized Data; SetData replaces the items.
/// </summary>
public class TUIList : MonoBehaviour
{
	public TUIListItem		ItemTemplate;
	public TUIGrid			Grid;
	public Object[]			Data;

	private readonly List<TUIListItem> _items = new List<TUIListItem>();

	public void Start()
	{
		if (Data != null)
		{
			SetData(Data);
		}
	}

	/// <summary>
	/// Removes the old items, makes one item per object and repositions the grid.
	/// </summary>
	public void SetData(IEnumerable data)
	{
		foreach (TUIListItem item in _items)
		{
			// Hidden at once so the grid below no longer counts it.
			item.gameObject.SetActive(false);
			Destroy(item.gameObject);
		}
		_items.Clear();

		foreach (object entry in data)
		{
			TUIListItem item = Instantiate(ItemTemplate) as TUIListItem;
			item.transform.parent = Grid.transform;
			item.gameObject.SetActive(true);
			item.Data = entry;
			_items.Add(item);
		}
		Grid.Reposition();
	}
}
