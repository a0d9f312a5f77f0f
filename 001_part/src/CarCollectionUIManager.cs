/*
 * Shows the car collection list, filtered by brand, grade and spec type. Start loads the atlas
 * texture; InitInstance then suspends any open Gacha view, fills the grade filter and the spec
 * list (all four specs, or the lineup's selection) and hooks the back-key and popup events. After
 * that the collection list is requested. Its callback picks a brand and builds the scroll list,
 * and AttachCar runs 0.1 s after the list reports completion and reopens input. mIsEnableKey
 * blocks input from each list request until that point, and the sort panel rewrites the filters
 * and rebuilds the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using tellalix.protocol;

public class CarCollectionUIManager : MonoBehaviour {

	/// <summary>
	/// Static, so the lookup is cached once and shared by every instance.
	/// </summary>
	private static PopupUIManager popupUIManager;
	private static GachaUIManager gachaUIManager;

	public UILabel m_lbTitle;

	public UIAtlas AtlasCollection = null;
	public GameObject uiDefault = null;
	public UIPanel panelCollectionScrollView = null;
	public UIPanel panelSort = null;

	static GarageDataManager garageDataManager = null;
	CollectionScrollList collectionScrollList = null;

	/// <summary>
	/// Current brand, 1 to 3, or -1 when none is shown; it also indexes toggleBrand as mBrandType -
	/// 1.
	/// </summary>
	short mBrandType = 1;
	List<int> filterList = new List<int>();
	List<int> specList = new List<int>();
	public UIToggle[] toggleBrand;

	bool mIsEnableKey = false;

	void Start()
	{
		StartCoroutine(LoadAtlas());
	}

	IEnumerator LoadAtlas()
	{
		yield return StartCoroutine(LoadAtalsTexture(AtlasCollection, "DualGarageV2Atlas"));

		InitCarCollectionUIManager();
		
		yield return null;
	}

	IEnumerator LoadAtalsTexture(UIAtlas atlas, string fileName)
	{
		yield return StartCoroutine(AssetBundleManager.instance.LoadAtlasTexture("UIAtlasTexture", fileName,
			(Texture2D texture) =>
			{
				atlas.spriteMaterial.mainTexture = texture;
			}));
	}

	void InitInstance()
	{
		if (gachaUIManager == null && GameObject.Find("Gacha(Clone)") != null)
		{
			gachaUIManager = GameObject.Find("Gacha(Clone)").GetComponent<GachaUIManager>();
			gachaUIManager.SuspendView();			
		}

		// An empty lineup spec list means the plain collection, with all four spec types selected.
		// Otherwise the title comes from the lineup, and only the selected type toggles keep their
		// colliders.
		if (LineupManager.instance.selectCarSpecList.Count == 0)
		{
			m_lbTitle.text = Localization.Localize("TITLE_COLLECTION");
			
			for (int i=0; i<4; i++)
			{
				specList.Add(i+1);
			}
		}
		else 
		{
			m_lbTitle.text = LineupManager.instance.GetPickTypeString();
			
			// Assigns the same list object, so later clears and adds on specList also change the
			// lineup's list and the Count check in ShowList.
			specList = LineupManager.instance.selectCarSpecList;
			
			for (int i=0; i<4; i++)
			{
				string path = string.Format("CarSorting/Toggle-Type{0}", i+1);
				BoxCollider toggleObj = panelSort.gameObject.transform.Find(path).GetComponent<BoxCollider>();
				toggleObj.enabled = false;
				foreach (int sp in specList)
				{
					if (sp == i+1)
					{
						toggleObj.enabled = true;
						break;
					}
				}
			}
		}

		// Every grade from 1 to MAX_CAR_GRADE starts selected.
		for(int count = 0 ; count < Common.Def.MAX_CAR_GRADE; count++)
		{
			filterList.Add(count + 1);
		}		

		if (garageDataManager == null)
		{
			garageDataManager = GarageDataManager.instance;
		}
		
		if (collectionScrollList == null)
		{
			UIGrid parentObj = panelCollectionScrollView.transform.Find("Grid").GetComponent<UIGrid>();
			collectionScrollList = parentObj.GetComponent<CollectionScrollList>();
		}		

		UIPanel uiPanel	   = GameObject.Find("Panel-Popup").GetComponent<UIPanel>();
		
		if (popupUIManager == null)
		{
			popupUIManager = uiPanel.GetComponent<PopupUIManager>();
		}

		// Undone in RemoveDelegate; removing a handler that is not subscribed does nothing, so the
		// second call from OnDestroy after BackEvent has no effect.
		BackKeyEventHandler.instance.onBackKeyEvent += BackEvent;
		popupUIManager.pushSinglePopupBtn += PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn += PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn += PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn += PushPopupCloseBtn;
	}		

	void RemoveDelegate()
	{
		BackKeyEventHandler.instance.onBackKeyEvent -= BackEvent;
		popupUIManager.pushSinglePopupBtn -= PushSinglePopupBtn;
		popupUIManager.pushChoosePopupLeftBtn -= PushChoosePopupLeftBtn;
		popupUIManager.pushChoosePopupRightBtn -= PushChoosePopupRightBtn;
		popupUIManager.pushPopupCloseBtn -= PushPopupCloseBtn;
	}

	void OnDestroy()
	{
		RemoveDelegate();
	}

	public void BackEvent()
	{
		if (mIsEnableKey == false)
		{
			return;
		}
		
		// Back closes the sort panel first, then returns to the suspended Gacha view if there is
		// one, and otherwise loads the main UI.
		if (panelSort.gameObject.activeSelf)
		{
			CloseSortingMenu();
		}
		else 
		{
			if (gachaUIManager != null)
			{
				ResumeGachaUI();
			}
			else 
			{
				RemoveDelegate();
				StartCoroutine(CloseUI());
			}
		}
	}

	void ResumeGachaUI()
	{
		garageDataManager.mCollectionCarFromGacha = 0;
		gachaUIManager.ResumeView();			
		gachaUIManager = null;
		NGUITools.Destroy(gameObject);
		
		// The atlas texture is released only when the collection was not opened from the garage.
		if (GarageDataManager.isCollectionFromGarage == false)
		{
			Resources.UnloadAsset(AtlasCollection.spriteMaterial.mainTexture);
			AtlasCollection.spriteMaterial.mainTexture = null;
		}		
	}
	
	IEnumerator CloseUI()
	{
		// Clears the lineup selection so the next collection opens in plain mode.
		LineupManager.instance.selectCarSpecList.Clear();
		
		string bundleName = "UIMain";
		string assetName = "Main";
		yield return StartCoroutine(LoadMenuManager.instance.LoadUI(bundleName, assetName, gameObject, AtlasCollection));
		
		yield return null;
	}

	void PushSinglePopupBtn(int popupType)
	{
	}
	
	void PushChoosePopupLeftBtn(int popupType)
	{
	}
	
	void PushChoosePopupRightBtn(int popupType)
	{
	}
	
	void PushPopupCloseBtn(int popupType)
	{
	}

	void InitCarCollectionUIManager()
	{
		InitInstance();

		mIsEnableKey = false;
		// Input stays blocked until the list reply arrives.
		garageDataManager.RequestCollectionList(ShowCollectionList);
	}

	void ShowCollectionList(int result)
	{
		NGUITools.SetActive (uiDefault, true);
		mIsEnableKey = true;	

		// A car from the gacha picks the brand to open on: brand 0 or 1 maps to 1, 2 maps to 3,
		// and 3 maps to 2.
		if (garageDataManager.mCollectionCarFromGacha != 0)
		{
			switch (GarageDataManager.GetCarBrand((short)garageDataManager.mCollectionCarFromGacha))
			{
			case 0:
			case 1:
				mBrandType = 1;
				break;
			case 2:
				mBrandType = 3;
				break;
			case 3:
				mBrandType = 2;
				break;
			}
		}

		// mBrandType is set to -1 before each Show call so that method's same-brand check does not
		// return early.
		switch (mBrandType)
		{
		case 1:
			mBrandType = -1;
			ShowCylarixCarList();
			break;
		case 2:
			mBrandType = -1;
			ShowChoroqCarList();
			break;
		case 3:
			mBrandType = -1;
			ShowKiaCarList();
			break;
		}

	}
	
	/// <summary>
	/// Uses mBrandType - 1 as the toggle index: the active brand's label turns white and the others
	/// turn gray.
	/// </summary>
	public void ChangeToggleState()
	{
		for (int i=0; i<toggleBrand.Length; i++)
		{
			UILabel toggleLabel = toggleBrand[i].gameObject.transform.Find("Label").GetComponent<UILabel>();
			if (i == mBrandType - 1)
			{
				toggleBrand[i].startsActive = true;
				toggleLabel.color = new Color(1.0f, 1.0f, 1.0f);
			}
			else 
			{
				toggleBrand[i].startsActive = false;	
				toggleLabel.color = new Color(0.5f, 0.5f, 0.5f);
			}
		}
	}

	/// <summary>
	/// Restores toggle values to the current brand after a rejected tap; with mBrandType -1, all of
	/// them turn off.
	/// </summary>
	void InitToggleState()
	{
		for (int i=0; i<toggleBrand.Length; i++)
		{			
			if (mBrandType-1 == i)
			{
				toggleBrand[i].value = true;
			}
			else 
			{
				toggleBrand[i].value = false;
			}
		}
	}
	
	public void ShowCylarixCarList()
	{
		// A tap is ignored while busy or when the brand is already shown; the other two brand
		// methods follow the same pattern.
		if (mIsEnableKey == false || mBrandType == 1)
		{
			InitToggleState();
			return;
		}
		mBrandType = 1;
		mIsEnableKey = false;
		ChangeToggleState();
		ShowList();
	}
	
	public void ShowChoroqCarList()
	{
		if (mIsEnableKey == false || mBrandType == 2)
		{
			InitToggleState();
			return;
		}
		mBrandType = 2;
		mIsEnableKey = false;
		ChangeToggleState();
		ShowList();
	}
	
	public void ShowKiaCarList()
	{
		if (mIsEnableKey == false || mBrandType == 3)
		{
			InitToggleState();
			return;
		}
		mBrandType = 3;
		mIsEnableKey = false;
		ChangeToggleState();
		ShowList();
	}
	
	// 차량 컬렉션 리스트를 화면에 보여준다.
	void ShowList()
	{	
		collectionScrollList.RemoveScrollList();
		Dictionary<short, int> collectionList = null;

		// Lineup mode, signalled by a non-empty selectCarSpecList, asks for quick-race cars
		// instead of the collection.
		if (LineupManager.instance.selectCarSpecList.Count > 0)
		{
			collectionList = garageDataManager.GetQuickRaceCarList(mBrandType, filterList, specList);
		}
		else 
		{
			collectionList = garageDataManager.GetCollectionCarList(mBrandType, filterList, specList);
		}

		// Subscribed for one list build; ShowScrollComplete removes it.
		collectionScrollList.scrollListComplete += ShowScrollComplete;
		collectionScrollList.ShowCarCollectionScrollList(collectionList);
	}

	void ShowScrollComplete()
	{
		collectionScrollList.scrollListComplete -= ShowScrollComplete;
		Invoke("AttachCar", 0.1f);
	}
	
	void AttachCar()
	{
		CancelInvoke("AttachCar");
		if (garageDataManager.mCollectionCarFromGacha != 0)
		{
			// Targets the base card of the gacha car's group (1232 becomes 1231), then resets the
			// value so it is used only once.
			int attachCarNo = (garageDataManager.mCollectionCarFromGacha/10 * 10 + 1);
			collectionScrollList.AttachCarItemFromGacha((short)attachCarNo);
			garageDataManager.mCollectionCarFromGacha = 0;
		}
		
		// Lifts the screen block and drops the previous menu before reopening input.
		RequestErrorHandler.instance.SetDisableScreen(false);
		LoadMenuManager.instance.DestroyBeforeMenu(AtlasCollection.name);
		mIsEnableKey = true;
	}

	public void OpenSortingMenu()
	{
		if (mIsEnableKey == false)
		{
			return;
		}
		
		mIsEnableKey = false;
		
		NGUITools.SetActive(panelSort.gameObject, true);
		
		for (int i=0; i<Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			string path = string.Format("CarSorting/Toggle-Grade{0}", i+1);
			UIToggle toggleObj = panelSort.gameObject.transform.Find(path).GetComponent<UIToggle>();
			
			// Grade toggles past MAX_CAR_GRADE are hidden; the rest mirror filterList.
			if (i >= Common.Def.MAX_CAR_GRADE)
			{
				toggleObj.gameObject.SetActive(false);
				continue;
			}
			
			toggleObj.value = false;
			foreach (int grade in filterList)
			{
				if (grade == i+1)
				{
					toggleObj.value = true;
					break;
				}
			}
		}
		
		// Type toggles mirror specList for types 1 to 4.
		for (int i=0 ; i<4; i++)
		{
			string path = string.Format("CarSorting/Toggle-Type{0}", i+1);
			UIToggle toggleObj = panelSort.gameObject.transform.Find(path).GetComponent<UIToggle>();
			
			toggleObj.value = false;
			foreach(int sp in specList)
			{
				if (sp == i+1)
				{
					toggleObj.value = true;
					break;
				}
			}
		}
		mIsEnableKey = true;
	}
	
	public void SaveCarSorting()
	{
		// Both filters are rebuilt from the toggle states; unchecking every box leaves that list
		// empty.
		filterList.Clear();
		specList.Clear();
		
		for (int i=0; i<Common.Def.TOGGLE_GRADE_COUNT; i++)
		{
			string path = string.Format("CarSorting/Toggle-Grade{0}", i+1);
			UIToggle toggleObj = panelSort.gameObject.transform.Find(path).GetComponent<UIToggle>();
			
			if (i >= Common.Def.MAX_CAR_GRADE)
			{
				toggleObj.gameObject.SetActive(false);
				continue;
			}
			
			if (toggleObj.value)
			{
				filterList.Add(i+1);
			}
		}
		for (int i=0 ; i<4; i++)
		{
			string path = string.Format("CarSorting/Toggle-Type{0}", i+1);
			UIToggle toggleObj = panelSort.gameObject.transform.Find(path).GetComponent<UIToggle>();
			
			if (toggleObj.value)
			{
				specList.Add(i+1);
			}
		}
		
		CloseSortingMenu();
		// Input stays blocked until AttachCar runs after the rebuilt list completes.
		mIsEnableKey = false;
		ShowList();
	}
	
	public void CloseSortingMenu()
	{
		NGUITools.SetActive(panelSort.gameObject, false);
	}
}
