/*
 * Spawns the race cars and an optional ghost car at child spawn points, then builds the materials
 * they render with. Awake works out how many cars to spawn and finds eight forward and eight
 * reverse spawn transforms. SpawnCars runs as a coroutine and places one car at a time. For each
 * car it loads the mesh bundle and then the metadata bundle, polling a local flag that the load
 * callbacks clear. After the cars, and only in some race modes, it spawns the ghost and gives it
 * its texture. AtlasGameObjectTextures packs every car's skin into one shared material and uses
 * the thisTexture field as its write index.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour
{
	/// <summary>
	/// Slot k holds child "RaceSpawn(k+1)". Race cars index these arrays with startPosition
	/// directly, while the ghost uses ghostPosition - 1.
	/// </summary>
	Transform[] spawnPoints;
	Transform[] reverseSpawnPoints;	
	GameObject carPrefab;
	int totalCars;
	/// <summary>
	/// Write position in the packing array. It goes up by one for each car skin loaded and is set
	/// back to 0 after the atlas material is built.
	/// </summary>
	int thisTexture=0;			
	Material atlasMaterial;
	Texture2D textureAtlas;
	
	void Awake()
	{
		// Example: numOfPlayer 4 and ghostCarNo 7 give totalCars 3. SpawnCars then spawns cars 0
		// to 2, and the ghost takes car id 3.
		totalCars = RaceManager.instance.raceData.numOfPlayer;
		//No need Ghost car to count total car, because ghost is instanciated after that.
		if(RaceManager.instance.raceData.ghostCarNo > 0) totalCars--;
		
		if(GameSettings.instance.carMockupPrefab != null)
			carPrefab=GameSettings.instance.carMockupPrefab;
		
		spawnPoints = new Transform[8];
		reverseSpawnPoints = new Transform[8];
				 
		// Transform.Find returns null for a child that does not exist, so a track with fewer spawn
		// points leaves null slots.
		for(int i=0;i<8;i++){
			spawnPoints[i]=transform.Find("RaceSpawn" + (i+1));
			reverseSpawnPoints[i]=transform.Find("RaceSpawn_Reverse" + (i+1));
		}
	}

	public IEnumerator SpawnCars()
	{
		// The load callbacks capture this flag. It is set true before each load and set false by
		// the completion callback, which releases the wait loop that follows.
		bool isBundleLoading = false;
		
		// i is used as the index into raceCarData, the car id and the race position. Index 0 is
		// the car that the wrongWay and Bluetooth branches treat separately.
		for(int i=0; i<totalCars; i++)
		{
			Transform trInitSpawn;
			int startPosition = RaceManager.instance.raceData.startPosition[i];
			
			if(RaceManager.instance.raceData.isReverseTrack){					
				
				// With wrongWay 1, car 0 faces the opposite way from the others. On a reverse
				// track it starts at a reverse point while the rest use forward points; on a
				// forward track it is the other way round.
				if(RaceManager.instance.raceData.wrongWay == 1){					//자기만 역방향 달린다..
					
					if(i == 0){								
						trInitSpawn = reverseSpawnPoints[startPosition];
					}else{
						trInitSpawn = spawnPoints[startPosition];
					}					
				} else trInitSpawn = reverseSpawnPoints[startPosition];				//정방향
				

			}else{															
				
				if(RaceManager.instance.raceData.wrongWay == 1){

					if(i == 0){
						trInitSpawn = spawnPoints[startPosition];
					}else trInitSpawn = reverseSpawnPoints[startPosition];

				} else trInitSpawn = spawnPoints[startPosition];	
			}
	
			
			// The car is placed at the chosen point's position and rotation, and
			// SetInitRespawnPoint gets the same transform.
			GameObject carGO = Instantiate(carPrefab, trInitSpawn.position, trInitSpawn.rotation) as GameObject;
			CarBaseLogic carBaseLogic =  carGO.GetComponent<CarBaseLogic>();
			carBaseLogic.racePosition = i;
			carBaseLogic.SetCarId(i);
			carBaseLogic.SetInitRespawnPoint(trInitSpawn);
			// Position, id and respawn point are all set before OnGenerated runs.
			carBaseLogic.OnGenerated();		//스폰을 한 직후 호출함
			
			RaceManager.instance.raceData.raceCarData[i].carGO = carGO;
			carGO.name = "Car"+i;
			
			// In a Bluetooth race only car 0 is flagged isMine. The other cars are made kinematic
			// with interpolation and get their sync handler bound to their own nvid.
			if(GameManager.isPlayBlueToothRace)
			{
				CarBlueToothSyncHandler cbtsh =  NGUITools.AddMissingComponent<CarBlueToothSyncHandler>(carGO);
				cbtsh.InitHandler(RaceManager.instance.raceData.raceCarData[i].nvid);
				if(i!=0)
				{
					carGO.rigidbody.isKinematic = true;
					carGO.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
					cbtsh.isMine = false;
				}
				else
				{
					cbtsh.isMine = true;
				}
			}
			
			// The car number as a string is the key for both bundle loads.
			string carName = RaceManager.instance.raceData.raceCarData[i].carNo.ToString();
			
			CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
			
			
			// The mesh has to finish loading before the metadata load starts. The loop checks the
			// flag every 0.01 seconds.
			isBundleLoading = true;
			StartCoroutine(AssetBundleManager.instance.LoadCarMeshData(carName, ( meshTransfrom) => 
			{
				carGenerator.InitialiseCarMeshes(meshTransfrom, () => 
				{ 
					isBundleLoading = false;
				});
			}));
			
			while(isBundleLoading) 
			{
				yield return new WaitForSeconds(0.01f);
			}
			
			isBundleLoading = true;
			StartCoroutine(AssetBundleManager.instance.LoadCarMetaData(carName, (metaData) => 
			{
				carGenerator.InitialiseCarMataData(metaData, () => 
				{ 
					isBundleLoading = false;
				});
			}));
			
			while(isBundleLoading) 
			{
				yield return new WaitForSeconds(0.01f);
			}
		}
		
		// The ghost is considered only in league, in challenge, in the three clan modes and in
		// practice. It also needs ghostPosition above 0 and a valid card for ghostCarNo.
		if(GameManager.isPlayLeague || GameManager.isPlayChallenge || RaceManager.instance.raceData.raceMode == RaceMode.ClanAttack || RaceManager.instance.raceData.raceMode == RaceMode.ClanDefence || RaceManager.instance.raceData.raceMode == RaceMode.ClanRecord || RaceManager.instance.raceData.raceMode == RaceMode.Practice)
		{
			if(RaceManager.instance.raceData.ghostPosition > 0 && GarageDataManager.instance.IsValidCarCard((short)RaceManager.instance.raceData.ghostCarNo))
			{
				// These run in sequence because AtlasGhostCarTextures reads ghostCarGo, which
				// SpawnGhostCars sets.
				yield return StartCoroutine(SpawnGhostCars());	
				yield return StartCoroutine(AtlasGhostCarTextures());
			}
		}
	}
	
	public IEnumerator SpawnGhostCars()
	{
		bool isBundleLoading = false;
		
		// ghostPosition counts from 1 (1 selects spawn slot 0), which is why the check above needs
		// it to be above 0.
		int startPosition = RaceManager.instance.raceData.ghostPosition;
		Transform trInitSpawn;
		if(RaceManager.instance.raceData.isReverseTrack){
			trInitSpawn = reverseSpawnPoints[startPosition - 1];
		}else{
			trInitSpawn = spawnPoints[startPosition - 1];
		}

		GameObject carGO = Instantiate(carPrefab, trInitSpawn.position, trInitSpawn.rotation) as GameObject;
		CarBaseLogic carBaseLogic =  carGO.GetComponent<CarBaseLogic>();
		// The ghost has its logic and body roll disabled and is made kinematic. It is put on layer
		// 13 and tagged GhostCar, and its car id is totalCars, one past the last race car.
		carBaseLogic.enabled = false;
		
		carBaseLogic.racePosition = startPosition;
		carBaseLogic.SetCarId(totalCars);
		carBaseLogic.isGhostPlayer = true;
		
		CarBodyRoll carBodyRoll = carGO.GetComponent<CarBodyRoll>();
		carBodyRoll.enabled = false;
		
		// Only direct children get layer 13; deeper descendants keep their own layer.
		for(int i=0; i<carGO.transform.childCount; i++)
		{
			carGO.transform.GetChild(i).gameObject.layer = 13;
		}
		
		carGO.layer = 13;
		
		carGO.rigidbody.isKinematic = true;
		carGO.tag = "GhostCar";
		
		RaceManager.instance.raceData.ghostCarGo = carGO;
		carGO.name = "GhostCar";
		
		string carName = RaceManager.instance.raceData.ghostCarNo.ToString();
		
		CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
				
		isBundleLoading = true;
		StartCoroutine(AssetBundleManager.instance.LoadCarMeshData(carName, ( meshTransfrom) => 
		{
			carGenerator.InitialiseCarMeshes(meshTransfrom, () => 
			{ 
				isBundleLoading = false;
			});
		}));
			
		while(isBundleLoading) 
		{
			yield return new WaitForSeconds(0.01f);
		}
			
		isBundleLoading = true;
		StartCoroutine(AssetBundleManager.instance.LoadCarMetaData(carName, (metaData) => 
		{
			carGenerator.InitialiseCarMataData(metaData, () => 
			{ 
				isBundleLoading = false;
			});
		}));
			
		while(isBundleLoading) 
		{
			yield return new WaitForSeconds(0.01f);
		}
	}
	
	/// <summary>
	/// Each car's "Skin" texture is loaded in car order and packed into an atlas of at most 1024
	/// with no padding. The last PackTextures argument makes the atlas no longer readable.
	/// </summary>
	public IEnumerator AtlasGameObjectTextures()
	{
		Texture2D[] texturesToPack = new Texture2D[totalCars];
		
		for(int thisCar = 0; thisCar < totalCars; thisCar++)
		{
			// Each load is waited on before the next begins, so the texture order, and so
			// atlasUVs[thisCar], matches the car order.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture(RaceManager.instance.raceData.raceCarData[thisCar].carNo.ToString(),"Skin", ( texture ) => 
			{
				texturesToPack[thisTexture] = texture;
			}));
			
			thisTexture++;
		}
	
		textureAtlas = new Texture2D(1024, 1024);
		Rect[] atlasUVs = textureAtlas.PackTextures (texturesToPack,0,1024,true);
		
		atlasMaterial = new Material(GameSettings.instance.carShader);
		atlasMaterial.mainTexture = textureAtlas;
		atlasMaterial.SetColor("_Color", new Color(128,128,128));	//128
		atlasMaterial.SetColor("_SpecColor", new Color(128,128,128));	//128
		atlasMaterial.SetColor("_ReflectColor", new Color(0,0,0,128));	//128
		
		// Ambient light and shininess come from the CarShader component on the "CarShader" object.
		// The rim and emission values are fixed.
		float ambient	= GameObject.Find("CarShader").GetComponent<CarShader>()._CustomAmbientLight;
		float shiness	= GameObject.Find("CarShader").GetComponent<CarShader>()._Shininess;
		
		atlasMaterial.SetFloat("_CustomAmbientLight", ambient);
		atlasMaterial.SetFloat("_Shininess", shiness);
		atlasMaterial.SetFloat("_RimColor", 0.237f);
		atlasMaterial.SetFloat("_RimPower", 6.3f);
		atlasMaterial.SetFloat("_EmissionLM", 0.0f);
		
		
		// Clearing these references lets UnloadUnusedAssets free the source skins at the end.
		thisTexture=0;
		for(; thisTexture < texturesToPack.Length; thisTexture++)
		{texturesToPack[thisTexture]=null;}
		texturesToPack = null;
		
		for(int thisCar = 0; thisCar < totalCars; thisCar++)
		{
			GameObject carGO = RaceManager.instance.raceData.raceCarData[thisCar].carGO;
			GameObject thisCarBody = carGO.transform.Find("CarBody").gameObject;
			
			thisCarBody.renderer.material = atlasMaterial;
			Vector2[] originalUV = thisCarBody.GetComponent<MeshFilter>().mesh.uv;
			Vector2[] newUV = new Vector2[originalUV.Length];
			
			int thisCarTextureIndex = thisCar;
			float atlasUVsForThisCar_Width = atlasUVs[thisCarTextureIndex].width;
			float atlasUVsForThisCar_Height = atlasUVs[thisCarTextureIndex].height;
			float atlasUVsForThisCar_XOffset = atlasUVs[thisCarTextureIndex].x;
			float atlasUVsForThisCar_YOffset = atlasUVs[thisCarTextureIndex].y;
			
			// Each UV is scaled by the car's atlas rect and moved by its offset. Example: rect x
			// 0.5, y 0, width 0.5, height 0.5 maps (0.2, 0.4) to (0.6, 0.2).
			for(int i = 0; i < originalUV.Length; i++)
			{
				newUV[i] = new Vector2(
					originalUV[i].x * atlasUVsForThisCar_Width + atlasUVsForThisCar_XOffset, 
					originalUV[i].y * atlasUVsForThisCar_Height + atlasUVsForThisCar_YOffset);
			}
			
			thisCarBody.GetComponent<MeshFilter>().sharedMesh.uv = newUV;
			
			CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
			// The front wheels are found by name under the steer pivots, and the rear wheels come
			// from CarGenerator fields. Each wheel is remapped into the same rect as the body.
			for(int wheelNum = 0; wheelNum < 4; wheelNum++)
			{
				Transform thisCarWheel = null;
				switch (wheelNum)
				{
				case 0:
					thisCarWheel = carGenerator.steerPivotLeft.Find("WheelFrontLeft");
					break;
				case 1:
					thisCarWheel = carGenerator.steerPivotRight.Find("WheelFrontRight");
					break;
				case 2:
					thisCarWheel = carGenerator.wheelReerLeft;
					break;
				case 3:
					thisCarWheel = carGenerator.wheelReerRight;
					break;
				}
				
				thisCarWheel.renderer.material = atlasMaterial;
				Vector2[] originalWheelUV = thisCarWheel.GetComponent<MeshFilter>().mesh.uv;
				Vector2[] newWheelUV = new Vector2[originalWheelUV.Length];
				
				for(int i = 0; i < originalWheelUV.Length; i++)
				{
					newWheelUV[i] = new Vector2(
						originalWheelUV[i].x * atlasUVsForThisCar_Width + atlasUVsForThisCar_XOffset, 
						originalWheelUV[i].y * atlasUVsForThisCar_Height + atlasUVsForThisCar_YOffset);
				}
				
				thisCarWheel.GetComponent<MeshFilter>().mesh.uv = newWheelUV;
			}
		}
		
		
		// Unused assets are released and a garbage collection is forced once the atlas has been
		// applied.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// The ghost gets no atlas. Its one skin goes straight into a ghost-shader material on the body
	/// and the four wheels, and the UVs are left as they are.
	/// </summary>
	public IEnumerator AtlasGhostCarTextures()
	{
		Texture2D texturesToPack = new Texture2D(256, 256);
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture(RaceManager.instance.raceData.ghostCarNo.ToString(),"Skin", ( texture ) => 
		{
			// The 256x256 texture made above is replaced by the one that was loaded.
			texturesToPack = texture;
		}));
		
		Shader shader = GameSettings.instance.ghostCarShader;
		
		atlasMaterial = new Material(shader);
		atlasMaterial.mainTexture = texturesToPack;

		// _Color has 0.5 grey with alpha 0.
		atlasMaterial.SetColor("_Color", new Color(0.5f,0.5f,0.5f,0));
		
		float ambient	= GameObject.Find("CarShader").GetComponent<CarShader>()._CustomAmbientLight;
		float shiness	= GameObject.Find("CarShader").GetComponent<CarShader>()._Shininess;
		
		atlasMaterial.SetFloat("_CustomAmbientLight", ambient);
		atlasMaterial.SetFloat("_Shininess", shiness);
		atlasMaterial.SetFloat("_RimColor", 0.237f);
		atlasMaterial.SetFloat("_RimPower", 6.3f);
		atlasMaterial.SetFloat("_EmissionLM", 0.0f);
		
		GameObject carGO = RaceManager.instance.raceData.ghostCarGo;
		GameObject thisCarBody = carGO.transform.Find("CarBody").gameObject;
		thisCarBody.renderer.material = atlasMaterial;
		
		CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
		for(int wheelNum = 0; wheelNum < 4; wheelNum++)
		{
			Transform thisCarWheel = null;
			switch (wheelNum)
			{
			case 0:
				thisCarWheel = carGenerator.steerPivotLeft.Find("WheelFrontLeft");
				break;
			case 1:
				thisCarWheel = carGenerator.steerPivotRight.Find("WheelFrontRight");
				break;
			case 2:
				thisCarWheel = carGenerator.wheelReerLeft;
				break;
			case 3:
				thisCarWheel = carGenerator.wheelReerRight;
				break;
			}
			
			thisCarWheel.renderer.material = atlasMaterial;
		}
		

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
