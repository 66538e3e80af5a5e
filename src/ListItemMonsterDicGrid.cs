/*
 * Keeps the given enemy and shows its raw _EnemyNo as the name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemMonsterDicGrid : MonoBehaviour {
    [Header("- UI -")]
    public Image _Pic;
    public Text _TxtMonsterName;
    private DtoEnemy _EnemyInfo;
    public void Init(DtoEnemy enemy) {
        _EnemyInfo = enemy;
        _TxtMonsterName.text = _EnemyInfo._EnemyNo;
    }
}
