// Stands in for NGUI's UIGrid, UITable and UIScrollView: children are laid out plainly by cell or widget size, nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Lays its active children out in cells: left to right, maxPerLine a row (0: one row).</summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted = false;
	public bool hideInactive = true;
	/// <summary>Set to lay the children out on the next Update.</summary>
	public bool repositionNow = false;

	void Start() { Reposition(); }

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>Stacks its active children top to bottom (columns of them when columns > 0), each as tall as its tallest widget.</summary>
public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;
	public bool repositionNow = false;

	List<Transform> mChildren = new List<Transform>();

	/// <summary>The children laid out (old NGUI API): gathered again when the list is empty.</summary>
	public List<Transform> children
	{
		get
		{
			if (mChildren.Count == 0)
			{
				Transform myTrans = transform;
				for (int i = 0; i < myTrans.childCount; ++i)
				{
					Transform child = myTrans.GetChild(i);
					if (child != null && (!hideInactive || child.gameObject.activeInHierarchy)) mChildren.Add(child);
				}
				if (sorted) mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
			}
			return mChildren;
		}
	}

	void Start() { Reposition(); }

	void LateUpdate()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		mChildren.Clear();
		List<Transform> list = children;
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform t in list)
		{
			Vector2 size = Size(t);
			t.localPosition = new Vector3(x + padding.x, -(y + padding.y), t.localPosition.z);
			rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
			x += size.x + padding.x * 2f;
			if (columns <= 0 || ++col >= columns)
			{
				col = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}

	static Vector2 Size(Transform t)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
		{
			size.x = Mathf.Max(size.x, w.width);
			size.y = Mathf.Max(size.y, w.height);
		}
		return size;
	}
}

/// <summary>NGUI's scroll view; with nothing drawn there is no content to scroll.</summary>
public class UIScrollView : MonoBehaviour
{
	/// <summary>NGUI moves the content back to its start; nothing is scrolled here, so nothing moves.</summary>
	public void ResetPosition() { }
}
