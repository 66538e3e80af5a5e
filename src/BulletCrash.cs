/*
 * When the bullet's trigger touches an enemy or boss collider, and the sibling CollisionEffect has
 * enemyCollision on, it plays the first clip of the play manager's sound array and sends the
 * bullet's damage to the target as a TakeDamage message. Both sibling components are looked up
 * once in Start.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 2021.08.03
/// 탄 소멸 처리
/// </summary>
[RequireComponent(typeof(DtoBullet))]
[RequireComponent(typeof(CollisionEffect))]
public class BulletCrash : MonoBehaviour {

	private DtoBullet _Bullet;
	private CollisionEffect _CollisionOption;
	
	void Start() {
		_Bullet = GetComponent<DtoBullet>();
		_CollisionOption = GetComponent<CollisionEffect>();
	}

	#region<< COLLISION Bullet >>
	/// <summary>
	/// 충돌처리
	/// </summary>
	/// <param name="other"></param>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == null)
			return;

		if (other.tag == "Enemy" || other.CompareTag("T_ENEMY_BOSS"))
		{
			if (_CollisionOption.enemyCollision)
			{
				ManagerGame.instance.AudioPlayOneShot(ManagerPlay.instance._ArrSound[0]);
				// The damage is read from DtoBullet at the moment of the hit, so any value written
				// after spawning is the one that is dealt.
				other.gameObject.SendMessage("TakeDamage", _Bullet._Damage);
			}
		}
	}
	#endregion
}
