/*
 * Shows a monster's picture and localized name once the stored dictionary flag for its _EnemyNo is
 * set. Otherwise it shows an empty placeholder.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListeItemMonsterDicGrid2 : MonoBehaviour {
    [Header("- UI -")]
    public Image _Pic;
    public Image _PicEmpty;
    public Text _TxtMonsterName;
    private DtoEnemy _EnemyInfo;
    public void Init(DtoEnemy enemy, DtoEnemyPic enemyPic) {
        bool isFound = ManagerGame.instance.GetMonsterDic(enemy._EnemyNo);
        if (isFound) {
            _PicEmpty.gameObject.SetActive(false);
            _Pic.gameObject.SetActive(true);
            _EnemyInfo = enemy;
            _Pic.sprite = enemyPic._SPRITE_DIC;
            _TxtMonsterName.text = I2.Loc.ScriptLocalization.Get("MONSTER/" + _EnemyInfo._EnemyNo);
        } else {
            _Pic.gameObject.SetActive(false);
            _PicEmpty.gameObject.SetActive(true);
        }
    }
}
