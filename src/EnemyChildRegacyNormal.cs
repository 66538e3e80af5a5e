/*
 * Runs the same chase-and-attack loop on the shared EnemyBase state, but plays clips on a legacy
 * Animation component by the names in the ANIM_ fields. Start chooses the castle, or the
 * Player-tagged object when there is none, as the default target and sets wrap modes so attack,
 * hit and die play once. Update moves a NavMeshAgent toward the target, idles inside the stopping
 * distance, starts timed attacks whose damage arrives later, and returns to IDLE when the attack
 * clip stops. Player or allied units entering the trigger can take over from the castle as target,
 * and TakeDamage ends in ActionDie at zero HP.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// RequireComponent - Animation / EnemyBase
/// </summary>
[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(EnemyBase))]
public class EnemyChildRegacyNormal : MonoBehaviour {
	/// <summary>
	/// Attribute
	/// </summary>
	[Header("- Attribute -")]
	[HideInInspector] public EnemyBase _EnemyBase;
	public bool _PlayerInRange;
	private Animation _Anim;
	private NavMeshAgent _Agent;
	private AnimatorStateInfo _AnimBaseState;

	private GameObject _TargetCastle;
	public GameObject _Target;
	/// <summary>
	/// Candidates added by OnTriggerEnter, removed by OnTriggerExit and cleared after one is chosen.
	/// </summary>
	private System.Collections.Generic.List<GameObject> _LstFindAllience; // Boss Enemy attack 1순위로 유저 유닛 

	/// <summary>
	/// Zeroed on each trigger entry, so the choice waits at least 1 s after the newest arrival.
	/// </summary>
	private float _NowFindAllienceDelayTime; // 검색 DelayTime
	/// <summary>
	/// Seconds from the start of an attack to the PlayerAttackDamage call.
	/// </summary>
	public float _PlayerAttackCallTime = 3f;

	/// <summary>
	/// Minimum seconds between attacks; the counter also grows while moving or attacking, so only
	/// the IDLE check limits the pace.
	/// </summary>
	public float _AttackDelayTime = 2;
	private float _AttackNowTime;
	private float _MaxFindAllienceDelayTime = 1;


	#region [ - Animation key - ]

	// Animation key
	[Header("- Animation Match Name -")]
	public string ANIM_IDLE = "idle";
	/// <summary>
	/// Each name must match a clip on the Animation component; Start indexes them directly.
	/// </summary>
	public string ANIM_RUN = "run";
	public string ANIM_ATTACK = "attack";
	public string ANIM_HIT = "gethit";
	public string ANIM_DIE = "die";
	#endregion

	#region [ - Virtual Method - ]

	// Use this for initialization
	void Start() {
		_Anim = GetComponent<Animation>();
		_Agent = GetComponent<NavMeshAgent>();

		_EnemyBase = GetComponent<EnemyBase>();

		// attack target data insert
		_TargetCastle = GameObject.FindWithTag("T_CASTLE");
		if (_TargetCastle == null) { // 성이 없을 경우 player
			_TargetCastle = GameObject.FindWithTag("Player");
			// Without a castle the player is the default target, chased at the allience stopping
			// distance.
			_Agent.stoppingDistance = _EnemyBase._StopDistanceAllience;
		} else {
			_Agent.stoppingDistance = _EnemyBase._StopDistanceCastle;
		}
		_Target = _TargetCastle;

		_LstFindAllience = new System.Collections.Generic.List<GameObject>();

		// Animation key
		_Anim[ANIM_IDLE].wrapMode = WrapMode.Loop;
		// Idle and run loop; hit, attack and die play once, which is what lets
		// IsPlaying(ANIM_ATTACK) turn false and end an attack in Update.
		_Anim[ANIM_RUN].wrapMode = WrapMode.Loop;
		_Anim[ANIM_HIT].wrapMode = WrapMode.Once;
		_Anim[ANIM_ATTACK].wrapMode = WrapMode.Once;
		_Anim[ANIM_DIE].wrapMode = WrapMode.Once;

		Init();
	}

	/// <summary>
	/// Initialize
	/// </summary>
	void Init() {
		ActionIdle();
	}

	// Update is called once per frame
	void Update() {
		// Event-zone enemies stay put until a player or allied contact clears the flag.
		if (_EnemyBase._IsEvzone) {
			return;
		} else {
			// enemy dead send message all
			if (_EnemyBase._ES == EnemyBase.EnemyState.DIE || _EnemyBase._IsStayState) {
				return;
			}

			// Animation play 중 ATTACK, HIT, DIE의 state의 animation play가 끝나면 IDLE로 되돌림
			if (_EnemyBase._ES == EnemyBase.EnemyState.ATTACK && !_Anim.IsPlaying( ANIM_ATTACK )) {
				// Only ATTACK is returned to IDLE here, as soon as its single-play clip is no
				// longer playing.
				ActionIdle();
			}

			// 게임 종료 시 모든 character들은 멈추고 IDLE state로 넘기옴
			if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY && _EnemyBase._ES != EnemyBase.EnemyState.IDLE) {
				// Outside play, a non-idle enemy is forced idle and its agent switched off before
				// the early return below.
				ActionIdle();
				_Agent.enabled = false;
			}
		}

		// 게임 플레이 상태가 아닐 경우 제어
		if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY) return;

		// Attack Target이 있을 경우
		if (_Target != null) {
			// Exceed the stopping distance
			if (Vector3.Distance(_Target.transform.position, transform.position) > _Agent.stoppingDistance) {
				// Checked again by PlayerAttackDamage when the deferred hit fires.
				_PlayerInRange = false;
			} else {
				_PlayerInRange = true;
			}

			// Idle state의 apply who out of stopping distance to move state  
			if (_EnemyBase._ES == EnemyBase.EnemyState.IDLE && Vector3.Distance(_Target.transform.position, transform.position) > _Agent.stoppingDistance) {
				ActionMove();
				_Agent.enabled = true;
			}

			// While moving, the path is renewed every frame; once within the stopping distance the
			// enemy idles and the agent is disabled, to be re-enabled by the IDLE branch.
			if (_EnemyBase._ES == EnemyBase.EnemyState.MOVE && Vector3.Distance(_Target.transform.position, transform.position) > _Agent.stoppingDistance) {
				if (!_Agent.enabled) {
					_Agent.enabled = true;
				}
				_Agent.SetDestination(_Target.transform.position);
			} else if (_EnemyBase._ES == EnemyBase.EnemyState.MOVE && Vector3.Distance(_Target.transform.position, transform.position) <= _Agent.stoppingDistance) {
				ActionIdle();
				_Agent.enabled = false;
			}

			// Attack
			_AttackNowTime += Time.deltaTime;
			// ES 공격중일땐 다른 공격동작을 하지 않게 해야 한다. - IDLE != it's state will to attack
			if (_PlayerInRange && _EnemyBase._ES == EnemyBase.EnemyState.IDLE && _AttackNowTime >= _AttackDelayTime) {
				// Example with delay 2: in range and idle after 2 s, the counter resets and ATTACK
				// blocks the next attack until the clip ends.
				_AttackNowTime = 0;
				ActionAttack();
			}

			// Find out ally unit
			_NowFindAllienceDelayTime += Time.deltaTime;
			// The delay counter is not reset here, so after 1 s the check repeats every frame
			// while the list is non-empty.
			if (_NowFindAllienceDelayTime >= _MaxFindAllienceDelayTime) {
				if (_Target == null || _LstFindAllience.Count > 0) {
					FindAllienceCheck();
				}
			}
		}

		// Attack Target이 없을 경우 Castle을 attack target으로 지정
		if (_Target == null) {
			// A cleared or destroyed target is replaced by the default target in the same frame,
			// with that target's stopping distance.
			_Target = _TargetCastle;
			_Agent.stoppingDistance = _TargetCastle != null && _TargetCastle.CompareTag("Player") ? _EnemyBase._StopDistanceAllience : _EnemyBase._StopDistanceCastle; // stopDistance를 고친다 유저유닛을 향해 공격할 때는 1.5f로 성을 공격할 때는 3f로
		}
	}
	#endregion


	#region [ - Custom Virtual Method - ]

	// IDLE
	public void ActionIdle() {
		_EnemyBase._ES = EnemyBase.EnemyState.IDLE;
		AnimIdle();
	}

	// MOVE
	public void ActionMove() {
		_EnemyBase._ES = EnemyBase.EnemyState.MOVE;
		AnimMove();
	}

	// ATTACK
	public void ActionAttack() {
		_EnemyBase._ES = EnemyBase.EnemyState.ATTACK;
		if (_Target != null) {
			// Faces the target, then sets the body's height to 0.
			transform.LookAt( _Target.transform );
			Vector3 bodyPos = transform.position;
			bodyPos.y = 0;
			transform.position = bodyPos;
		}
		AnimAttack();
		// Damage is applied _PlayerAttackCallTime seconds later, subject to range and death at
		// that moment.
		Invoke("PlayerAttackDamage", _PlayerAttackCallTime);
	}

	// HIT
	public void ActionHit() {
		_EnemyBase._ES = EnemyBase.EnemyState.HIT;
		AnimHit();
	}

	// DIE
	public void ActionDie() {
		_EnemyBase._ES = EnemyBase.EnemyState.DIE;
		// Agent off, T_DIE tag and disabled colliders stop movement and trigger contacts; the
		// pooled HUD lives under GROUP_HUD, so it is destroyed separately.
		_Agent.enabled = false;
		AnimDie();
		transform.SetParent(null);
		gameObject.tag = "T_DIE";
		GetComponent<CapsuleCollider>().enabled = false;
		GetComponentInChildren<SphereCollider>().enabled = false;
		Destroy(_EnemyBase._HUD._GoHUD.gameObject);

		// Broadcast to manager that an enemy has died
		_EnemyBase.EnemyDestroy();

		// The body remains 4 seconds for the die clip, then ActionLast removes it.
		Invoke("ActionLast", 4f);
	}

	public void ActionLast() {
		Destroy(this.gameObject);
	}
	#endregion


	#region [ - Anim - ]
	// Animation method
	void AnimIdle() {
		_Anim.CrossFade( ANIM_IDLE );
	}
	void AnimMove() {
		_Anim.CrossFade( ANIM_RUN );
	}

	// Animaion Attack method
	void AnimAttack() {
		_Anim.CrossFade( ANIM_ATTACK );
		// The idle clip is queued to cross-fade in once the attack clip finishes.
		_Anim.CrossFadeQueued( ANIM_IDLE );
	}
	void AnimHit() {
		_Anim.CrossFade( ANIM_HIT );
		_Anim.CrossFadeQueued( ANIM_IDLE );
	}
	void AnimDie() {
		_Anim.CrossFade( ANIM_DIE );
	}
	#endregion

	#region [ - Attack handling - ]
	/// <summary>
	/// Sends TakeDamage to the current _Target, which may have changed since the attack began.
	/// </summary>
	private void PlayerAttackDamage() {
		if (_PlayerInRange && _EnemyBase._ES != EnemyBase.EnemyState.DIE) {
			_Target.SendMessage( "TakeDamage", _EnemyBase._EnemyInfo._ATK );
		}
	}

	/// <summary>
	/// Ignored once dead, so a second lethal hit cannot run ActionDie again. Example: HP 10 hit for
	/// 25 becomes -15 and the enemy dies.
	/// </summary>
	public void TakeDamage(long damage) {
		if (_EnemyBase._ES != EnemyBase.EnemyState.DIE) {
			_EnemyBase._EnemyInfo._HP -=  damage;
			_EnemyBase._HUD.DamangeProcess(damage);

			if (_EnemyBase._EnemyInfo._HP <= 0) {
				ActionDie();
			}
		}
	}
	#endregion


	/// <summary>
	/// Animation event delegate method.
	/// </summary>
	/// <remarks>
	/// Action - 액션 번호로 실행
	/// </remarks>
	public void OnActionNumber(int num) {
		// 1 to 5 select IDLE, MOVE, ATTACK, HIT, DIE; other values fall back to IDLE.
		switch (num) {
		case 1: ActionIdle();	break;
		case 2: ActionMove();	break;
		case 3: ActionAttack();	break;
		case 4: ActionHit();	break;
		case 5: ActionDie();	break;
		default: ActionIdle();	break;
		}
	}


	/// <summary>
	/// Find ally unit
	/// </summary>
	private void FindAllienceCheck() {
		// A unit already targeted is never swapped for a closer one; only a castle-tagged or null
		// target is replaced.
		if (_Target != null && !_Target.CompareTag("T_CASTLE")) return;

		int maxList = _LstFindAllience.Count;
		if (maxList > 0) {
			int idx = -1;  // min number index
			// Anything 999 or more away is never picked, idx stays -1 and the list is kept.
			// Example: distances 6 and 3 choose index 1.
			float minValue = 999f;
			// 현재 Enemy 와 lists 중 가장 가까운 것을 고른다
			for (int i = 0; i < maxList; i++) {
				if (_LstFindAllience[i] == null) continue; // destroyed since it entered
				float d = Vector3.Distance(transform.position, _LstFindAllience[i].transform.position);
				if (minValue > d) {
					minValue = d; // min number save
					idx = i;      // min number index
				}
			}
			if (idx > -1) {
				_Target = _LstFindAllience[idx];
				_Agent.stoppingDistance = _EnemyBase._StopDistanceAllience;
				// Unchosen units must re-enter the trigger to be considered again.
				_LstFindAllience.Clear();
			}
		}
	}

	#region [ - Trigger - ]
	// Enemy Trigger Tag - Player, T_ALLIENCE
	// Triggers so enemy to react against other units like  by players camp and players soldiers.
	private void OnTriggerEnter(Collider other) {
		if (other.CompareTag("Player") || other.CompareTag("T_ALLIENCE")) {
			_NowFindAllienceDelayTime = 0;
			// Added without a duplicate check.
			_LstFindAllience.Add(other.gameObject);

			if (_EnemyBase._IsEvzone) { // 이벤트 모드
				// Any player or allied contact permanently releases an event-zone enemy.
				_EnemyBase._IsEvzone = false;
			}
		}
	}

	/// <summary>
	/// Triggers so enemy to react against other units like  by players camp and players soldiers.
	/// </summary>
	/// <param name="other"></param>
	private void OnTriggerExit(Collider other) {
		if (other.CompareTag("Player") || other.CompareTag("T_ALLIENCE")) {
			// The leaving unit is no longer a candidate, and clears the target only if it is the target.
			_LstFindAllience.Remove(other.gameObject);
			if (_Target == other.gameObject) {
				_Target = null;
			}
		}
	}
	#endregion

}
