using UnityEngine;

/// <summary>
/// Fades the widget it sits on toward alphaValue (full change in half a second).
/// </summary>
public class AlphaAnimation : MonoBehaviour
{
	public float alphaValue = 1f;
	public float speed = 2f;

	void Update()
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = Mathf.MoveTowards(widget.alpha, alphaValue, speed * Time.deltaTime);
	}
}
