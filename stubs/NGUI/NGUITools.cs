// Stands in for NGUI's NGUITools helpers that the game calls (AddChild, SetActive, Destroy, FindActive, AddMissingComponent, AddWidgetCollider).
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab under parent with a reset local transform and the parent's layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddMissingComponent<T>(GameObject go) where T : Component
	{
		T comp = FindExisting<T>(go);
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	/// <summary>Gives the object a BoxCollider in place of any other collider.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		if (go == null) return null;
		Collider col = FindExisting<Collider>(go);
		BoxCollider box = col as BoxCollider;
		if (box == null)
		{
			if (col != null) Object.Destroy(col);
			box = go.AddComponent<BoxCollider>();
		}
		return box;
	}

	/// <summary>Destroys the object; a GameObject leaves its parent at once so that layouts no longer count it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>All active objects' components of the type.</summary>
	public static T[] FindActive<T>() where T : Component
	{
		return Object.FindObjectsOfType<T>();
	}

	public static bool GetActive(Behaviour mb)
	{
		return mb != null && mb.enabled && mb.gameObject.activeInHierarchy;
	}

	/// <summary>As NGUI (Unity 3.5 compatibility): activating an object whose children are all inactive activates them too.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (state) Activate(go.transform);
		else go.SetActive(false);
	}

	static void Activate(Transform t)
	{
		t.gameObject.SetActive(true);
		for (int i = 0; i < t.childCount; ++i)
			if (t.GetChild(i).gameObject.activeSelf) return;
		for (int i = 0; i < t.childCount; ++i) Activate(t.GetChild(i));
	}

	/// <summary>The component the object already has, without making one on a placeholder object.</summary>
	internal static T FindExisting<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}
}
