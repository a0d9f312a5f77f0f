using UnityEngine;
using tellalix;
using tellalix.protocol;

/// <summary>
/// One car on the grid: who drives it and its tuning. The tuning comes from the car's level stats
/// (game_car_level_stat_info) and, for a stat the level does not give, from the car table
/// (game_car_info). Grip, acceleration, top speeds and the nitro tank are hundredths; nitro power and
/// top speed, brake, balance, drag and the friction values are thousandths (as CarBaseLogic reads the
/// crew bonuses); mass is millionths; nitro recharge is 0.0000001 per physics step.
/// </summary>
public class RaceCarData
{
	public int carNo;
	public int carLv;
	public string userName;
	public int driverNo;
	public int mechanicNo;
	public string country = string.Empty;
	public NetworkViewID nvid;
	public GameObject carGO;

	/// <summary>
	/// 1: an AI car fires nitro at the start.
	/// </summary>
	public int startNitroRate;

	public float nitroVol;
	public float nitroPower;
	public float nitroSpeed;
	public float nitroCharge;
	public float brakePower;

	public float accelP1, accelP2, accelP3;
	public float speedP1, speedP2, speedP3;
	public float gripP1, gripP2, gripP3;
	public float steer;
	public float balance;

	public float drag;
	public float angularDrag;
	public float mass;
	public Vector3 centerOfMass;
	public float bounciness;
	public float staticFriction;
	public float staticFriction2;
	public float dynamicFriction2;
	public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Average;
	public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Average;

	public float penaltyGrip;
	public float penaltyDynamicFriction;
	public float penaltyRainOnGrip;
	public float penaltyRainOffGrip;
	public float penaltyRainOffDynamicFriction;
	public float penaltyOffroadSpeed3;
	public float edgeRoadGrip;
	public float edgeRoadDynamicFriction2;

	game_car_info carInfo;
	game_car_level_stat_info levelStat;

	/// <param name="nitroPercent">The share of the car's nitro tank it starts with, in percent.</param>
	public RaceCarData(int carNo, game_car_info carInfo, game_car_level_stat_info levelStat, int driverNo, int mechanicNo,
		string userName, int carLv, int startNitroRate, int nitroPercent)
	{
		this.carNo = carNo;
		this.carInfo = carInfo;
		this.levelStat = levelStat;
		this.driverNo = driverNo;
		this.mechanicNo = mechanicNo;
		this.userName = userName;
		this.carLv = carLv;
		this.startNitroRate = startNitroRate;

		gripP1 = Stat(prop.grip1) * 0.01f;
		gripP2 = Stat(prop.grip2) * 0.01f;
		gripP3 = Stat(prop.grip3) * 0.01f;
		accelP1 = Stat(prop.accel1) * 0.01f;
		accelP2 = Stat(prop.accel2) * 0.01f;
		accelP3 = Stat(prop.accel3) * 0.01f;
		speedP1 = Stat(prop.speed1) * 0.01f;
		speedP2 = Stat(prop.speed2) * 0.01f;
		speedP3 = Stat(prop.speed3) * 0.01f;

		nitroVol = Mathf.Min(Stat(prop.nitro) * 0.01f * nitroPercent / 100.0f, 1.0f);
		nitroPower = Stat(prop.nitro_pow) * 0.001f;
		nitroSpeed = Stat(prop.nitro_speed) * 0.001f;
		nitroCharge = Stat(prop.nitro_charge) * 0.0000001f;
		brakePower = Stat(prop.break_power) * 0.001f;

		steer = Stat(prop.steer);
		balance = Stat(prop.balance) * 0.001f;
		drag = Stat(prop.drag) * 0.001f;
		angularDrag = Stat(prop.angular_drag) * 0.001f;
		mass = Stat(prop.mass) * 0.000001f;
		centerOfMass = new Vector3(Stat(prop.com_x) * 0.001f, Stat(prop.com_y) * 0.001f, Stat(prop.com_z) * 0.001f);
		bounciness = Stat(prop.bounciness) * 0.001f;
		staticFriction = Stat(prop.static_friction) * 0.001f;
		staticFriction2 = Stat(prop.static_friction2) * 0.001f;
		dynamicFriction2 = Stat(prop.dynamic_friction2) * 0.001f;

		penaltyGrip = Stat(prop.offroad_grip) * 0.001f;
		penaltyDynamicFriction = Stat(prop.offroad_dynamic_friction2) * 0.001f;
		penaltyRainOnGrip = Stat(prop.onroad_rain_grip) * 0.001f;
		penaltyRainOffGrip = Stat(prop.offroad_rain_grip) * 0.001f;
		penaltyRainOffDynamicFriction = Stat(prop.offroad_rain_dynamic_friction2) * 0.001f;
		penaltyOffroadSpeed3 = Stat(prop.offroad_penalty) * 0.001f;
		edgeRoadGrip = Stat(prop.edgeroad_grip) * 0.001f;
		edgeRoadDynamicFriction2 = Stat(prop.edgeroad_dynamic_friction2) * 0.001f;
	}

	/// <summary>
	/// A stat of the car at its level, else of the car; 0 when neither has it.
	/// </summary>
	int Stat(short key)
	{
		int value = 0;
		if (levelStat != null && levelStat.GetPropTable(key, out value) && value != 0)
			return value;
		if (carInfo != null && carInfo.GetPropTable(key, out value))
			return value;
		return 0;
	}
}
