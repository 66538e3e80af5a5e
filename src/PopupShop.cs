/*
 * Runs a two-tab shop popup. OnBtnChangeTab takes a 1-based tab number: it turns both containers
 * and tab backgrounds off and then enlarges and highlights the chosen tab. Tab 1 refreshes the
 * upgrade items, and any other tab refreshes the ad entry. Each ruby purchase button opens a
 * yes/no dialog whose yes handler passes a product id to ManagerInApp.Purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupShop : MonoBehaviour
{
	/// <summary>
	/// These arrays are indexed by the tab number minus one, and indices 0 and 1 are used; in
	/// _ArrBgTabOnOff, index 0 is the off sprite and index 1 the on sprite.
	/// </summary>
	public GameObject[] _Container;
	public Image[] _ArrBgMenuTab;
	public Sprite[] _ArrBgTabOnOff;

	[Header("- Unity Ad -")]
	public ListItemUnityAd _ListItemUnityAd;

	void Start ()
	{
	}

	public void Init()
	{
		ListItemType01[] _ArrCompo = GetComponentsInChildren<ListItemType01>();
		for(int i = 0; i < _ArrCompo.Length; i++)
		{
			// The current step comes from saved game state, while _nowItem is always fetched at
			// level 0; the next item is fetched only if step+1 does not exceed the max level. For
			// example, with a max level of 10, step 9 fetches level 10 and step 10 passes null.
			int _nowStep = ManagerGame.instance.GetUpgradeItemStep(_ArrCompo[i]._ItemNo);
			DtoShopItem _nowItem = ManagerPlay.instance._LibShop.GetItemInfo(_ArrCompo[i]._ItemNo, 0);
			DtoShopItem _nextItem = null;
			if(_nowStep+1 <= ManagerPlay.instance._LibShop.GetItemMaxLevel(_ArrCompo[i]._ItemNo))
			{
				_nextItem = ManagerPlay.instance._LibShop.GetItemInfo(_ArrCompo[i]._ItemNo, _nowStep+1);
			}
			_ArrCompo[i].UpdateInfo(_nowItem, _nextItem);
		}
	}

	public void InitRuby()
	{
		_ListItemUnityAd.Init();
	}

	public void ShowPopup(int type = 1)
	{	
		gameObject.SetActive(true);
		ManagerPlay.instance.OnPopupOpenRunAutoPlay();
		// ShowPopup defaults to tab 1, which rebuilds the upgrade rows.
		OnBtnChangeTab(type);
	}

	public void ClosePopup()
	{
		_ListItemUnityAd.StopAdTimeRefresh();
		gameObject.SetActive(false);
	}

	public void OnBtnChangeTab(int type)
	{
		_Container[0].SetActive(false);
		_Container[1].SetActive(false);
		_ArrBgMenuTab[0].sprite = _ArrBgTabOnOff[0];
		_ArrBgMenuTab[1].sprite = _ArrBgTabOnOff[0];

		_ArrBgMenuTab[0].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 99);
		_ArrBgMenuTab[1].GetComponent<RectTransform>().sizeDelta = new Vector2(160, 99);

		// type must be 1 or 2; any other value indexes outside the two-element arrays.
		_Container[type-1].SetActive(true);
		_ArrBgMenuTab[type-1].sprite = _ArrBgTabOnOff[1];
		_ArrBgMenuTab[type-1].GetComponent<RectTransform>().sizeDelta = new Vector2(200, 99);
		
		// The ad timer refresh is stopped on every tab change, before either tab is set up.
		_ListItemUnityAd.StopAdTimeRefresh();

		if(type == 1)
		{
			Init();
		}
		else
		{
			InitRuby();
		}
	}

	public void OnBtnInappRuby300()
	{
		Debug.Log("OnBtnInappRuby300");

		string _title = "DIALOG/DLG_MSG_BUY_QUESTION";
		Button.ButtonClickedEvent _set_ev_yesClicked = new Button.ButtonClickedEvent();
		_set_ev_yesClicked.AddListener(() =>
		{
			OnInappRuby300Complete();
			return;
		});
		ManagerScenePlayNormal.instance._UI.ShowDialogYesNo(_title, _set_ev_yesClicked, null);
	}

	public void OnBtnInappRuby1000()
	{
		Debug.Log("OnBtnInappRuby1000");

		string _title = "DIALOG/DLG_MSG_BUY_QUESTION";
		Button.ButtonClickedEvent _set_ev_yesClicked = new Button.ButtonClickedEvent();
		_set_ev_yesClicked.AddListener(() =>
		{
			OnInappRuby1000Complete();
			return;
		});
		ManagerScenePlayNormal.instance._UI.ShowDialogYesNo(_title, _set_ev_yesClicked, null);
	}

	public void OnInappRuby300Complete()
	{
		ManagerInApp.Purchase("inapp_ruby_300");
	}

	public void OnInappRuby1000Complete()
	{
		ManagerInApp.Purchase("inapp_ruby_1000");
	}

	public void OnBtnCloseClick()
	{
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		ClosePopup();
	}
}
