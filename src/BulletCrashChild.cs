/*
 * Handles hits for a child collider of a bullet: a living enemy or boss takes the parent
 * DtoBullet's damage, and when _IsLightningChain is on, a chain spell is spawned at the hit point
 * and given the struck enemy. Any exception raised in the handler is logged.
 */
using System;
using UnityEngine;

/// <summary>
/// 2021.08.03
/// 탄 소멸 처리
/// </summary>

public class BulletCrashChild : MonoBehaviour {

	private DtoBullet _Bullet;
	private CollisionEffect _CollisionOption;

	public bool _IsLightningChain = false;
	public GameObject _SkillLightningChain;
	
	void Start() {
		_Bullet = GetComponentInParent<DtoBullet>();
	}

	#region<< COLLISION Bullet >>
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
				if (other.gameObject != null)
				{
					// Enemies already in the DIE state are skipped, so a dying body still touching
					// the bullet takes no more damage and starts no chain.
					bool isEnemyDie = other.gameObject.GetComponent<EnemyBase>()._ES == EnemyBase.EnemyState.DIE;
					if (isEnemyDie == false)
					{
						other.gameObject.SendMessage("TakeDamage", _Bullet._Damage);

						if (_IsLightningChain == true)
						{
							GameObject spell = Instantiate(_SkillLightningChain);
							Vector3 pos = transform.position;
							// The spell is placed at this child's x and z at a fixed height of 0.5
							// and parented to this child, then SpawnSpell gives it its first
							// target.
							pos.y = 0.5f;
							spell.transform.position = pos;
							spell.transform.parent = this.transform;
							spell.SendMessage("SpawnSpell", other.gameObject);
						}
					}
					
				}
			}
		}
		catch (Exception ex)
		{
			Debug.Log(ex.ToString());
		}
	}
	#endregion
}
