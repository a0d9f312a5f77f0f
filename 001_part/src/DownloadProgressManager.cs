using UnityEngine;

/// <summary>
/// The progress display of the boot's downloads ("/UI/Camera/Panel/DownloadProgress"): the current file's
/// progress, the file count, and a state line with tips while the first download runs.
/// </summary>
public class DownloadProgressManager : MonoBehaviour
{
	public UILabel labelProgress;
	public UILabel labelCount;
	public UILabel labelState;

	public void ShowInitialLoadingProgress(float progress)
	{
		labelProgress.text = string.Format("{0}%", Mathf.RoundToInt(progress * 100f));
	}

	public void ShowAssetBundleCntProgress(int index, int count)
	{
		labelCount.text = string.Format("{0}/{1}", index, count);
	}

	public void StopShowInitialLoadingTips()
	{
		labelState.text = string.Empty;
	}

	/// <summary>
	/// The state line: what the boot is doing now.
	/// </summary>
	public void ShowState(string text)
	{
		labelState.text = text;
	}
}
