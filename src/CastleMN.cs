/*
 * Manages the castle's health. Init reads max HP from the castle upgrade item, attaches a pooled
 * HUD that follows the castle and fills its health bar. TakeDamage lowers current HP, updates the
 * HUD and calls GameOver once HP is zero or below. Init has to run before TakeDamage, because both
 * component references are set only there.
 */
using UnityEngine;

/// <summary>
/// 2018.03.22 00 주석추가
/// </summary>

[RequireComponent(typeof(HUDInfo))]
[RequireComponent(typeof(DtoCastle))]
public class CastleMN : MonoBehaviour {

    #region<< Variables >>
    [HideInInspector] public HUDInfo _HUD;
	[HideInInspector] public DtoCastle _CastleInfo;

	#endregion

	#region<< MonoBehaviour >>
	void Start () 
	{
   
    }
	/// <summary>
	/// 초기화
	/// </summary>
	public void Init()
	{
		_CastleInfo = GetComponent<DtoCastle>();
		_HUD = GetComponent<HUDInfo>();

		SetMaxHp();

		GameObject tmp = ObjectPoolManager.instance.GetHUD();
        // This starting position and scale are set before HUDFollowObject is given the castle
        // transform and the HUD offset to track.
        tmp.transform.position = new Vector3(0.0f, 100.0f, 0.0f);
        tmp.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
        tmp.AddComponent<HUDFollowObject>();
        tmp.GetComponent<HUDFollowObject>().setOffset(_HUD._Offset);
        tmp.GetComponent<HUDFollowObject>().setTarget(transform);
        tmp.transform.parent = GameObject.Find("GROUP_HUD").transform;



        _HUD.SetColor(Color.green);
        _HUD.setHUD(tmp);

        _HUD.setHealth(_CastleInfo._MaxHP);
	}
	/// <summary>
	/// 최대 체력 설정
	/// </summary>
	public void SetMaxHp()
	{
		// Max HP is the _AddBuff of the castle upgrade item at index 0. Current HP is reset to
		// full, so calling this during play also heals the castle.
		DtoShopItem db = ManagerPlay.instance._LibShop.GetItemInfo(ManagerGame.UPGRADE_ITEM_CASTLE, 0);
		_CastleInfo._MaxHP = db._AddBuff;
		_CastleInfo._NowHP = _CastleInfo._MaxHP;
		_HUD.setHealth(_CastleInfo._MaxHP);
	}
    #endregion
    
    #region<< DAMAGE >>
	/// <summary>
	/// 데미지 처리
	/// </summary>
	/// <param name="damage"></param>
	public void TakeDamage(long damage)
	{
		// In god mode the hit is ignored entirely, including the HUD update.
		if (ManagerGame.instance._IsGodMode)
			return;
		
		_CastleInfo._NowHP -= damage;

		_HUD.DamangeProcess(damage);

		// The check runs on every hit, so each hit that leaves HP at or below zero calls GameOver
		// again.
		if (_CastleInfo._NowHP <= 0)
		{
			ManagerPlay.instance.GameOver();
		}
	}
	#endregion
}
