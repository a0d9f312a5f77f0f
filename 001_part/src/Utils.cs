using UnityEngine;

/// <summary>
/// Maths and text helpers of the race.
/// </summary>
public class Utils
{
	/// <summary>
	/// The angle in degrees from "from" to "to" seen from above (y left out): positive when "to" is turned
	/// clockwise (to the right) of "from", from -180 to 180.
	/// </summary>
	public static float GetSignedXZAngle(Vector3 to, Vector3 from)
	{
		Vector3 a = new Vector3(from.x, 0, from.z);
		Vector3 b = new Vector3(to.x, 0, to.z);
		return Mathf.Atan2(Vector3.Cross(a, b).y, Vector3.Dot(a, b)) * Mathf.Rad2Deg;
	}

	/// <summary>
	/// Seconds as minutes:seconds:hundredths, e.g. 125.37 gives "02:05:37".
	/// </summary>
	public static string ReturnTimeFloatAsFormattedString(float time)
	{
		int minute = Mathf.FloorToInt(time / 60);
		int seconds = Mathf.FloorToInt(time % 60);
		int fraction = Mathf.FloorToInt((time * 100) % 100);
		return string.Format("{0}:{1}:{2}", minute.ToString("00"), seconds.ToString("00"), fraction.ToString("00"));
	}
}
