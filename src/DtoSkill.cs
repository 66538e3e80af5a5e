/*
 * Inspector data for one skill: its spell prefab, icon image, how many areas it fires into, and
 * its number, level and damage.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DtoSkill : MonoBehaviour {

	/// <summary> 스킬 프리팹 </summary>
	public GameObject _PF_SPELL;

	/// <summary> 스킬 아이콘 </summary>
	public Image _PicSkill;

	/// <summary> 스킬 발동 지역 갯수 </summary>
	public int _SkillAreaNum = 1;


	/// <summary> 스킬 고유번호 </summary>
	public string _SkillNo = string.Empty;

	/// <summary> 스킬 레벨 </summary>
	public int _Lv = 1;

	/// <summary> 스킬 데미지 </summary>
	public long _Damage = 1;

}
