/*
 * Inspector data for one enemy: whether it is a boss, its spawn order, its number and level, the
 * experience and gold it gives, its attack, and its current and max health. These are plain
 * fields, and no range checks are made on them.
 */
using UnityEngine;

[System.Serializable]
public class DtoEnemy : MonoBehaviour {

	/// <summary> 보스몹 여부 </summary>
	public bool _IsBoss = false;
	/// <summary> 몬스터가 나타날 순서 </summary>
	public int _OrderNo;

	/// <summary> 적 작물 고유번호 </summary>
	public string _EnemyNo = string.Empty;
	/// <summary> 적 작물 레벨 </summary>
	public int _EnemyLv = 1;
	/// <summary> 적 작물 경험치 획득량 </summary>
	public ulong _EnemyExp = 10;
	/// <summary> 적 작물 잡으면 주는 보상금액 </summary>
	public long _EnemyGold = 10;
	/// <summary> 적 작물 데미지 </summary>
	public long _ATK = 1;
	/// <summary> 현재 적 작물 체력 </summary>
	public long _HP = 1;
	/// <summary> 적 작물 최대 체력 </summary>
	public long _MaxHP = 1;

}
