using UnityEngine;

/// <summary>
/// Debug logging.
/// </summary>
public class Log
{
	public static void Debug(string message)
	{
		UnityEngine.Debug.Log(message);
	}
}
