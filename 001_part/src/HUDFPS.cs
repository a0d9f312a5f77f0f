using UnityEngine;

/// <summary>
/// Averages frames-per-second over updateInterval seconds and colours the label red below 10,
/// yellow below 30, otherwise green.
/// </summary>
public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;

	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private UILabel labelFps;
	
	// Use this for initialization
	private void Start()
	{
		// The component starts disabled, so Update never runs until something enables it.
		enabled = false;
		timeleft = updateInterval;
		labelFps = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	private void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous rate scaled by timeScale; at timeScale 1 and deltaTime
		// 0.02 that adds 50.
		accum += (Time.timeScale/Time.deltaTime);
		++frames;

		if (timeleft <= 0.0)
		{
			// frames is at least 1 here because it was incremented before the interval check.
			float fps = (accum / frames);
			string format = System.String.Format("{0:F2} FPS", fps);

			labelFps.text = format;

			if (fps < 10)
				labelFps.color = Color.red;
			else
				if (fps < 30)
					labelFps.color = Color.yellow;
				else
					labelFps.color = Color.green;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}		
	}
}
