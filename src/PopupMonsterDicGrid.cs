/*
 * Rebuilds the enemy list each time Init runs. Init clears the existing rows, copies the DtoEnemy
 * from each entry in ManagerPlay's enemy library, sorts the copies in ascending _OrderNo order and
 * creates one row per enemy under the content container.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupMonsterDicGrid : MonoBehaviour
{
	public GameObject _FP_LIST_ITEM;
	public GameObject _ContainerContent;

	private void Start ()
	{
		Init();
	}

	public void Init()
	{
		// Destroy takes effect at the end of the frame, so childCount and the child indices stay
		// stable while this loop runs.
		for(int i = 0; i < _ContainerContent.transform.childCount; i++)
		{
			GameObject _Obj = _ContainerContent.transform.GetChild(i).gameObject;
			Destroy(_Obj);
		}

		List<DtoEnemy> _LstEnemy = new List<DtoEnemy>();
		for(int i = 0; i < ManagerPlay.instance._LibEnemy._LstEnemy.Length; i++)
		{
			_LstEnemy.Add(ManagerPlay.instance._LibEnemy._LstEnemy[i].GetComponent<DtoEnemy>());
		}
		_LstEnemy.Sort(compare);

		for(int i = 0;i < _LstEnemy.Count; i++)
		{
			GameObject _Obj = Instantiate(_FP_LIST_ITEM);
			// SetParent keeps the world position, so the row's z is then zeroed and its scale
			// reset to 1 to keep it flat and at its prefab size inside the container.
			_Obj.transform.SetParent(_ContainerContent.transform);
			Vector3 _pos = _Obj.transform.localPosition;
			_pos.z = 0;
			_Obj.transform.localPosition = _pos;
			_Obj.transform.localScale = new Vector3(1, 1, 1);

			_Obj.GetComponent<ListItemMonsterDicGrid>().Init(_LstEnemy[i]);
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
		Init();
	}

	public void ClosePopup()
	{
		gameObject.SetActive(false);
	}

	public void OnBtnCloseClick()
	{
		ClosePopup();
	}
}
