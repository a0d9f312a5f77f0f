using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The car collection's list: one row per car of the brand tab under the grid this component sits on, showing
/// whether the car (and its special version) has been collected. While a lineup slot is being picked
/// (LineupManager.selectCarSpecList not empty), a click puts that car in the slot, saves the lineup and goes
/// back to the main menu. scrollListComplete fires once every row exists.
/// </summary>
public class CollectionScrollList : MonoBehaviour {

	public delegate void ScrollListComplete();
	public event ScrollListComplete scrollListComplete;

	public GameObject Item;
	private List<GameObject> mScrollList;
	private Dictionary<short, GameObject> mItemDic;

	private bool mIsRequest = false;

	void InitInstance()
	{
		if (mScrollList == null)
		{
			mScrollList = new List<GameObject>();
			mItemDic = new Dictionary<short, GameObject>();
		}
	}

	/// <summary>
	/// carDic: car number and how far it is collected (0 not yet, 1 collected, 2 its special version too).
	/// </summary>
	public void ShowCarCollectionScrollList(Dictionary<short, int> carDic)
	{
		InitInstance();
		RemoveScrollList();

		foreach (KeyValuePair<short, int> pair in carDic)
		{
			GameObject go = Instantiate(Item, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			go.name = pair.Key.ToString();
			go.transform.parent = transform;
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			go.SetActive(true);

			CollectionScrollItemTrigger trigger = NGUITools.AddMissingComponent<CollectionScrollItemTrigger>(go);
			trigger.scrollList = this;
			trigger.carNo = pair.Key;
			trigger.count = pair.Value;

			go.transform.Find("Label-Name").GetComponent<UILabel>().text = Localization.Localize(GarageDataManager.GetCarName(pair.Key));
			go.transform.Find("Label-Level").GetComponent<UILabel>().text = string.Format("{0}", GarageDataManager.instance.GetCarLevel(pair.Key));
			go.transform.Find("Grade").GetComponent<UISprite>().spriteName = string.Format("popup_c{0}", GarageDataManager.GetCarGrade(pair.Key) - 1);
			go.transform.Find("UniqueIcon").GetComponent<UISprite>().spriteName = GarageDataManager.GetScrollCardIconName(pair.Key);
			NGUITools.SetActive(go.transform.Find("Lock").gameObject, pair.Value == 0);
			NGUITools.SetActive(go.transform.Find("Select").gameObject, false);

			mScrollList.Add(go);
			mItemDic[pair.Key] = go;
		}

		UIGrid grid = GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}

		if (scrollListComplete != null)
		{
			scrollListComplete();
		}
	}

	/// <summary>
	/// Marks the car the card draw has just given.
	/// </summary>
	public void AttachCarItemFromGacha(short carNo)
	{
		GameObject go;
		if (mItemDic != null && mItemDic.TryGetValue(carNo, out go))
		{
			NGUITools.SetActive(go.transform.Find("Select").gameObject, true);
		}
	}

	public void RemoveScrollList()
	{
		if (mScrollList != null)
		{
			foreach (GameObject go in mScrollList)
			{
				NGUITools.Destroy(go);
			}
			mScrollList.Clear();
			mItemDic.Clear();
		}
	}

	/// <summary>
	/// A row was clicked. Picking a lineup car: an owned car goes into the slot being picked, the lineup is
	/// saved, and on success the screen goes back to the main menu.
	/// </summary>
	public void SelectItem(CollectionScrollItemTrigger trigger)
	{
		LineupManager lineup = LineupManager.instance;
		if (mIsRequest || lineup.selectCarSpecList.Count == 0 || !GarageDataManager.instance.IsExistCar(trigger.carNo))
		{
			return;
		}

		mIsRequest = true;
		lineup.SetSelectedCarNo(trigger.carNo);
		RequestErrorHandler.instance.SetDisableScreen(true);
		lineup.RequestSetLineup((int result) =>
		{
			mIsRequest = false;
			RequestErrorHandler.instance.SetDisableScreen(false);
			if (result == Common.Def.SERVER_RESULT_SUCCESS)
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					CarCollectionUIManager[] managers = t.GetComponents<CarCollectionUIManager>();
					if (managers.Length > 0)
					{
						managers[0].BackEvent();
						break;
					}
				}
			}
		});
	}
}
