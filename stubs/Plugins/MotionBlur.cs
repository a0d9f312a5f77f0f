// Stands in for the Standard Assets MotionBlur image effect: it keeps its settings, nothing is rendered.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public Shader shader;
	public float blurAmount = 0.8f;
	public bool extraBlur = false;
}
