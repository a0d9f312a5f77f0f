/*
 * Loads game assets from the built-in Resources folders and from versioned asset bundles, and
 * manages downloading and caching of those bundles. It exposes the progress of each download to
 * the UI. The bundle list from BundleData.GetBundleList must be fetched by DownloadAssetBundle
 * before the bundle-based loaders can find a version; until then GetLastetVersion returns 0 and
 * those loaders take their error path. Most bundle loaders share one pendingReq gate, so only one
 * runs its version lookup and bundle fetch at a time. Fetched bundles flagged "cache" are kept in
 * dictAssetBundleRefs under their URL plus version, so later loads reuse them instead of fetching
 * again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour {
	
	/// <summary>
	/// Replacement car numbers that the car loaders substitute for 4291 or 4231, depending on
	/// AuthConnector's country code.
	/// </summary>
	private const int kiaK2CarNo = 4292;
	private const int kiaK3CarNoCn = 4232;
	private const int kiaK3CarNoWest = 4233;
	
	/// <summary>
	/// Set by the first Awake to run; any later instance destroys its own GameObject.
	/// </summary>
	public static AssetBundleManager m_instance;
	
	public bool LocalLoad = false;

	private string PlatformDir;

	/// <summary>
	/// Progress (0 to 1) of the WWW request in flight, reset to 0 after each request; polled by
	/// UpdateInitialLoadingValue and the progress property.
	/// </summary>
	private float mProgress = 0f;
	/// <summary>
	/// The "length" entry of the track bundle being loaded by ReloadAssetBundle, or 0 for any other
	/// bundle.
	/// </summary>
	private long mTrackLength = 0L;
	/// <summary>
	/// Counts tracks DownloadTrackList has finished; reset to 0 when a new list starts.
	/// </summary>
	private int mTrackDownloadCompleteCount = 0;
	/// <summary>
	/// Checked by DownloadTrackList on each poll so a caller can end the track download loop early.
	/// </summary>
	private bool mRequestingStopTrackDownload = false;
	/// <summary>
	/// Bundles kept in memory, keyed by full bundle URL followed by the version digits, as built in
	/// GetAssetBundle and SaveAssetBundleRef.
	/// </summary>
	private Dictionary<string, AssetBundleRef> dictAssetBundleRefs;
	
	/// <summary>
	/// One cached bundle with the URL and version it came from; SaveAssetBundleRef sets assetBundle
	/// after constructing it.
	/// </summary>
	private class AssetBundleRef {
		public AssetBundle assetBundle = null;
		public int version;
		public string url;
		public AssetBundleRef(string cdnURL, int ver) {
			url = cdnURL;
			version = ver;
		}
	};
	
	/// <summary>
	/// Names added when a bundle-based load starts and removed when it finishes, so it lists loads
	/// still in flight.
	/// </summary>
	public List<string> loadAssetList = new List<string>();
	public List<int> loadAssetIDList = new List<int>();

	/// <summary>
	/// Parsed bundle list, keyed by "&lt;name&gt;.unity3d"; each value is a dictionary with entries
	/// such as "ver", "cache", "crc", "length" and "InitDownload".
	/// </summary>
	private Dictionary<string, object> bundleVersionList;
	/// <summary>
	/// Entries from bundleVersionList that passed the InitDownload check but whose version is not
	/// yet in the disk cache.
	/// </summary>
	private Dictionary<string, object> downloadList;

	/// <summary>
	/// Keys of downloadList in a fixed order, so StartBundleDownload can resume from an index after
	/// a failed download.
	/// </summary>
	private string[] progressList;
	private int m_numOfPendingRequest = 0;
	/// <summary>
	/// Gate shared by the bundle loaders: each waits frame by frame until it is false, sets it, and
	/// clears it once its bundle fetch returns.
	/// </summary>
	private bool pendingReq = false;
	
	// for gacha background texture
	private Dictionary<string, Texture2D> gachaBGDic = new Dictionary<string, Texture2D>();
	
	/// <summary>
	/// Keeps a single instance alive across scene loads; LocalLoad is forced to false after
	/// OnAwake, overriding any value set in the Inspector.
	/// </summary>
	private void Awake() {
		if (m_instance == null) {
			m_instance = this;
			DontDestroyOnLoad(gameObject);
			OnAwake();
			LocalLoad = false;
			PlatformDir = "Android";
		} else {
			Destroy(gameObject);
		}
	}
	
	private void Start() {
		if (m_instance == this) {
			OnStart();
		}
	}
	
	public static AssetBundleManager instance {
		get { return m_instance; }
	}

	/// <summary>
	/// Opens the pendingReq gate and zeroes the request count, letting any loader waiting on the
	/// gate proceed on its next frame.
	/// </summary>
	public void resetPendingReq() {
		pendingReq = false;
		m_numOfPendingRequest = 0;
	}
	
	public float progress {
		get { return mProgress; }
	}

	public long trackLength {
		get { return mTrackLength; }
	}

	public int trackDownloadCompleteCount {
		get { return mTrackDownloadCompleteCount; }
	}

	public bool requestingStopTrackDownload {
		get { return mRequestingStopTrackDownload; }
		set { mRequestingStopTrackDownload = value; }
	}
	
	public int numOfPendingRequest {
		get { return m_numOfPendingRequest; }
	}

	private void OnAwake() {
		dictAssetBundleRefs = new Dictionary<string, AssetBundleRef>();
	}
	
	private void OnStart() {
	
	}

	/// <summary>
	/// Waits, checking at each end of frame, for Resources.UnloadUnusedAssets to finish before
	/// forcing a garbage collection.
	/// </summary>
	public IEnumerator UnloadUnusedAsset()
	{
		AsyncOperation op = Resources.UnloadUnusedAssets();
				
		while(!op.isDone)
		{		
			yield return new WaitForEndOfFrame();
		}
		
		System.GC.Collect();
	}

	/// <summary>
	/// Loads synchronously from "prefabs/&lt;bundleName&gt;/&lt;assetName&gt;" and finishes in the
	/// first step; result receives null if no asset of type T is at that path.
	/// </summary>
	public IEnumerator LoadPrefab<T>(string bundleName, string assetName, Action<T> result) where  T : UnityEngine.Object {
		
		result(Resources.Load<T>("prefabs/" + bundleName + "/" + assetName));
		
		
		yield break;
	}
	
	public IEnumerator LoadCarMeshData(string bundleName, Action<Transform> result) {
		// int.Parse throws on a name that is not a number, so bundleName must be a car number
		// here.
		int carNoTemp = int.Parse(bundleName);
		
		// Numbers ending in 2 fold onto the one ending in 1 before the country check; for example
		// "4292" becomes 4291, which the switch turns back into 4292 for "CN" and leaves as 4291
		// elsewhere.
		if(carNoTemp % 10 == 2)
			carNoTemp -= 1;
				
		string countryCode = AuthConnector.instance.CountryCode;
		switch(carNoTemp)
		{
			case 4291:
				if(countryCode == "CN")
					carNoTemp = kiaK2CarNo;
				break;
			// 4231 becomes 4232 for CN. It becomes 4233 for any country other than KR and JP when
			// GameManager.cylarixCountryGroup is not 1. Otherwise it stays 4231.
			case 4231:
				if(countryCode == "CN")
					carNoTemp = kiaK3CarNoCn;
				else if(countryCode != "KR" && countryCode != "JP" && GameManager.cylarixCountryGroup != 1)
					carNoTemp = kiaK3CarNoWest;
				break;
			default:
				break;
		}
		
		bundleName = carNoTemp.ToString();
		
		// The model is the "Model" object under "Car/<number>" in Resources, looked up with the
		// remapped number.
		result(Resources.Load<GameObject>("Car/" + bundleName + "/Model").transform);
		
		yield break;
	}

	/// <summary>
	/// Applies the same car-number remapping as LoadCarMeshData, then returns the CarPrefabData
	/// component of the "Data" object under that car's Resources folder.
	/// </summary>
	public IEnumerator LoadCarMetaData(string bundleName, Action<CarPrefabData> result) {
		int carNoTemp = int.Parse(bundleName);
		
		if(carNoTemp % 10 == 2)
			carNoTemp -= 1;
				
		string countryCode = AuthConnector.instance.CountryCode;
		switch(carNoTemp)
		{
			case 4291:
				if(countryCode == "CN")
					carNoTemp = kiaK2CarNo;
				break;
			case 4231:
				if(countryCode == "CN")
					carNoTemp = kiaK3CarNoCn;
				else if(countryCode != "KR" && countryCode != "JP" && GameManager.cylarixCountryGroup != 1)
					carNoTemp = kiaK3CarNoWest;
				break;
			default:
				break;
		}
		
		bundleName = carNoTemp.ToString();
		
		result(Resources.Load<GameObject>("Car/" + bundleName + "/Data").GetComponent<CarPrefabData>());
		
		yield break;
	}

	/// <summary>
	/// Selects how to load by bundleName: car icons and part images by remapped car number from
	/// Resources, track thumbnails and crew icons from asset bundles, and any other name as a car
	/// folder or a plain Resources path.
	/// </summary>
	public IEnumerator LoadTexture(string bundleName, string resourceName, Action<Texture2D> result) {
		string countryCode = AuthConnector.instance.CountryCode;
		string path = string.Empty;
		
		if (bundleName == "CarIcon") {
			int carNoTemp = int.Parse(resourceName);
			
			if(carNoTemp % 10 == 2)
				carNoTemp -= 1;
				
			switch(carNoTemp)
			{
				case 4291:
					if(countryCode == "CN")
						carNoTemp = kiaK2CarNo;
					break;
				case 4231:
					if(countryCode == "CN")
						carNoTemp = kiaK3CarNoCn;
					else if(countryCode != "KR" && countryCode != "JP" && GameManager.cylarixCountryGroup != 1)
						carNoTemp = kiaK3CarNoWest;
					break;
				default:
					break;
			}
			
			resourceName = carNoTemp.ToString();
			
			path = bundleName + "/" + resourceName;
			
			result(Resources.Load<Texture2D>(path));
			
			yield break;
		} 
		else if(bundleName == "PartsCar") {
			
			// Drops the first 10 characters, the length of the "parts_car_" prefix rebuilt below,
			// leaving the car number; for example "parts_car_4232" yields 4232, which becomes 4231
			// before the country check.
			string subString = resourceName.Substring(10);
			
			int carNoTemp = int.Parse(subString);
			
			if(carNoTemp % 10 == 2)
				carNoTemp -= 1;
				
			switch(carNoTemp)
			{
				case 4291:
					if(countryCode == "CN")
						carNoTemp = kiaK2CarNo;
					break;
				case 4231:
					if(countryCode == "CN")
						carNoTemp = kiaK3CarNoCn;
					else if(countryCode != "KR" && countryCode != "JP" && GameManager.cylarixCountryGroup != 1)
						carNoTemp = kiaK3CarNoWest;
					break;
				default:
					break;
			}
			
			resourceName = "parts_car_" + carNoTemp.ToString();
			
			path = bundleName + "/" + resourceName;
			
			result(Resources.Load<Texture2D>(path));
			
			yield break;
		}
		else if (bundleName == "TrackThumbnail" || bundleName == "CrewIcon") {
			// The gate must be clear before this load takes it; the counter and loadAssetList
			// record the request while it runs.
			while(pendingReq == true) {
				yield return null;
			}

			pendingReq = true;
			m_numOfPendingRequest++;

			loadAssetList.Add(resourceName);
			
			// A version of 0 means the bundle is not in the list, which goes straight to the error
			// report below.
			int version = GetLastetVersion(bundleName + ".unity3d");
			if (version > 0) {
				AssetBundle assetBundle = null;
				yield return StartCoroutine(GetAssetBundle(bundleName, version, (bundle) => {
					assetBundle = bundle;
				}));
				
				if (assetBundle != null) {
					AssetBundleRequest abr = assetBundle.LoadAsync(resourceName, typeof(Texture2D));
					yield return abr;
					
					Texture2D loaded = abr.asset as Texture2D;
					m_numOfPendingRequest--;
					
					loadAssetList.Remove(resourceName);
					
					if (loaded != null) {
						result(loaded);
						
						// Unload(false) frees a non-cacheable bundle while leaving the texture
						// just handed to result usable.
						if (!Cacheable(bundleName + ".unity3d"))
							assetBundle.Unload(false);
						
						pendingReq = false;
						
						yield break;
					} else {
						// A bundle without the named texture falls through to the same error
						// report as a missing bundle.
						pendingReq = false;
					}
				}
				
			}
			
			pendingReq = false;
			GameManager.instance.OnAssetBundleLoadError(bundleName, resourceName);
			
			// Zeroes the count instead of decrementing it, so any other outstanding requests are
			// no longer counted either.
			m_numOfPendingRequest = 0;
		}
		else {	// car
			int carNoTemp = 0;
			// A numeric bundleName is a car folder; any other name is loaded directly as
			// "<bundleName>/<resourceName>" from Resources.
			if(int.TryParse(bundleName, out carNoTemp))
			{
				if(GameSettings.instance.testBedLaunched)
				{
					if(carNoTemp % 10 == 2)
						carNoTemp -= 1;
				}
				else
				{
					// Outside the test bed, only numbers accepted by IsValidCarCard fold from
					// ending in 2 to ending in 1.
					if (GarageDataManager.instance.IsValidCarCard((short)carNoTemp))
					{
						if(carNoTemp % 10 == 2)
							carNoTemp -= 1;
					}
				}
			
				bundleName = carNoTemp.ToString();

				short carNo = 0;
				short.TryParse(bundleName, out carNo);
				
				// In the test bed a texture is loaded only for numbers ending in 1; elsewhere only
				// cars in DataManager's allCarList are loaded.
				if(GameSettings.instance.testBedLaunched)
				{
					if(carNo % 10 == 1)
					{
						switch(carNo)
						{
							case 4291:
								if(countryCode == "CN")
									bundleName = kiaK2CarNo.ToString();
								break;
							case 4231:
								if(countryCode == "CN")
									bundleName = kiaK3CarNoCn.ToString();
								else if(countryCode != "KR" && countryCode != "JP" && GameManager.cylarixCountryGroup != 1)
									bundleName = kiaK3CarNoWest.ToString();
								break;
							default:
								break;
						}
											
						path = "Car/" + bundleName + "/" + resourceName;
						result(Resources.Load<Texture2D>(path));
					
						
						yield break;
						
					}
				}
				else if (DataManager.instance.allCarList.Contains(carNo))
				{
						switch(carNo)
						{
							case 4291:
								if(countryCode == "CN")
									bundleName = kiaK2CarNo.ToString();
								break;
							case 4231:
								if(countryCode == "CN")
									bundleName = kiaK3CarNoCn.ToString();
								else if(countryCode != "KR" && countryCode != "JP" && GameManager.cylarixCountryGroup != 1)
									bundleName = kiaK3CarNoWest.ToString();
								break;
							default:
								break;
						}
				
						path = "Car/" + bundleName + "/" + resourceName;
						result(Resources.Load<Texture2D>(path));
					
						
						yield break;
				}
			}
			else
			{
				path = bundleName + "/" + resourceName;
				result(Resources.Load<Texture2D>(path));				
				yield break;
			}
		
		yield break;
		}
	}

	
	/// <summary>
	/// Keeps each downloaded gacha background in gachaBGDic by URL, so a URL already holding a
	/// texture is answered without a download or the pendingReq wait.
	/// </summary>
	public IEnumerator LoadGachaTexture(string url, Action<Texture2D> result) {
		if(gachaBGDic.ContainsKey(url) == true && gachaBGDic[url] != null) {
			// dic에 존재
			Texture2D loaded = gachaBGDic[url];
			result(loaded);
			
			yield return null;
		}
		else {
			// dic에 없음. 다운로드
			while(pendingReq == true) {
				yield return null;
			}
			pendingReq = true;
			m_numOfPendingRequest++;
			
			

			WWW www = new WWW(url);
			
			yield return www;

			Texture2D loaded = www.texture;
			m_numOfPendingRequest--;
			pendingReq = false;

			if(!string.IsNullOrEmpty(www.error))
				loaded = null;

			result (loaded);
			
			// A null result is stored as well; because the lookup above requires a non-null entry,
			// the next call for that URL downloads again.
			if(gachaBGDic.ContainsKey(url) == true)
				gachaBGDic[url] = loaded;
			else
				gachaBGDic.Add(url, loaded);
			
			
			yield return null;
		}
	}
	
	
	/// <summary>
	/// Loads a text asset synchronously from a bundle and hands back its text, or an empty string
	/// when the bundle cannot be fetched.
	/// </summary>
	public IEnumerator LoadLanguageText(string bundleName, string fileName, Action<string> result) {
		while(pendingReq == true) {
			yield return null;
		}

		pendingReq = true;
		m_numOfPendingRequest++;
		
		loadAssetList.Add(bundleName);

		int version = GetLastetVersion(bundleName + ".unity3d");
		if (version > 0) {
			AssetBundle assetBundle = null;
			yield return StartCoroutine(GetAssetBundle(bundleName, version, (bundle) => {
				assetBundle = bundle;
			}));
			// The gate opens as soon as the bundle fetch returns, before the text is read.
			pendingReq = false;
			
			if (assetBundle != null) {
				m_numOfPendingRequest--;
				
				loadAssetList.Remove(bundleName);
				
				TextAsset languageText = assetBundle.Load(fileName, typeof(TextAsset)) as TextAsset;
				
				result(languageText.text);
				
				if (!Cacheable(bundleName + ".unity3d"))
					assetBundle.Unload(false);
				
				yield break;
			}
		
			m_numOfPendingRequest--;
			
			loadAssetList.Remove(bundleName);
			
			// A failed bundle load reaches here; a missing version (0) gets the same empty result below.
			result(string.Empty);
		} else {
			pendingReq = false;
			result(string.Empty);
		}
	}
	
	/// <summary>
	/// Loads one texture asynchronously from a bundle; a missing version, failed fetch or missing
	/// asset all end in GameManager's load-error handler.
	/// </summary>
	public IEnumerator LoadAtlasTexture(string bundleName, string resourceName, Action<Texture2D> result) {
		// Waits for pendingReq like the other bundle loaders, so it cannot release another load's flag.
		while(pendingReq == true) {
			yield return null;
		}
		pendingReq = true;
		m_numOfPendingRequest++;

		loadAssetList.Add(resourceName);

		int version = GetLastetVersion(bundleName + ".unity3d");
		if (version > 0) {
			AssetBundle assetBundle = null;
			yield return StartCoroutine(GetAssetBundle(bundleName, version, (bundle) => {
				assetBundle = bundle;
			}));
			// Releasing the gate here lets the next waiting loader start while this one's
			// LoadAsync is still running.
			pendingReq = false;
			
			if (assetBundle != null) {
				AssetBundleRequest abr = assetBundle.LoadAsync(resourceName, typeof(Texture2D));
				yield return abr;
				
				Texture2D loaded = abr.asset as Texture2D;
				m_numOfPendingRequest--;
				
				loadAssetList.Remove(resourceName);
				
				if (loaded != null) {
					result(loaded);
					
					if (!Cacheable(bundleName + ".unity3d"))
						assetBundle.Unload(false);
					
					yield break;
				}
			}
		}
		
		pendingReq = false;
		GameManager.instance.OnAssetBundleLoadError(bundleName, resourceName);
		
		m_numOfPendingRequest = 0;
	}
	
	/// <summary>
	/// Returns every AudioClip under the Resources folder named bundleName, synchronously.
	/// </summary>
	public IEnumerator LoadSoundEffect(string bundleName, Action<UnityEngine.Object[]> result) {
	
		result(Resources.LoadAll<AudioClip>(bundleName));
		yield break;
	}
	
	/// <summary>
	/// Follows the same gate, version lookup and unload steps as LoadAtlasTexture, but loads an
	/// AudioClip.
	/// </summary>
	public IEnumerator LoadAudio(string bundleName, string resourceName, Action<AudioClip> result) {
		while(pendingReq == true) {
			yield return null;
		}

		pendingReq = true;
		m_numOfPendingRequest++;

		loadAssetList.Add(resourceName);

		int version = GetLastetVersion(bundleName + ".unity3d");
		if (version > 0) {
			AssetBundle assetBundle = null;
			yield return StartCoroutine(GetAssetBundle(bundleName, version, (bundle) => {
				assetBundle = bundle;
			}));
			pendingReq = false;
			
			if (assetBundle != null) {
				AssetBundleRequest abr = assetBundle.LoadAsync(resourceName, typeof(AudioClip));
				yield return abr;
				
				AudioClip loaded = abr.asset as AudioClip;
				m_numOfPendingRequest--;
				
				loadAssetList.Remove(resourceName);
				
				if (loaded != null) {
					result(loaded);
					
					if (!Cacheable(bundleName + ".unity3d"))
						assetBundle.Unload(false);
					
					yield break;
				}
			}
		}
		
		pendingReq = false;
		GameManager.instance.OnAssetBundleLoadError(bundleName, resourceName);
		
		m_numOfPendingRequest = 0;	
	}
	
	/// <summary>
	/// Hands back the whole bundle and never unloads it, so the caller decides when to release it;
	/// a failed fetch shows the retry popup and passes null.
	/// </summary>
	public IEnumerator LoadTrack(string bundleName, Action<AssetBundle> result) {
		while(pendingReq == true) {
			yield return null;
		}
		loadAssetList.Add(bundleName);

		pendingReq = true;
		m_numOfPendingRequest++;
		
		int version = GetLastetVersion(bundleName + ".unity3d");
		if (version > 0) {
			AssetBundle assetBundle = null;
			yield return StartCoroutine(GetAssetBundle(bundleName, version, (bundle) => {
				assetBundle = bundle;
			}));
			pendingReq = false;
			
			if (assetBundle != null) {
				m_numOfPendingRequest--;
				
				loadAssetList.Remove(bundleName);
				
				result(assetBundle);
				yield break;
			}
			else{
				m_numOfPendingRequest--;
				
				loadAssetList.Remove(bundleName);
				
				RequestErrorHandler.instance.ShowAssetBundleRetryPopup("ERROR_TRACK_DOWN_FAIL");
				
				result(null);
				yield break;
			}
		}

		// A missing version reports the load error without calling result.
		pendingReq = false;
		GameManager.instance.OnAssetBundleLoadError(bundleName, "Track");
		
		m_numOfPendingRequest = 0;
		loadAssetList.Remove(bundleName);
	}

	/// <summary>
	/// GetUrl only prefixes the asset URL, so GetUrl(name) + ".unity3d" matches the GetUrl(name +
	/// ".unity3d") used by ReloadAssetBundle; for "CrewIcon" at version 3 the key ends in
	/// "CrewIcon.unity3d3".
	/// </summary>
	IEnumerator GetAssetBundle(string bundleName, int version, Action<AssetBundle> result) {
		string url = GetUrl(bundleName) + ".unity3d";
		string keyName = url + version.ToString();
		
		AssetBundleRef abRef;
		if (dictAssetBundleRefs.TryGetValue(keyName, out abRef)) {
			result(abRef.assetBundle);
		}
		else {
			yield return StartCoroutine(ReloadAssetBundle(bundleName, version, result));
		}
	}

	/// <summary>
	/// Unload(true) also destroys every object loaded from each bundle before the dictionary is
	/// emptied.
	/// </summary>
	private void UnloadAll() {
		foreach (KeyValuePair<string, AssetBundleRef> pair in dictAssetBundleRefs) {
			pair.Value.assetBundle.Unload(true);
			pair.Value.assetBundle = null;
		}
		dictAssetBundleRefs.Clear();
	}

	/// <summary>
	/// Looks up the kept bundle under the latest listed version; if none is kept under that key,
	/// nothing happens.
	/// </summary>
	public void Unload(string bundleName, bool allObjects)
	{
		string url = string.Empty;
		int version = 1;
		url = GetUrl(bundleName) + ".unity3d";
		version = GetLastetVersion(bundleName + ".unity3d");
		
		string keyName = url + version.ToString();
			
		AssetBundleRef abRef;
		if (dictAssetBundleRefs.TryGetValue(keyName, out abRef)) {
			abRef.assetBundle.Unload(allObjects);
			abRef.assetBundle = null;
			dictAssetBundleRefs.Remove(keyName);
		}
	}
	
	/// <summary>
	/// Rebuilds the download plan: kept bundles are dropped, the list is fetched again, and each
	/// entry is either counted as cached or queued in downloadList.
	/// </summary>
	public IEnumerator DownloadAssetBundle() {
		UnloadAll();

		downloadList = new Dictionary<string, object>();

		int alreadyHaveCount = 0;

		bundleVersionList = BundleData.GetBundleList();

		if (LocalLoad) {
			GameManager.instance.OnCheckAssetBundleCompleted();
			yield break;
		}
		

		foreach (KeyValuePair<string, object> pair in bundleVersionList)
		{
			string url = GetUrl(pair.Key);
			// The parsed value is a boxed long, so it must be unboxed as long before narrowing to
			// int; a direct (int) unbox would throw.
			int ver = (int)(long)((Dictionary<string, object>)pair.Value)["ver"];
			bool cache = (bool)((Dictionary<string, object>)pair.Value)["cache"];
			
			try{
				// An entry without an "InitDownload" key throws here, and the empty catch lets it
				// continue as if it needed an initial download.
				bool initDownload = (bool)((Dictionary<string, object>)pair.Value)["InitDownload"];

				if(!initDownload)	continue;
			}catch{//data(gamedata.json)파일의 레시피셋 등 name 불일치로 인한 오류를 잡아주기 위해서.

			}

			if (Caching.IsVersionCached(url, ver))
			{
				// Cached bundles flagged "cache" are opened from disk through the private
				// DownloadAssetBundle so they are kept in dictAssetBundleRefs.
				if(cache)
				{
					GameManager.instance.ShowStorageLoadList(pair.Key);
					yield return StartCoroutine(DownloadAssetBundle(pair, (success) => {}));
				}
				alreadyHaveCount++;
			}
			else
			{
				downloadList.Add(pair.Key, pair.Value);
			}
		}
		
		int downloadCount = downloadList.Count;
		if (downloadCount > 0) {
			PendingUserConfirm();
		}
		else
		{
			GameManager.instance.OnCheckAssetBundleCompleted();
		}
	}
	
	public string GetUrl(string bundleName) {
		string url = BundleData.assetUrl + bundleName;
		return url;
	}

	/// <summary>
	/// Fixes the order of pending downloads in progressList before starting them.
	/// </summary>
	private void PendingUserConfirm() {
		progressList = new string[downloadList.Count];
		
		int index = 0;
		foreach (KeyValuePair<string, object> pair in downloadList) {
			progressList[index++] = pair.Key;
		}
		
		if (downloadList.Count > 0) {
			StartDownload();
		}
	}
	
	public void StartDownload() {
		// Started by name so StartBundleDownload can later restart itself through the same string
		// form.
		StartCoroutine("StartBundleDownload", 0);
	}

	/// <summary>
	/// Pushes mProgress to the on-screen progress panel once per frame until stopped by name.
	/// </summary>
	private IEnumerator UpdateInitialLoadingValue() {
		while(true) {
			GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().ShowInitialLoadingProgress(mProgress);
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Downloads each queued bundle in progressList order from startIndex; a failure restarts this
	/// coroutine at the same index, so completed items are not repeated.
	/// </summary>
	private IEnumerator StartBundleDownload(int startIndex) {
		int length = downloadList.Count;
		
		for (int i = startIndex; i < length; i++) {
			string key = progressList[i];
			
			mProgress = 0f;
			
			KeyValuePair<string, object> pair = new KeyValuePair<string, object>(key, downloadList[key]);
			
			bool result = false;
			GameManager.instance.ShowDownloadList(length, i + 1, key);

			GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().ShowAssetBundleCntProgress((i + 1), length);
			
			// A new instance is started for every bundle; StopCoroutine with the name stops all of
			// them at the end.
			StartCoroutine("UpdateInitialLoadingValue");

			yield return StartCoroutine(DownloadAssetBundle(pair, (success) => {
				result = success;
			}));
			if (!result) {
				StartCoroutine("StartBundleDownload", i);
				yield break;
			}

			// Only after the last bundle succeeds is the progress shown at 1.0 and completion
			// reported.
			if(i==length-1)
			{
				StopCoroutine("UpdateInitialLoadingValue");

				GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().ShowInitialLoadingProgress( 1.0f );
				GameObject.Find("/UI/Camera/Panel/DownloadProgress").GetComponent<DownloadProgressManager>().StopShowInitialLoadingTips();

				GameManager.instance.ShowDownloadComplete();
			}
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Lists tracks from the track table whose listed version is not in the disk cache and adds up
	/// their "length" values; for example two missing tracks of 1000 and 2500 give a size of 3500.
	/// </summary>
	public void GetDownloadableTrack(out List<short> downloadableList, out long size) {
		downloadableList = new List<short>();
		
		size = 0L;
		
		foreach (short trackNo in DataManager.instance.trackTableDic.Keys) {
			if (bundleVersionList.ContainsKey(trackNo + ".unity3d")) {
				string url = GetUrl(trackNo + ".unity3d");
				Dictionary<string, object> bundle = bundleVersionList[trackNo + ".unity3d"] as Dictionary<string, object>;
				int ver = (int)(long)((Dictionary<string, object>)bundle)["ver"];
				
				if (!Caching.IsVersionCached(url, ver)) {
					downloadableList.Add(trackNo);
					size += ((long)bundle["length"]);
				}
			}
		}
	}

	/// <summary>
	/// Downloads each listed track into the disk cache, polling progress every 0.1 seconds; setting
	/// requestingStopTrackDownload ends the loop at the next poll.
	/// </summary>
	public IEnumerator DownloadTrackList(List<short> tList) {
		mTrackDownloadCompleteCount = 0;
		mRequestingStopTrackDownload = false;

		for (short i = 0; i < tList.Count; ++i) {
			short trackNo = tList[i];
			string url = GetUrl(trackNo + ".unity3d");
			Dictionary<string, object> bundle = bundleVersionList[trackNo + ".unity3d"] as Dictionary<string, object>;
			int ver = (int)(long)((Dictionary<string, object>)bundle)["ver"];
			
			using(WWW www = WWW.LoadFromCacheOrDownload(url, ver, GetCrc(trackNo + ".unity3d"))) {
				while (!www.isDone) {
					if (mRequestingStopTrackDownload) {
						yield break;
					}
					mProgress = www.progress;
					yield return new WaitForSeconds(0.1f);
				}
				
				if (www.error != null) {
					// Stepping the index back makes the loop retry the same track after a failed
					// download.
					i--;
				}
				else {
					mTrackDownloadCompleteCount++;
				}
				
				mProgress = 0;
				
				www.Dispose();
			}
		}
	}
	
	/// <summary>
	/// Opens a bundle through the disk cache or a download, giving result null on failure and
	/// keeping it in dictAssetBundleRefs when it is marked cacheable.
	/// </summary>
	private IEnumerator ReloadAssetBundle(string bundleName, int version, Action<AssetBundle> result) {	
		mTrackLength = 0;

		string url = GetUrl(bundleName + ".unity3d");
		
		yield return null;
		
		string keyName = url + version.ToString();

		// A bundle already stored under this key is handed back as it is.
		if (dictAssetBundleRefs.ContainsKey(keyName)) {
			result(dictAssetBundleRefs[keyName].assetBundle);
			yield break;
		}
		
		using(WWW www = WWW.LoadFromCacheOrDownload(url, version, GetCrc(bundleName + ".unity3d"))) {
				try {
					short trackNo = 0;
					// Only a bundle whose name is a track number in the track table and in the
					// bundle list sets mTrackLength; failures in this lookup are ignored.
					if (short.TryParse(bundleName, out trackNo) && DataManager.instance.trackTableDic.ContainsKey(trackNo)
						&& bundleVersionList.ContainsKey(bundleName + ".unity3d")) {
						Dictionary<string, object> bundle = bundleVersionList[bundleName + ".unity3d"] as Dictionary<string, object>;
						mTrackLength = ((long)bundle["length"]);
					}
				} catch (Exception e) {
				}
				
				while (!www.isDone) {
	            	mProgress = www.progress;
					
					yield return null;
				}
				
				// The request is already done here, so this yield resumes without further waiting.
				yield return www;
				
				if (www.error != null) {
					result(null);
					
					RankData.instance.CountNetworkError(10032, url, www.error);
				}
				else {
					RequestErrorHandler.instance.SetDisableScreen(false);
					
					result(www.assetBundle);
					
					if (Cacheable(bundleName + ".unity3d"))
						SaveAssetBundleRef(url, version, www.assetBundle);
				}
				
				www.Dispose();
				
				mProgress = 0f;
		}
	}
	
	/// <summary>
	/// Ensures one listed bundle is in the disk cache, waiting first for Caching to be ready, and
	/// reports through success whether the request succeeded.
	/// </summary>
	private IEnumerator DownloadAssetBundle(KeyValuePair<string, object> pair, Action<bool> success)  {
		while (!Caching.ready) {
			yield return null;
		}

		string url = GetUrl(pair.Key);
		// The boxed version prints the same digits as the int version, so this key matches the one
		// SaveAssetBundleRef builds.
		string keyName = url + ((Dictionary<string, object>)pair.Value)["ver"].ToString();
		
		bool cache = (bool)((Dictionary<string, object>)pair.Value)["cache"];

		if (dictAssetBundleRefs.ContainsKey(keyName)) {
			yield break;
		}

		int ver = (int)(long)((Dictionary<string, object>)pair.Value)["ver"];

		using(WWW www = WWW.LoadFromCacheOrDownload(url, ver, GetCrc(pair.Key))) {
				while (!www.isDone) {
	            	if(mProgress != www.progress){
						mProgress = www.progress;
	            	}
	            	
					yield return null;
				}
				
				yield return www;
				
				if (www.error != null) {
					RankData.instance.CountNetworkError(10031, url, www.error);
					
					www.Dispose();
					
					success(false);
					yield break;
				}
				else
				{
					// Bundles not marked "cache" are unloaded right away with Unload(false), so
					// this call only fills the disk cache for them.
					if(cache)
						SaveAssetBundleRef(url, ver, www.assetBundle);
					else
						www.assetBundle.Unload(false);

					success(true);
				}
				
				yield return null;
				
				www.Dispose();
				
				mProgress = 0f;
		}
	}

	private void SaveAssetBundleRef(string url, int version, AssetBundle assetBundle) {
		string keyName = url + version.ToString();
		AssetBundleRef abRef = new AssetBundleRef(url, version);
		abRef.assetBundle = assetBundle;
		// Assigning through the indexer replaces an existing entry under the same key instead of
		// throwing.
		dictAssetBundleRefs[keyName] = abRef;
	}
	
	/// <summary>
	/// Any failure to read the "cache" flag, such as a missing entry or a list that is not loaded,
	/// counts as not cacheable.
	/// </summary>
	public bool Cacheable(string bundleName) {
		try {
			Dictionary<string, object> bundle = bundleVersionList[bundleName] as Dictionary<string, object>;
			bool cache = (bool)bundle["cache"];
			return cache;
		}
		catch (Exception) {
			return false;
		}
	}
	
	/// <summary>
	/// The "crc" entry is read as hexadecimal; for example "1A" gives 26. A name missing from the
	/// list throws instead of returning a value.
	/// </summary>
	public uint GetCrc(string bundleName) {
		Dictionary<string, object> bundle = bundleVersionList[bundleName] as Dictionary<string, object>;
		string crcString = bundle["crc"] as string;
		
		return Convert.ToUInt32(crcString, 16);
	}

	/// <summary>
	/// Returns 0 when the list is not loaded, the name is empty or the entry is absent; the loaders
	/// treat 0 as no bundle to fetch.
	/// </summary>
	private int GetLastetVersion(string bundleName) {
		if (bundleVersionList != null && !string.IsNullOrEmpty(bundleName) && bundleVersionList.ContainsKey(bundleName)) {
			 Dictionary<string, object> bundle = bundleVersionList[bundleName] as Dictionary<string, object>;

			return (int)(long)((Dictionary<string, object>)bundle)["ver"];
		}
		
		return 0;
	}
}
