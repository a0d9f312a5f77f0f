using UnityEngine;

/// <summary>
/// Pauses and resumes the race: game time stops, the sound pauses and the HUD shows its pause menu.
/// </summary>
public class GlobalEventController
{
	public static bool isGamePaused = false;

	/// <summary>
	/// A repeated call with the same state does nothing, so a pause that echoes back (Bluetooth) ends.
	/// </summary>
	public static void PauseGame(bool pause)
	{
		if (isGamePaused == pause)
			return;
		isGamePaused = pause;
		Time.timeScale = pause ? 0.0f : 1.0f;
		AudioListener.pause = pause;

		GameUIHandler ui = Object.FindObjectOfType<GameUIHandler>();
		if (ui == null)
			return;
		if (pause)
			ui.PauseUI();
		else
			ui.UnpauseUI();
	}
}
