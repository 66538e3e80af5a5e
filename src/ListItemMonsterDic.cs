/*
 * Fills a monster entry with its level, its raw _EnemyNo as the name, and its HP and ATK. The exp
 * text and slider are left untouched here.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemMonsterDic : MonoBehaviour {
    [Header("- UI -")]
    public Image _ImgPic;
    public Text _TxtLv;
    public Text _TxtEnemyName;
    public Text _TxtHP;
    public Text _TxtATK;
    public Text _TxtExp;
    public Slider _SliderExp;
    private DtoEnemy _EnemyInfo;
    public void Init(DtoEnemy enemyInfo) {
        _EnemyInfo = enemyInfo;
        _TxtLv.text = "Lv." + _EnemyInfo._EnemyLv;
        _TxtEnemyName.text = _EnemyInfo._EnemyNo;
        _TxtHP.text = "HP : " + _EnemyInfo._HP;
        _TxtATK.text = "ATK : " + _EnemyInfo._ATK;
    }
}
