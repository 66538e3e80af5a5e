/*
 * Builds the boss list each time Init runs; Start builds nothing. Init clears the existing rows
 * and then adds one row per entry in ManagerPlay's boss list, in that list's order. Each row
 * receives the boss's DtoEnemy and the picture found under its _EnemyNo. ShowPopup activates the
 * popup, notifies ManagerPlay and then builds the list.
 */
using UnityEngine;

public class PopupMonsterDicGrid2 : MonoBehaviour
{
	public GameObject _FP_LIST_ITEM;
	public GameObject _ContainerContent;

	private void Start ()
	{
	}

	public void Init()
	{
		for(int i = 0; i < _ContainerContent.transform.childCount; i++)
		{
			GameObject _Obj = _ContainerContent.transform.GetChild(i).gameObject;
			Destroy(_Obj);
		}

		for(int i = 0; i < ManagerPlay.instance._LibEnemy._LstEnemyBoss.Length; i++)
		{
			GameObject _Obj = Instantiate(_FP_LIST_ITEM);
			// After parenting, the row's z is zeroed and its scale reset to 1 so it sits flat at
			// its prefab size.
			_Obj.transform.SetParent(_ContainerContent.transform);
			Vector3 _pos = _Obj.transform.localPosition;
			_pos.z = 0;
			_Obj.transform.localPosition = _pos;
			_Obj.transform.localScale = new Vector3(1, 1, 1);

			// _DicEnemyPic is read by indexer, so a boss whose _EnemyNo has no picture entry
			// throws KeyNotFoundException.
			string _key = ManagerPlay.instance._LibEnemy._LstEnemyBoss[i].GetComponent<DtoEnemy>()._EnemyNo;
			_Obj.GetComponent<ListeItemMonsterDicGrid2>().Init(ManagerPlay.instance._LibEnemy._LstEnemyBoss[i].GetComponent<DtoEnemy>(), ManagerPlay.instance._LibEnemy._DicEnemyPic[_key]);
		}
	}

	public int compare(DtoEnemy x, DtoEnemy y)
	{
		int _ret = -1;

		if(x._OrderNo == y._OrderNo)
		{
			_ret = 0;
		}
		else if( x._OrderNo > y._OrderNo )
		{
			_ret = 1;
		}
		else // 오름차순
		{
			_ret = -1;
		}

		return _ret;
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
