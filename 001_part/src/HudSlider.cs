/// <summary>
/// The HUD's steering slider; ignoreDrag is set while drags must not move it.
/// </summary>
public class HudSlider : UISlider
{
	public bool ignoreDrag;
}
