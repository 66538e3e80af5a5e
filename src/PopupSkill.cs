/*
 * Lists the skills of the selected skill area. _NowSkillAreaNo picks one of seven skill arrays in
 * ManagerPlay's skill library. Init clears the content container and creates one ListItemSkill row
 * per skill, and each area button sets the number and rebuilds the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupSkill : MonoBehaviour
{
	public GameObject _FP_LIST_ITEM;
	public GameObject _ContainerContent;

	[Header("- UI Skill Button -")]
	public Button[] _ARR_SkillButton;

	/// <summary>
	/// 1-based area number; Init resets any value outside 1 to 7 back to 1 and shows area 1's
	/// skills.
	/// </summary>
	private int _NowSkillAreaNo = 1;

	public void Init()
	{
		for(int i = 0; i < _ContainerContent.transform.childCount; i++)
		{
			GameObject _Obj = _ContainerContent.transform.GetChild(i).gameObject;
			Destroy(_Obj);
		}

		DtoSkill[] _ARR_Skill;
	
		switch(_NowSkillAreaNo)
		{
		case 1:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_01;
			break;
		case 2:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_02;
			break;
		case 3:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_03;
			break;
		case 4:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_04;
			break;
		case 5:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_05;
			break;
		case 6:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_06;
			break;
		case 7:
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_07;
			break;
		default:
			_NowSkillAreaNo = 1;
			_ARR_Skill = ManagerPlay.instance._LibSkill._ArrSkill_01;
			break;
		}

		for(int i = 0; i < _ARR_Skill.Length; i++)
		{
			GameObject _Obj = Instantiate(_FP_LIST_ITEM);
			// After parenting, the row's z is zeroed and its scale reset to 1 so it sits flat at
			// its prefab size.
			_Obj.transform.SetParent(_ContainerContent.transform);
			Vector3 _pos = _Obj.transform.localPosition;
			_pos.z = 0;
			_Obj.transform.localPosition = _pos;
			_Obj.transform.localScale = new Vector3(1, 1, 1);

			_Obj.GetComponent<ListItemSkill>().Init(_ARR_Skill[i]);
		}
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

	public void SetSkillComplete(DtoSkill skillInfo)
	{
		// Only area-1 skills are saved, under SKILL_AREA_01; skills of other areas change nothing
		// here.
		if(skillInfo._SkillAreaNum == 1)
		{
			ManagerGame.instance.SetSkillAreaSkillNo(ManagerGame.SKILL_AREA_01, skillInfo._SkillNo);
		}
	}

	public void OnBtnCloseClick()
	{
		ClosePopup();
	}

	public void OnBtnSkillClick(int num)
	{
		_NowSkillAreaNo = num ;
		Init();
	}
}
