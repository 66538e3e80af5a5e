public class ListItemSkill : UnityEngine.MonoBehaviour {
    [UnityEngine.HeaderAttribute("- UI -")]
    public UnityEngine.UI.Image _PIC;
    public UnityEngine.UI.Text _TxtSkillName;
    public UnityEngine.UI.Text _TxtSkillMemo;
    public UnityEngine.UI.Button _BtnActive;
    private DtoSkill _SkillInfo;
    public void Init(DtoSkill skillInfo) {
        _SkillInfo = skillInfo;
        _TxtSkillName.text = _SkillInfo._SkillNo;
    }
    public void OnBtnActive() {
        GetComponentInParent<PopupSkill>().SetSkillComplete(_SkillInfo);
    }
}
