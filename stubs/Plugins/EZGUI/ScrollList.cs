// Stand-in for EZ GUI (AnBSoft) lists: UIScrollList, IUIListObject, UIListItem, UIListItemContainer; a list creates its items from the prefab it is given and keeps them, its selection and its scroll position.
using System.Collections.Generic;
using UnityEngine;

public interface IUIListObject : IUIObject
{
	string Text { get; set; }
	object Data { get; set; }
	UIScrollList List { get; set; }
}

public class UIListItem : UIButton, IUIListObject
{
	public object Data { get; set; }
	public UIScrollList List { get; set; }

	public override bool Tap() { return events.Tap(this, () => { if (List != null) List.DidSelect(this); }); }
}

public class UIListItemContainer : ControlBase, IUIListObject, IUIContainer
{
	public object Data { get; set; }
	public UIScrollList List { get; set; }

	public void AddChild(GameObject go) { go.transform.parent = transform; }
	public void RemoveChild(GameObject go) { if (go != null && go.transform.parent == transform) go.transform.parent = null; }
	public void AddSubject(GameObject go) { AddChild(go); }
	public void RemoveSubject(GameObject go) { RemoveChild(go); }

	public override bool Tap() { return events.Tap(this, () => { if (List != null) List.DidSelect(this); }); }
}

public class UIScrollList : ControlBase
{
	public delegate void ItemSnappedDelegate(IUIListObject item);

	public bool touchScroll = true;
	readonly List<IUIListObject> items = new List<IUIListObject>();
	ItemSnappedDelegate itemSnappedDel;
	float scrollPos;

	public int Count { get { return items.Count; } }
	public IUIListObject SelectedItem { get; private set; }
	public IUIListObject SnappedItem { get; private set; }
	public float ScrollPosition { get { return scrollPos; } set { scrollPos = Mathf.Clamp01(value); } }

	public IUIListObject CreateItem(GameObject prefab) { return CreateItem(prefab, items.Count, null); }
	public IUIListObject CreateItem(GameObject prefab, string text) { return CreateItem(prefab, items.Count, text); }
	public IUIListObject CreateItem(GameObject prefab, int position) { return CreateItem(prefab, position, null); }

	public IUIListObject CreateItem(GameObject prefab, int position, string text)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		IUIListObject item = null;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			if ((item = mb as IUIListObject) != null)
				break;
		if (item == null)
		{
			Debug.LogError("The list item prefab \"" + prefab.name + "\" has no IUIListObject component.");
			Destroy(go);
			return null;
		}
		go.transform.parent = transform;
		if (text != null)
			item.Text = text;
		item.List = this;
		items.Insert(Mathf.Clamp(position, 0, items.Count), item);
		return item;
	}

	public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }

	public void RemoveItem(int index, bool destroy)
	{
		if (index >= 0 && index < items.Count)
			RemoveItem(items[index], destroy);
	}

	public void RemoveItem(IUIListObject item, bool destroy)
	{
		if (item == null || !items.Remove(item))
			return;
		if (SelectedItem == item) SelectedItem = null;
		if (SnappedItem == item) SnappedItem = null;
		item.List = null;
		if (destroy)
			Destroy(item.gameObject);
	}

	public void ClearList(bool destroy)
	{
		while (items.Count > 0)
			RemoveItem(items[items.Count - 1], destroy);
		scrollPos = 0f;
	}

	public void ScrollListTo(float pos) { ScrollPosition = pos; }

	// Scrolls at once to the item, which becomes the snapped item.
	public void ScrollToItem(IUIListObject item, float scrollTime) { ScrollToItem(items.IndexOf(item), scrollTime); }

	/// <summary>
	/// scrollTime is ignored here, whereas EZ GUI scrolls over that many seconds.
	/// </summary>
	public void ScrollToItem(int index, float scrollTime)
	{
		if (index < 0 || index >= items.Count)
			return;
		ScrollPosition = items.Count > 1 ? (float)index / (items.Count - 1) : 0f;
		SnappedItem = items[index];
		itemSnappedDel?.Invoke(SnappedItem);
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate del) { itemSnappedDel += del; }

	public void SetSelectedItem(int index) { SelectedItem = GetItem(index); }

	// What a tap on an item does: it becomes the selected item and the list's value-changed delegates run.
	public void DidSelect(IUIListObject item)
	{
		SelectedItem = item;
		events.changed?.Invoke(this);
	}
}
