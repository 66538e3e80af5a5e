/*
 * Player stats kept as plain inspector fields: level, experience and its cap, health and its cap,
 * and base and weapon attack. The experience values are unsigned 64-bit numbers.
 */
using UnityEngine;

public class DtoPlayer : MonoBehaviour {

	/// <summary> 레벨 </summary>
	public int _Lv = 1;

	/// <summary> 경험치 </summary>
	public System.UInt64 _Exp = 0;

	/// <summary>  현재 체력 </summary>
	public long _HP = 100;

	/// <summary>  공격력 </summary>
	public long _ATK = 100;

	/// <summary> 무기 공격력 </summary>
	public long _WeaponATK = 0;

	/// <summary>  Max 경험치 </summary>
	public System.UInt64 _MaxExp = 0;

	/// <summary> MaxHp</summary>
	public long _MaxHp = 0;

}
