using UnityEngine;

/// <summary>
/// On a car: the drift angle (between where the car points and where it goes, seen from above) and the
/// body's lean into turns, which the car's balance scales.
/// </summary>
public class CarBodyRoll : MonoBehaviour
{
	/// <summary>
	/// Degrees; positive when the car slides to its right.
	/// </summary>
	[HideInInspector]
	public float drift;

	float balance = 1.0f;
	Transform body;

	public void SetProperties(float balance)
	{
		this.balance = balance;
	}

	void Awake()
	{
		body = transform.Find("CarBody");
	}

	void FixedUpdate()
	{
		Vector3 velocity = rigidbody.velocity;
		velocity.y = 0;
		if (velocity.magnitude < 1.0f)
			drift = 0.0f;
		else
			drift = Utils.GetSignedXZAngle(velocity, transform.right);

		// The body leans against the slide, up to 5 degrees.
		Vector3 lean = body.localEulerAngles;
		lean.x = Mathf.Clamp(-drift * 0.1f * balance, -5.0f, 5.0f);
		body.localEulerAngles = lean;
	}
}
