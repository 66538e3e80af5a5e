/*
 * Shows the weapon list popup. Init clears the content container and creates one
 * ListItemTypeWeapon row for each weapon number from 1 to the library's _WP_MAX_CNT, passing each
 * row its number and this popup. UpdateList re-initializes the existing rows in child order
 * without creating new ones.
 */
using UnityEngine;

public class PopupWeapon : MonoBehaviour
{
	[Header("- List Item -")]
	public GameObject _FP_LIST_ITEM;
	public GameObject _ContainerContent;

	public void Init()
	{
		for(int i = 0; i < _ContainerContent.transform.childCount; i++)
		{
			GameObject _Obj = _ContainerContent.transform.GetChild(i).gameObject;
			Destroy(_Obj);
		}

		// The loop runs from 1 through _WP_MAX_CNT, so weapon numbers are 1-based, and a count of
		// 0 leaves the list empty.
		for(int i = 1; i <= ManagerPlay.instance._LibWeapon._WP_MAX_CNT; i++)
		{
			GameObject _Obj = Instantiate(_FP_LIST_ITEM);
			_Obj.transform.SetParent(_ContainerContent.transform);
			Vector3 _pos = _Obj.transform.localPosition;
			_pos.z = 0;
			_Obj.transform.localPosition = _pos;
			_Obj.transform.localScale = new Vector3(1, 1, 1);
			_Obj.GetComponent<ListItemTypeWeapon>().Init(i, this);
		}
	}

	public void UpdateList()
	{
		ListItemTypeWeapon[] _ListItemTypeWeapon = _ContainerContent.GetComponentsInChildren<ListItemTypeWeapon>();
		for(int i = 0; i < _ListItemTypeWeapon.Length; i++)
		{
			// Rows are renumbered i+1 to match Init's 1-based weapon numbers, which depends on the
			// children still being in creation order.
			_ListItemTypeWeapon[i].Init(i+1, this);
		}
	}

	public void ShowPopup()
	{	
		gameObject.SetActive(true);
		ManagerPlay.instance.OnPopupOpenRunAutoPlay();
		Init();
	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	public void OnBtnCloseClick()
	{
		ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
		ClosePopup();
	}
}
