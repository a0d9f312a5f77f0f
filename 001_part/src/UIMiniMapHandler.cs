using UnityEngine;

/// <summary>
/// Places one marker per linked car on the minimap by mapping its world position between the scene
/// corners onto the map rectangle, and rotates marker 0 to the local player's heading.
/// </summary>
public class UIMiniMapHandler : MonoBehaviour {
	
	// dynamic
	private GameObject minimapGO;
	private Mesh Mesh__MiniMap;
	private Vector2[] uvs;
	private Vector2[] uvs_default_MiniMap;
	private float uvs_MiniMap_Vsize;
	private Transform[] cars;
	
	public GameObject[] marker;
	public Transform[] markerTrans;
	
	private Transform mapCorner_TL;
	private Transform mapCorner_BR;
	
	private Transform sceneCorner_TL;
	private Transform sceneCorner_BR;
	
	private int numOfPlayer;
	private bool localPlayerMarked;
		
	public float mapWidth;
	public float mapHeight;
	
	MiniMapData mapData;
	void Awake()
	{
		mapData = GameObject.Find("MiniMapTexture").GetComponent<MiniMapData>();
	}
	
	// Use this for initialization
	void Start()
	{
		mapData = GameObject.Find("MiniMapTexture").GetComponent<MiniMapData>();
	}
	
	// Update is called once per frame
	void Update()
	{
		// Nothing is linked until LinkCarToMiniMap runs, and cars is null before Initialise.
		if(numOfPlayer == 0)
			return;
		
		float ratioX = 0f;
		float ratioY = 0f;
		for(int i=0; i<numOfPlayer; i++)
		{
			if(marker[i].activeSelf)
			{
				// A destroyed car hides its marker for good, since only active markers are
				// revisited.
				if(cars[i]==null)
				{
					marker[i].SetActive(false);
					continue;
				}
				
				// Calculate Ratio
				if(mapData.MarkerBasis == Vector3.right)
				{
					ratioX = (cars[i].position.x - sceneCorner_TL.position.x)/(sceneCorner_BR.position.x - sceneCorner_TL.position.x);
					ratioY = (cars[i].position.z - sceneCorner_TL.position.z)/(sceneCorner_BR.position.z - sceneCorner_TL.position.z);
				}
				else
				{
					ratioX = (cars[i].position.z - sceneCorner_TL.position.z)/(sceneCorner_BR.position.z - sceneCorner_TL.position.z);
					ratioY = (cars[i].position.x - sceneCorner_TL.position.x)/(sceneCorner_BR.position.x - sceneCorner_TL.position.x);
				}
				
				Vector3 tempPosition = markerTrans[i].localPosition;
				// Ratio 0 lands at +mapWidth/2 and ratio 1 at -mapWidth/2, so the map's x runs
				// opposite to the scene axis; with mapWidth 200 and ratioX 0.25 the marker sits at
				// x = 50.
				tempPosition.x = +mapWidth*0.5f-ratioX*mapWidth;
				tempPosition.y = -mapHeight*0.5f+ratioY*mapHeight;
				markerTrans[i].localPosition = tempPosition;
			}
		}
		
		// Update Direction Angle
		if(marker[0].activeSelf)
		{
			// Heading is the angle of the car's flattened right vector from world +X, 0 to 180
			// degrees; the next test extends it to a full circle when that vector leans toward +Z.
			float angle = Vector3.Angle(Vector3.Scale(cars[0].right,new Vector3(1,0,1)),new Vector3(1,0,0));
			if(Vector3.Angle(Vector3.Scale(cars[0].right,new Vector3(1,0,1)),new Vector3(0,0,1))<90)
				angle = 360-angle;
			angle = 180-angle;
			
			float mOrientation = mapData.MarkerDirectionAngle;
			
			Vector3 tempEulerAngle = markerTrans[0].localEulerAngles;
			tempEulerAngle.z = -angle+mOrientation;
			markerTrans[0].localEulerAngles = tempEulerAngle;
		}
	}
	
	/// <summary>
	/// 
	/// </summary>
	/// <param name='map'>
	/// If this is part of a tournament mode, the actual map number is used to retrieve the minimap for the track. 
	/// This is because the tourament decks include the career tracks first, so need to increase the map indexes to look up 
	/// the correct minimap to use.
	/// </param>
	public void Initialise(int map)
	{
		//if the map is one of the tournament maps (e.g. above the final career one)
		//get the correct career map number to load the correct minimap object
		if(map > 5){
			switch (map) {
			case 6:
				map = 7;
				break;
			case 7:
				map = 8;
				break;
			case 8:
				map = 9;
				break;
			case 9:
				map = 10;
				break;
			case 10:
				map = 13;
				break;
			case 11:
				map = 12;
				break;

			case 12:
				map = 14;
				break;
			case 13:
				map = 15;
				break;
			case 14:
				map = 16;
				break;
			case 15:
				map = 19;
				break;
			case 16:
				map = 20;
				break;
			case 17:
				map = 21;
				break;
			case 18:
				map = 22;
				break;
			case 19:
				map = 11;
				break;
			}
		}
		
		UITexture miniMap = GameObject.Find("MiniMapTexture").GetComponent<UITexture>();
		
		UITexture map2D = transform.Find("Map").GetComponent<UITexture>();
		map2D.mainTexture =  miniMap.mainTexture;
		
		mapCorner_TL = transform.Find("UI_hud_MiniMap_ExtentsTopLeft");
		mapCorner_BR = transform.Find("UI_hud_MiniMap_ExtentsBottomRight");		
		
		sceneCorner_TL=GameObject.Find("SceneTopLeft").transform;
		sceneCorner_BR=GameObject.Find("SceneBottomRight").transform;
		
		int numOfHumanPlayers = RaceManager.instance.raceData.numOfPlayer;
		int numOfGhostCars = RaceManager.instance.raceData.ghostCarNo != 0 ? 1 : 0;
	
		int count = numOfHumanPlayers + numOfGhostCars;
		// Sized for human players plus at most one ghost car; linking more cars than this
		// overflows the array.
		cars = new Transform[count];
		
		// Assumes the marker array holds at least eight entries.
		for(int i=0; i<8; i++)
			marker[i].SetActive(false);
		
		localPlayerMarked = false;
		
		float mOrientation = mapData.MarkerMapOrientation;
		if(mOrientation != 0)
		{
			transform.Find("UI_hud_MiniMap_MarkerMapOrientation").Rotate(Vector3.forward*mOrientation);
		}
		
		// Width and height come from local positions of the corner objects, so they match the
		// markers' local offsets; mapHeight is negative when the bottom-right corner is below the
		// top-left.
		mapWidth = mapCorner_BR.localPosition.x - mapCorner_TL.localPosition.x;
		mapHeight = mapCorner_BR.localPosition.y - mapCorner_TL.localPosition.y;
	}

	/// <summary>
	/// Slot 0 is reserved for the local player. Other cars take slot numOfPlayer if the local
	/// player is already linked, otherwise numOfPlayer+1 to leave slot 0 free; the car argument is
	/// not used.
	/// </summary>
	public void LinkCarToMiniMap(int car, Transform tf, bool localPlayer)
	{
		if(localPlayer)
		{
			cars[0] = tf;
			marker[0].SetActive(true);
			localPlayerMarked = true;
		}
		else
		{
			if(localPlayerMarked)
			{
				cars[numOfPlayer] = tf;
				marker[numOfPlayer].SetActive(true);
			}
			else
			{
				cars[numOfPlayer+1] = tf;
				marker[numOfPlayer+1].SetActive(true);
			}
		}
		
		numOfPlayer++;
	}
}
