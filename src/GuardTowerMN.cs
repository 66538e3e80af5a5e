/*
 * A turret finds an enemy through its SphereCollider trigger, locks onto it and fires a spell
 * prefab at a fixed rate. Once a target is found the finder collider is switched off so no new
 * enemy replaces it. While the game is playing, Update switches it back on when the target is gone
 * or dead. The attack coroutine ticks every 0.1 seconds, adds up time, and once _AttackDelayTime
 * is passed spawns a bullet at _POS_ATTACK with damage from the tower upgrade item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuardTowerMN : MonoBehaviour {

	public GameObject _POS_ATTACK;	// 타격 위치

	[Header("- SPELL -")]
	/// <summary> 타워 탄 프리팹 </summary>
	public GameObject _PF_SPELL;
	/// <summary> Enemy를 찾는 Collider </summary>
	private SphereCollider _EnemyFindCollider;
	/// <summary> 타겟 적 </summary>
	public EnemyBase _EnemyTarget = null;
	/// <summary> Enemy List </summary>
	private List<GameObject> _LstEnemy;
	/// <summary> 적을 공격하는 코루틴 </summary>
	private Coroutine _LoopTargetAttack;
	/// <summary> 적을 찾았으면 true </summary>
	private bool _IsFind = false;
	/// <summary> 공격 딜레이 시간변수 </summary>
	private float _AttackDelayTimeNow = 0f;

	[Header("- Attribute -")]
	/// <summary> 공격 딜레이 시간 </summary>
	public float _AttackDelayTime = 0.5f;
	/// <summary> 공격력 </summary>
	public long _TowerDamage = 10;

    void Start () {

        _LstEnemy = new List<GameObject>();
        // The SphereCollider on this object acts as the detection range.
        _EnemyFindCollider = GetComponent<SphereCollider>();

        // Skill Damage 처리
        Invoke("UpdateAttackDamage", 2.0f);
    }

    void Update ()
	{
		// 타켓이 없을때 TargetFind를 Enable
		if (_EnemyFindCollider.enabled == false && ManagerPlay.instance._GS == ManagerPlay.GameState.GMAE_PLAY)
		{
			// A destroyed target compares equal to null under Unity's object rules, so both a
			// destroyed target and a dying one reopen the search.
			if (_EnemyTarget == null || (_EnemyTarget != null && _EnemyTarget._ES == EnemyBase.EnemyState.DIE))
				_EnemyFindCollider.enabled = true;
		}
    }

	/// <summary>
	/// 공격력 업데이트
	/// </summary>
	public void UpdateAttackDamage()
	{
		try
		{
			// Damage is the _AddBuff of the tower upgrade item at index 0. If the lookup throws,
			// the previous damage is kept.
			DtoShopItem db = ManagerPlay.instance._LibShop.GetItemInfo(ManagerGame.UPGRADE_ITEM_TOWER, 0);
			_TowerDamage = db._AddBuff;
		}
		catch (System.Exception)
		{
			
		}
	}

	#region<< 적을 찾았을때 처리 >>
    private void StartLoopTargetAttack()
	{
		// Stopping first means only one attack coroutine runs, even when a new target is found
		// while one is still active.
		StopLoopTargetAttack();

		_LoopTargetAttack = StartCoroutine("LoopTargetAttack");
	}

	private void StopLoopTargetAttack()
	{
		if( _LoopTargetAttack != null )
		{
			StopCoroutine( _LoopTargetAttack );
			_LoopTargetAttack = null;
		}
	}

	IEnumerator LoopTargetAttack()
	{
		float delayTime = 0.1f;
		// The loop runs until the target is gone or dead. Time is added in 0.1 second
		// steps, so with the default 0.5 second delay a shot fires about every half second. The
		// timer also grows when the game is not playing, so the first check after play resumes can
		// fire at once.
		while(_EnemyTarget != null && _EnemyTarget._ES != EnemyBase.EnemyState.DIE)
		{
			// 공격 Delay
			_AttackDelayTimeNow += delayTime;

			if (ManagerPlay.instance._GS == ManagerPlay.GameState.GMAE_PLAY)
			{
				// 딜레이 지나면 공격함
				if (_AttackDelayTimeNow >= _AttackDelayTime)
				{
					_AttackDelayTimeNow = 0.0f;

					DtoShopItem db = ManagerPlay.instance._LibShop.GetItemInfo(ManagerGame.UPGRADE_ITEM_TOWER, 0);
					_TowerDamage = db._AddBuff;

					// The spell is spawned with the tower's rotation, and the damage is written
					// onto its DtoBullet, which the bullet's hit scripts send to the enemy.
					GameObject spell = Instantiate(_PF_SPELL, _POS_ATTACK.transform.position, this.transform.rotation);
					DtoBullet bullet = spell.GetComponent<DtoBullet>();
					bullet._Damage = _TowerDamage;
				}
			}

			yield return new WaitForSeconds(delayTime);
		}
    }

	#endregion

	#region<< Bullet 충돌처리 >>
	/// <summary>
	/// 충돌처리
	/// </summary>
	/// <param name="other"></param>
	void OnTriggerEnter(Collider other)
	{
		try
		{
			if (other.tag == "Enemy" || other.CompareTag("T_ENEMY_BOSS"))
			{
				// Turning the finder off first keeps enemies that enter range later from taking
				// over the target until Update turns it back on.
				_EnemyFindCollider.enabled = false;

				_EnemyTarget = other.gameObject.GetComponent<EnemyBase>();

				// 적을 공격하는 루틴 실행
				StartLoopTargetAttack();
			}
		}
		catch (System.Exception)
		{

		}
	}
    #endregion
}
