using UnityEngine;
using System;

/// <summary>
/// Turns the device back key (Escape) into onBackKeyEvent. The screen on top subscribes while it is shown and
/// unsubscribes when it goes.
/// </summary>
public class BackKeyEventHandler : MonoBehaviour
{
	public delegate void OnBackKeyEvent();

	public event OnBackKeyEvent onBackKeyEvent;

	/// <summary>
	/// Off while a screen must not react to the back key (e.g. during a race start).
	/// </summary>
	public static bool isEnableBackKey = true;

	private static BackKeyEventHandler m_instance;

	public static BackKeyEventHandler instance
	{
		get { return m_instance; }
	}

	void Awake()
	{
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}

	void Update()
	{
		if (isEnableBackKey && Input.GetKeyDown(KeyCode.Escape) && onBackKeyEvent != null)
			onBackKeyEvent();
	}
}
