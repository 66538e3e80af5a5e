public class ListItemMonsterDic : UnityEngine.MonoBehaviour {
    [UnityEngine.HeaderAttribute("- UI -")]
    public UnityEngine.UI.Image _ImgPic;
    public UnityEngine.UI.Text _TxtLv;
    public UnityEngine.UI.Text _TxtEnemyName;
    public UnityEngine.UI.Text _TxtHP;
    public UnityEngine.UI.Text _TxtATK;
    public UnityEngine.UI.Text _TxtExp;
    public UnityEngine.UI.Slider _SliderExp;
    private DtoEnemy _EnemyInfo;
    public void Init(DtoEnemy enemyInfo) {
        _EnemyInfo = enemyInfo;
        _TxtLv.text = "Lv." + _EnemyInfo._EnemyLv;
        _TxtEnemyName.text = _EnemyInfo._EnemyNo;
        _TxtHP.text = "HP : " + _EnemyInfo._HP;
        _TxtATK.text = "ATK : " + _EnemyInfo._ATK;
    }
}
