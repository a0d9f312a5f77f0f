using UnityEngine;
using System.Reflection;
using System.Collections.Generic;

/// <summary>
/// Reads horizontal swipes in a central screen area and turns the lineup carousel in 90 degree
/// steps.
/// </summary>
public class MiniGestureRecognizer : MonoBehaviour {
	/// <summary>
	/// Possible swipe directions.
	/// </summary>
	public enum SwipeDirection {
		Up,
		Down,
		Right,
		Left
	}
	
	public UIMain m_mainMgr;
	
	private bool enableSwipe = false;
	private bool swiping = false;
	private bool eventSent = false;
	
	private Vector2 lastPosition;
	private Vector3 lastMousePosition;
	private Quaternion targetRot;
		
	// Use this for initialization
	void Start () {
		// Snaps straight to the last chosen type, then makes that the target so no slide plays on
		// open.
		InitRotateToType (LineupManager.instance.last_pick_type);
		targetRot = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount != 0) {
			HandleTouch (Input.GetTouch (0));
		}
		if (targetRot != transform.localRotation) {
			// Eases 10% toward the target each frame, so speed depends on frame rate.
			transform.localRotation = Quaternion.Slerp (transform.localRotation, targetRot, 0.1f);
		}
	}

	void Swipe(SwipeDirection direct)
	{
		if (direct == SwipeDirection.Left) {
			// Adds to the target, not the current rotation, so fast repeated swipes stack full 90
			// degree steps.
			Vector3 now = targetRot.eulerAngles;
			targetRot = Quaternion.Euler (now.x, (now.y + 90), now.z);
		}
		else if (direct == SwipeDirection.Right) {
			Vector3 now = targetRot.eulerAngles;
			targetRot = Quaternion.Euler (now.x, (now.y - 90), now.z);
		}

		// Only horizontal swipes change the selected panel; up and down swipes do nothing.
		if (direct == SwipeDirection.Left ||
		   direct == SwipeDirection.Right) {
			SetLineUpPanel();
		}
	}
	
	void HandleTouch(Touch touch)
	{
		// Active area spans 70% of the half-width and 40% of the half-height around the centre; on
		// 1000x600 that is x 150..850 and y 180..420.
		Vector2 screen = new Vector2((float)Screen.width / 2.0f,(float)Screen.height / 2.0f);
		
		float right = screen.x + (screen.x * 0.7f);
		float left = screen.x - (screen.x * 0.7f);
		float up = screen.y + (screen.y * 0.4f);
		float down = screen.y - (screen.y * 0.4f);
		
		if (touch.position.x > right ||
		    touch.position.x < left ||
		    touch.position.y > up ||
		    touch.position.y < down)
		{
			return;
		}
		
		// A zero delta ends the gesture and re-arms it; the first moving frame only records the
		// start point.
		if (touch.deltaPosition.sqrMagnitude != 0)
		{
			if (!this.swiping)
			{
				this.swiping = true;
				this.lastPosition = touch.position;
				return;
			}
			
			if (!eventSent)
			{
				Vector2 positionDelta = touch.position - lastPosition;
				if (touch.position == lastPosition)
				{
					return;
				}
				
				// Horizontal wins only if it dominates and has moved at least 15 pixels; a shorter
				// dominant horizontal move waits for more movement; otherwise it counts as vertical.
				if (Mathf.Abs(positionDelta.x) > Mathf.Abs(positionDelta.y) && Mathf.Abs(positionDelta.x) < 15)
				{
					return;
				}
				if (Mathf.Abs(positionDelta.x) > Mathf.Abs(positionDelta.y) && Mathf.Abs(positionDelta.x) >= 15)
				{
					if (positionDelta.x > 0)
						this.Swipe(SwipeDirection.Right);
					else
						this.Swipe(SwipeDirection.Left);
				}
				else
				{
					if (positionDelta.y > 0)
						this.Swipe(SwipeDirection.Up);
					else
						this.Swipe(SwipeDirection.Down);
				}
				// One swipe per gesture: further movement is ignored until the finger stops.
				this.eventSent = true;
			}
		}
		// Reset gesture registration
		else
		{
			this.swiping = false;
			this.eventSent = false;
		}
	}
	/// <summary>
	/// Each road type is a quarter turn: ON 0, OFF 90, ONRAIN 180, OFFRAIN 270.
	/// </summary>
	public void RotateToType(LineupManager.roadType type)
	{
		switch (type) {
		case LineupManager.roadType.ON:
			targetRot = Quaternion.Euler(0, 0, 0);
			break;
		case LineupManager.roadType.OFF:
			targetRot = Quaternion.Euler(0, 90, 0);
			break;
		case LineupManager.roadType.ONRAIN:
			targetRot = Quaternion.Euler(0, 180, 0);
			break;
		case LineupManager.roadType.OFFRAIN:
			targetRot = Quaternion.Euler(0, 270, 0);
			break;
		}
	}
	public void InitRotateToType(LineupManager.roadType type)
	{
		switch (type) {
		case LineupManager.roadType.ON:
			transform.localRotation = Quaternion.Euler(0, 0, 0);
			break;
		case LineupManager.roadType.OFF:
			transform.localRotation = Quaternion.Euler(0, 90, 0);
			break;
		case LineupManager.roadType.ONRAIN:
			transform.localRotation = Quaternion.Euler(0, 180, 0);
			break;
		case LineupManager.roadType.OFFRAIN:
			transform.localRotation = Quaternion.Euler(0, 270, 0);
			break;
		}
	}
	
	public void SetLineUpPanel()
	{
		// Euler angles come back in 0..360, so both the 0 and 360 windows map to on-road; the 1
		// degree margin absorbs float error.
		if(-1 <= targetRot.eulerAngles.y && targetRot.eulerAngles.y <= 1)
		{
			m_mainMgr.m_goLineup.transform.Find("Sprite_onload").SendMessage("OnClick");
		} else if(89 <= targetRot.eulerAngles.y && targetRot.eulerAngles.y <= 91)
		{
			m_mainMgr.m_goLineup.transform.Find("Sprite_offload").SendMessage("OnClick");
		} else if(179 <= targetRot.eulerAngles.y && targetRot.eulerAngles.y <= 181)
		{
			m_mainMgr.m_goLineup.transform.Find("Sprite_onload_rain").SendMessage("OnClick");
		} else if(269 <= targetRot.eulerAngles.y && targetRot.eulerAngles.y <= 271)
		{
			m_mainMgr.m_goLineup.transform.Find("Sprite_offload_rain").SendMessage("OnClick");
		} else if(359 <= targetRot.eulerAngles.y && targetRot.eulerAngles.y <= 361)
		{
			m_mainMgr.m_goLineup.transform.Find("Sprite_onload").SendMessage("OnClick");
		}
	}

	public void OnTouchPressed()
	{
	}
	
	public void OnTouchReleased()
	{
	}
	
	/// <summary>
	/// Proxied Touch object.
	/// </summary>
	public class TouchCreator
	{
		private static BindingFlags flag = BindingFlags.NonPublic | BindingFlags.Instance;
		private static Dictionary<string, FieldInfo> fields;
		/// <summary>
		/// Kept boxed as object so SetValue changes this copy rather than a temporary.
		/// </summary>
		private object touch = new Touch ();
		
		static TouchCreator ()
		{
			fields = new Dictionary<string, FieldInfo> ();
			foreach (FieldInfo field in typeof(Touch).GetFields (flag)) {
				fields.Add (field.Name, field);
			}
		}
		
		/// <summary>
		/// The amount of time that has passed since the last state change.
		/// </summary>
		/// <value>
		/// The delta time.
		/// </value>
		public float deltaTime {
			get { return ((Touch)this.touch).deltaTime; }
			set { fields["m_TimeDelta"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// Number of taps for this finger.
		/// </summary>
		/// <value>
		/// The tap count.
		/// </value>
		public int tapCount {
			get { return ((Touch)this.touch).tapCount; }
			set { fields["m_TapCount"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// Describes the phase of the touch (e.g. Began, Moved, Ended).
		/// </summary>
		/// <value>
		/// The phase.
		/// </value>
		public TouchPhase phase {
			get { return ((Touch)this.touch).phase; }
			set { fields["m_Phase"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// Delta position since last change.
		/// </summary>
		/// <value>
		/// The delta position.
		/// </value>
		public Vector2 deltaPosition {
			get { return ((Touch)this.touch).deltaPosition; }
			set { fields["m_PositionDelta"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// The unique index for the touch.
		/// </summary>
		/// <value>
		/// The finger identifier.
		/// </value>
		public int fingerId {
			get { return ((Touch)this.touch).fingerId; }
			set { fields["m_FingerId"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// The least recent position sample of the touch.
		/// </summary>
		/// <value>
		/// The position.
		/// </value>
		public Vector2 position {
			get { return ((Touch)this.touch).position; }
			set { fields["m_Position"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// The raw position used for the sample.
		/// </summary>
		/// <value>
		/// The raw position.
		/// </value>
		public Vector2 rawPosition {
			get { return ((Touch)this.touch).rawPosition; }
			set { fields["m_RawPosition"].SetValue (this.touch, value); }
		}
		
		/// <summary>
		/// Creates the Unity touch object.
		/// </summary>
		/// <returns>
		/// The actual touch object.
		/// </returns>
		public Touch Create ()
		{
			return (Touch)this.touch;
		}
	}
}
