/*
 * Keeps the car number for one road type in step with LineupManager and loads that car's icon
 * texture. Update copies the manager's car number for the current type every frame. SetCarInfo
 * sets the car and type, checks the garage, then loads the icon asynchronously.
 */
using UnityEngine;

public class LineupTrigger : MonoBehaviour {
	public int carNo;
	public LineupManager.roadType type;
	
	public UITexture m_txCarIcon;
	public UISprite m_spGrade;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// A car number set by SetCarInfo is replaced here on the next frame by the manager's value
		// for the same type.
		switch (type) {
		case LineupManager.roadType.ON:
			carNo = LineupManager.instance.onload_carNo;
			break;
		case LineupManager.roadType.OFF:
			carNo = LineupManager.instance.offload_carNo;
			break;
		case LineupManager.roadType.ONRAIN:
			carNo = LineupManager.instance.onload_rain_carNo;
			break;
		case LineupManager.roadType.OFFRAIN:
			carNo = LineupManager.instance.offload_rain_carNo;
			break;
		}
	}
	
	public bool SetCarInfo(int selectCarNo, LineupManager.roadType selectType)
	{
		carNo = selectCarNo;
		type = selectType;
		// If the car is not in the garage, carNo and type are already changed but no texture is
		// loaded.
		if(GarageDataManager.instance.IsExistCar((short)carNo) == false)
		{
			return false;
		}
		// Returns true before the texture arrives; the callback applies it later. Car 12 loads
		// "parts_car_12" from "PartsCar".
		StartCoroutine (AssetBundleManager.instance.LoadTexture("PartsCar", "parts_car_" + carNo.ToString(), (texture) => {
						
			if(m_txCarIcon != null){
				// Each load creates a new material for the icon.
				m_txCarIcon.material = new Material(Shader.Find ("Unlit/Transparent Colored"));
				m_txCarIcon.mainTexture = texture;
				m_txCarIcon.gameObject.SetActive(true);
			}
		}));
		
		return true;
	}
}
