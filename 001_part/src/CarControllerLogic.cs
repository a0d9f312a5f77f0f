/*
 * Shared driving interface for AI and touch controllers: subclasses write steering, accelerator,
 * brake and nitro values here and may override the respawn hooks, which do nothing in this class.
 */
using UnityEngine;

//Basic driver interface.  implements the basic driving controls only.
public class CarControllerLogic : MonoBehaviour
{
	public CarBaseLogic carBaseLogic;
	
	public float outputSteering;
	public float outputAccelerator;
	public float outputBreak;
	
	public bool UI_controls_Nitro_down = false;
    public bool NitroKeydown = false;
    public bool UI_controls_Break_down = false;
	
	void Awake()
	{
		carBaseLogic = gameObject.GetComponent<CarBaseLogic>();
	}

    #region --- Add For Respawn
    public virtual void SetRespawnNavPoint()
    {
    }

    public virtual void Respawned()
    {
    }
    #endregion
}
