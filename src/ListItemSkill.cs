/*
 * Shows a skill's _SkillNo as its name and keeps the skill for the activate button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemSkill : MonoBehaviour {
    [Header("- UI -")]
    public Image _PIC;
    public Text _TxtSkillName;
    public Text _TxtSkillMemo;
    public Button _BtnActive;
    private DtoSkill _SkillInfo;
    public void Init(DtoSkill skillInfo) {
        _SkillInfo = skillInfo;
        _TxtSkillName.text = _SkillInfo._SkillNo;
    }
    public void OnBtnActive() {
        // Relies on Init having stored _SkillInfo first, and hands it to the nearest PopupSkill
        // found among this object's parents.
        GetComponentInParent<PopupSkill>().SetSkillComplete(_SkillInfo);
    }
}
