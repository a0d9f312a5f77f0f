/*
 * Keeps a child texture facing front while its parent rotates about y, and scales and layers it to
 * give a four-slot carousel effect. Start derives the slot from the local position. Update cancels
 * the parent's rotation, then picks scale and depth from the angle saved on the previous frame. It
 * saves the new angle last, so the angle used for scaling lags one frame behind. Each slot peaks
 * at scale 1.0: FRONT at 0 degrees, LEFT at 90, BACK at 180, RIGHT at 270.
 */
using UnityEngine;

public class RotationChaser : MonoBehaviour {
	public enum PositionType
	{
		LEFT, RIGHT, FRONT, BACK
	}
	
	public PositionType m_posType;
	public Vector3 m_targetScale;
	public float m_yAxis;

	// Use this for initialization
	void Start () {
		InitScale ();
		// SetTargetScale overwrites this from the second Update on.
		m_targetScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion parentRot = transform.parent.localRotation;
		// The inverse of the parent's local rotation makes this object's net rotation zero.
		transform.localRotation = Quaternion.Inverse (parentRot);
		
		SetTargetScale ();
		transform.localScale = m_targetScale;
		
		// Read on the next frame by SetTargetScale, so it must stay after the scale step.
		m_yAxis = transform.localRotation.eulerAngles.y;
	}
	
	/// <summary>
	/// Goes from the peak (1.0, depth 5 on approach) to 0.5, then to 0.25 (depth 1 region), and
	/// back to 0.5 as the angle moves through 90 degree steps. The curve is continuous at each
	/// boundary. For example, LEFT at 45 gives 0.5 + 0.5*45/90 = 0.75.
	/// </summary>
	private void SetTargetScale()
	{
		float goalScale = 0.0f;
		switch (m_posType) {
		case PositionType.LEFT:
			if(0 <= m_yAxis && m_yAxis < 90)
			{
				goalScale = 0.5f + (0.5f * m_yAxis)/90.0f;
				GetComponent<UITexture>().depth = 5;
			}
			else if(90 <= m_yAxis && m_yAxis < 180)
			{
				goalScale = 1.0f - (0.5f * (m_yAxis - 90.0f))/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			else if(180 <= m_yAxis && m_yAxis < 270)
			{
				goalScale = 0.5f - (0.25f * (m_yAxis - 180.0f))/90.0f;
				GetComponent<UITexture>().depth = 1;
			}
			else if(270 <= m_yAxis && m_yAxis < 360)
			{
				goalScale = 0.25f + (0.25f * (m_yAxis - 270.0f))/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			break;
		case PositionType.RIGHT:
			if(0 <= m_yAxis && m_yAxis < 90)
			{
				goalScale = 0.5f - (0.25f * m_yAxis)/90.0f;
				GetComponent<UITexture>().depth = 1;
			}
			else if(90 <= m_yAxis && m_yAxis < 180)
			{
				goalScale = 0.25f + (0.25f * (m_yAxis - 90.0f))/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			else if(180 <= m_yAxis && m_yAxis < 270)
			{
				goalScale = 0.5f + (0.5f * (m_yAxis - 180.0f))/90.0f;
				GetComponent<UITexture>().depth = 5;
			}
			else if(270 <= m_yAxis && m_yAxis < 360)
			{
				goalScale = 1.0f - (0.5f * (m_yAxis - 270.0f))/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			break;
		case PositionType.FRONT:
			if(0 <= m_yAxis && m_yAxis < 90)
			{
				goalScale = 1.0f - (0.5f * m_yAxis)/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			else if(90 <= m_yAxis && m_yAxis < 180)
			{
				goalScale = 0.5f - (0.25f * (m_yAxis - 90.0f))/90.0f;
				GetComponent<UITexture>().depth = 1;
			}
			else if(180 <= m_yAxis && m_yAxis < 270)
			{
				goalScale = 0.25f + (0.25f * (m_yAxis - 180.0f))/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			else if(270 <= m_yAxis && m_yAxis < 360)
			{
				goalScale = 0.5f + (0.5f * (m_yAxis - 270.0f))/90.0f;
				GetComponent<UITexture>().depth = 5;
			}
			break;
		case PositionType.BACK:
			if(0 <= m_yAxis && m_yAxis < 90)
			{
				goalScale = 0.25f + (0.25f * m_yAxis)/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			else if(90 <= m_yAxis && m_yAxis < 180)
			{
				goalScale = 0.5f + (0.5f * (m_yAxis - 90.0f))/90.0f;
				GetComponent<UITexture>().depth = 5;
			}
			else if(180 <= m_yAxis && m_yAxis < 270)
			{
				goalScale = 1.0f - (0.5f * (m_yAxis - 180.0f))/90.0f;
				GetComponent<UITexture>().depth = 3;
			}
			else if(270 <= m_yAxis && m_yAxis < 360)
			{
				goalScale = 0.5f - (0.25f * (m_yAxis - 270.0f))/90.0f;
				GetComponent<UITexture>().depth = 1;
			}
			break;
		}
		// Keeps the type sprite one depth above its texture, so it always draws on top.
		transform.Find("Sprite_type").GetComponent<UISprite>().depth = GetComponent<UITexture>().depth + 1;
		
		// Each formula in range gives at least 0.25, so 0 means m_yAxis was outside 0 to 360. In
		// that case the start-up layout is reapplied.
		if(goalScale == 0)
		{
			InitScale();
		} else {
			m_targetScale = new Vector3(goalScale, goalScale, goalScale);
		}
	}
	
	private void InitScale()
	{
		// Exact comparisons against ±250 on x or z. If none matches, m_posType and scale keep
		// their set values.
		if(transform.localPosition.x == -250)
		{
			m_posType = PositionType.LEFT;
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			GetComponent<UITexture>().depth = 2;
		} else if(transform.localPosition.x == 250)
		{
			m_posType = PositionType.RIGHT;
			transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			GetComponent<UITexture>().depth = 2;
		} else if(transform.localPosition.z == -250)
		{
			m_posType = PositionType.FRONT;
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			GetComponent<UITexture>().depth = 3;
		} else if(transform.localPosition.z == 250)
		{
			m_posType = PositionType.BACK;
			transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
			GetComponent<UITexture>().depth = 1;
		}
	}
}
