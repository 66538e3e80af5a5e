public class ListItemMonsterDicGrid : UnityEngine.MonoBehaviour {
    [UnityEngine.HeaderAttribute("- UI -")]
    public UnityEngine.UI.Image _Pic;
    public UnityEngine.UI.Text _TxtMonsterName;
    private DtoEnemy _EnemyInfo;
    public void Init(DtoEnemy enemy) {
        _EnemyInfo = enemy;
        _TxtMonsterName.text = _EnemyInfo._EnemyNo;
    }
}
