using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The track's AI paths, on the race scene's "AIManager" object: the waypoints under its
/// "FastWaypoints" and "SlowWaypoints" children, in child order. The fast path runs the normal way
/// round, the slow one the reverse way. Kept in statics for the cars' AI.
/// </summary>
public class AIManager : MonoBehaviour
{
	public static Transform[] fastWaypoints = new Transform[0];
	public static Transform[] slowWaypoints = new Transform[0];
	/// <summary>
	/// The number of points that both paths have.
	/// </summary>
	public static int totalNavPoints;

	void Awake()
	{
		fastWaypoints = Children(transform.Find("FastWaypoints"));
		slowWaypoints = Children(transform.Find("SlowWaypoints"));
		totalNavPoints = Mathf.Min(fastWaypoints.Length, slowWaypoints.Length);
	}

	/// <summary>
	/// The track goes with its race: no path is left for the next one.
	/// </summary>
	void OnDestroy()
	{
		fastWaypoints = new Transform[0];
		slowWaypoints = new Transform[0];
		totalNavPoints = 0;
	}

	static Transform[] Children(Transform parent)
	{
		List<Transform> points = new List<Transform>();
		foreach (Transform child in parent)
			points.Add(child);
		return points.ToArray();
	}
}
