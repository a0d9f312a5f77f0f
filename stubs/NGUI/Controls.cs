// Stands in for NGUI's buttons, toggle, slider, input, popup list, event trigger and UICamera: they hold their values and fire their events when set or sent the NGUI message OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

	bool mEnabledFlag = true;

	/// <summary>As in NGUI: follows the object's collider when it has one; without one a flag of its own.</summary>
	public virtual bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = NGUITools.FindExisting<Collider>(gameObject);
			return col != null ? col.enabled : mEnabledFlag;
		}
		set
		{
			Collider col = NGUITools.FindExisting<Collider>(gameObject);
			if (col != null) col.enabled = value;
			else mEnabledFlag = value;
		}
	}
}

public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick list is running.</summary>
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	/// <summary>NGUI's click message: a host clicks the button with gameObject.SendMessage("OnClick").</summary>
	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			EventDelegate.Execute(onClick);
			current = null;
		}
	}
}

public class UIImageButton : MonoBehaviour
{
	bool mEnabledFlag = true;

	public bool isEnabled
	{
		get
		{
			Collider col = NGUITools.FindExisting<Collider>(gameObject);
			return col != null ? col.enabled : mEnabledFlag;
		}
		set
		{
			Collider col = NGUITools.FindExisting<Collider>(gameObject);
			if (col != null) col.enabled = value;
			else mEnabledFlag = value;
		}
	}
}

/// <summary>Sends functionName to target (or its own object) when clicked or pressed, as NGUI's UIButtonMessage.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren = false;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }

	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		if (includeChildren)
		{
			foreach (Transform t in target.GetComponentsInChildren<Transform>())
				t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Fires its onClick list on the OnClick message; UIEventTrigger.current is the trigger while it runs.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (current != null) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange list is running.</summary>
	public static UIToggle current;

	/// <summary>The state the toggle takes when it starts (NGUI reads it only then).</summary>
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive = true;
	bool mStarted = false;

	/// <summary>Before Start only startsActive is set; after it a change fires onChange (as NGUI).</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else Set(value);
		}
	}

	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	/// <summary>NGUI's click message flips the toggle: a host clicks it with gameObject.SendMessage("OnClick").</summary>
	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
		}
		else if (mIsActive != state)
		{
			mIsActive = state;
			if (current == null)
			{
				UIToggle tog = current;
				current = this;
				EventDelegate.Execute(onChange);
				current = tog;
			}
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	/// <summary>The bar whose onChange list is running.</summary>
	public static UIProgressBar current;

	public OnDragFinished onDragFinished;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected float mValue = 1f;

	/// <summary>0..1; a change fires onChange while the object is active (as NGUI).</summary>
	public float value
	{
		get { return mValue; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mValue == val) return;
			mValue = val;
			if (current == null && NGUITools.GetActive(this))
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIInput : MonoBehaviour
{
	public delegate char OnValidate(string text, int charIndex, char addedChar);

	/// <summary>The input whose onSubmit or onChange list is running.</summary>
	public static UIInput current;

	/// <summary>PlayerPrefs key the value is saved under on submit.</summary>
	public string savedAs;
	public OnValidate onValidate;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected string mValue = "";

	/// <summary>Setting a different text fires onChange.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			if (current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}

	/// <summary>What typing one character does: onValidate may change or refuse ('\0') it, then the value changes.</summary>
	public void Insert(string text)
	{
		string result = mValue;
		foreach (char ch in text)
		{
			char c = onValidate != null ? onValidate(result, result.Length, ch) : ch;
			if (c != 0) result += c;
		}
		value = result;
	}
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose onChange list is running.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	/// <summary>The chosen item; choosing another fires onChange.</summary>
	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (mSelectedItem != null && current == null)
			{
				current = this;
				EventDelegate.Execute(onChange);
				current = null;
			}
		}
	}
}

/// <summary>NGUI's event camera; only its layer mask is kept.</summary>
public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
}
