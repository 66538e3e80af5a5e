/*
 * When the object touches an enemy or boss, this spawns a hit effect on the target, plays the
 * first shared hit sound, sends the sibling DtoBullet's damage as a TakeDamage message, attaches
 * the optional debuff effect to the target and, if _IsCrashDestroy is set, destroys the bullet. If
 * one step throws, the exception is logged and the steps after it are skipped.
 */
using UnityEngine;
using System;

public class CollisionEffect : MonoBehaviour {

	[Header("- Collision Prefabs -")]
	public GameObject collisionPrefab;        // 충돌 시 사용되는 Prefab

	[Header("- Debuff Prefabs -")]
	public GameObject debuffPrefab;             // Tag 파티클에 영향을 받았을 시 출력될 Prefab

	public bool _IsCrashDestroy;

	private DtoBullet _Bullet;

	[Header("Config")]
	public bool enemyCollision = true;      // TAG_ENEMY와의 Collision을 유효화/무효화시킬 수 있다
	public bool groundCollision = true;
	public float collisionDuration = 1f;    // Collision오브젝트 소멸까지의 주기
	public float collisionHeight = 1f;

	void Start() 
	{
		_Bullet = GetComponent<DtoBullet>();
	}
    
	#region<< COLLISION >>
	/// <summary>
	/// 충돌처리
	/// </summary>
	/// <param name="other"></param>
	void OnTriggerEnter(Collider other)
	{
		if( other.gameObject == null )
            return;
			
		if (other.tag == "Enemy" || other.CompareTag("T_ENEMY_BOSS"))
		{
			if (enemyCollision)
			{
				try
				{
					// 초기 이팩트 생성
					SpawnCollisionEffect(other.gameObject.transform);

					// Sound 처리
					ManagerGame.instance.AudioPlayOneShot(ManagerPlay.instance._ArrSound[0]);

					// 타격 처리
					if ( other.gameObject != null )
					{
						other.gameObject.SendMessage("TakeDamage", _Bullet._Damage);
					}

					// Debuff 이팩트
					if (debuffPrefab != null)
					{
						// The debuff effect is parented to the enemy at its origin, so it moves
						// with the enemy and is destroyed along with it.
						GameObject debuffEffect = Instantiate(debuffPrefab);
						debuffEffect.transform.SetParent(other.gameObject.transform);
						debuffEffect.transform.localPosition = Vector3.zero;
					}

					if ( _IsCrashDestroy )
					{
						Destroy(this.gameObject);
					}
				}
				catch (Exception ex)
				{
					Debug.Log(ex.ToString());
				}
			}
		}
	}

	/// <summary>
	/// 최초 이팩트 소환
	/// </summary>
	/// <param name="target"></param>
	private void SpawnCollisionEffect(Transform target)
	{
		if (collisionPrefab != null)
		{
			Vector3    position = target.position;
			// The effect sits at the target's x and z, with its height raised to at least
			// collisionHeight. For example, a target at y 0 with a height of 1 gets the effect at
			// y 1.
			position.y = Mathf.Max(target.position.y, collisionHeight);
			Quaternion rotation = collisionPrefab.transform.rotation;
			GameObject instance = Instantiate(collisionPrefab, position, rotation);
			instance.transform.SetParent(target);

            // When collisionDuration is zero or less, no timed destroy is set and the effect stays
            // on the target.
            if (collisionDuration > 0)
				Destroy(instance.gameObject, collisionDuration);
		}
	}
	#endregion
}
