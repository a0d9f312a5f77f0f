using UnityEngine;

/// <summary>
/// The game's named colours.
/// </summary>
public class ColorManager
{
	public static Color color_2 = new Color(0.5f, 0.8f, 1.0f);
	public static Color color_5 = new Color(1.0f, 0.85f, 0.2f);
	public static Color color_7 = new Color(0.6f, 0.6f, 0.6f);
}
