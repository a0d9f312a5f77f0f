/*
 * Steers an AI car away from walls and obstacles. FixedUpdate casts five rays from one unit ahead
 * of the car and stores whether each one hit. Update passes those flags through CheckWall, which
 * picks a +45 or -45 steering modifier and then clears them. Init must run first; until then the
 * transform is null and no rays are cast.
 */
using UnityEngine;

public class WallChecker : MonoBehaviour 
{
	CarControllerAI 	refCarControllerAI;
	Transform			thisCarTrans;
	
	RaycastHit 			leftHit;
	RaycastHit 			leftHit2;
	RaycastHit 			rightHit;
	RaycastHit 			rightHit2;
	RaycastHit 			forwardHit;

	bool left;							// 레이캐스트 충돌 체크용 삼항
	bool left2;							// 레이캐스트 충돌 체크용 삼항
	bool right;							// 레이캐스트 충돌 체크용 삼항
	bool right2;						// 레이캐스트 충돌 체크용 삼항
	bool forward;						// 레이캐스트 충돌 체크용 삼항

	/// <summary>
	/// Each mask is a single-layer bit, and the two are OR-ed together in every raycast.
	/// </summary>
	int wallLayerMask;
	int obstacleMask;

	void Awake()
	{
		wallLayerMask = 1 << LayerMask.NameToLayer("Walls");
		obstacleMask = 1 << LayerMask.NameToLayer("Obstacles");
	}

	public void Init(CarControllerAI aiController)
	{
		refCarControllerAI = aiController;
		thisCarTrans = transform;
	}

	void Start() 
	{

	}
	
	void Update () 
    {
		CheckWall();
	}
	
	void FixedUpdate() 
    {	
		if(thisCarTrans != null)
		{
			Vector3 startPos = thisCarTrans.position + thisCarTrans.forward;
	
			//카트 좌우 정방향 감지 짧은
			left    = Physics.Raycast(startPos, Vector3.Normalize((thisCarTrans.up * -1) + thisCarTrans.right), out leftHit , 3.0f  , wallLayerMask|obstacleMask);
			left2   = Physics.Raycast(startPos, Vector3.Normalize((thisCarTrans.up * -1) + thisCarTrans.right * 3), out leftHit2, 6.0f  , wallLayerMask|obstacleMask);
			right   = Physics.Raycast(startPos, Vector3.Normalize(thisCarTrans.up + thisCarTrans.right)     , out rightHit , 3.0f  , wallLayerMask|obstacleMask);
			right2  = Physics.Raycast(startPos, Vector3.Normalize(thisCarTrans.up + thisCarTrans.right * 3) , out rightHit2, 6.0f  , wallLayerMask|obstacleMask);
			forward = Physics.Raycast(startPos, Vector3.Normalize(thisCarTrans.right), out forwardHit, 6.0f,  wallLayerMask|obstacleMask);
		}
	}
	
	/// <summary>
	/// The branches are checked in order and the first match wins. Example: left and forward hit
	/// while right does not gives +45. If nothing matches, no modifier is sent that frame.
	/// </summary>
	void CheckWall()
	{
		if( left && forward && !right)
		{
			UpdateSteering(45.0f);
		}
		else if(!left && forward && right)
		{
			UpdateSteering(-45.0f);
		}
		else if( !(left && forward && right) && 
			(left && left2) && 
			!right && 
			!right2)
		{
			UpdateSteering(45.0f);
		}
		else if( !(left && forward && right) && 
				!left &&
				!left2 && 
				right && 
				right2 )
		{
			UpdateSteering(-45.0f);
		}
		else if( !(left && forward && right) && 
				(left || left2) && 
				!right && 
				!right2)
		{
			UpdateSteering(45.0f);
		}
		else if( !(left && forward && right) && 
				!left &&
				!left2 && 
				(right || right2))
		{
			UpdateSteering(-45.0f);
		}
		
		// Clearing the flags means an Update with no FixedUpdate before it sees no hits.
		left    = false;
		left2   = false;
		right   = false;
		right2  = false;
		forward = false;
	}

	void UpdateSteering(float value)
	{
		refCarControllerAI.SetSteeringModifier(value, 300f);
	}
}
