/*
 * Drives a humanoid enemy each frame through the EnemyBase state, using an Animator and a
 * NavMeshAgent. Start picks the castle as the default target, or the Player-tagged object when
 * there is no castle, and sets the matching stopping distance. Update walks toward the target,
 * idles once inside the stopping distance and, from idle, starts an attack every _AttackDelayTime
 * seconds; the damage lands _PlayerAttackCallTime seconds later through SendMessage. Player or
 * allied units entering the trigger are collected, and while the castle is the target the closest
 * of them takes over. TakeDamage lowers the shared HP and calls ActionDie at zero or below.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// RequireComponent - Animator / NavMeshAgent / EnemyBase
/// </summary>
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(EnemyBase))]
public class EnemyChildHumanoidNormal : MonoBehaviour, IEnemyAcNormal {
	/// <summary>
	/// Attribute
	/// </summary>
	[Header("- Attribute -")]
	public bool _PlayerInRange;
	[HideInInspector] public EnemyBase _EnemyBase;
	private Animator _Anim;
	private NavMeshAgent _Agent;
	/// <summary>
	/// Read from layer 0 at the start of every Update, which compares its hash with the Idle state hash.
	/// </summary>
	private AnimatorStateInfo _AnimBaseState;
	#region [ - Animation state hash code - ]

	// Animation state hash code
	static int AnimState_Idle = Animator.StringToHash("Base Layer.Idle");
	static int AnimState_Walk = Animator.StringToHash("Base Layer.Walk");
	static int AnimState_Attack = Animator.StringToHash("Base Layer.Attack");
	static int AnimState_Hit = Animator.StringToHash("Base Layer.Hit");
	static int AnimState_Die = Animator.StringToHash("Base Layer.Die");
	#endregion

	public GameObject _Target;
	private GameObject _TargetCastle;
	/// <summary>
	/// Filled by OnTriggerEnter, pruned by OnTriggerExit and emptied when FindAllienceCheck picks a
	/// target from it.
	/// </summary>
	private System.Collections.Generic.List<GameObject> _LstFindAllience; // Boss Enemy attack 1순위로 유저 유닛 

	/// <summary>
	/// Reset to zero by every trigger entry, so a pick waits at least _MaxFindAllienceDelayTime
	/// after the latest arrival.
	/// </summary>
	private float _NowFindAllienceDelayTime; // 검색 DelayTime
	public float _PlayerAttackCallTime = 3;

	/// <summary>
	/// The counter for this delay keeps growing while the enemy walks, so an enemy that arrives
	/// after more than 2 s attacks on its first idle frame in range.
	/// </summary>
	public float _AttackDelayTime = 2;
	private float _AttackNowTime;
	private float _MaxFindAllienceDelayTime = 1;


	#region [ - Virtual Method - ]

	// Use this for initialization
	void Start() {
		_Anim = GetComponent<Animator>();
		_AnimBaseState = _Anim.GetCurrentAnimatorStateInfo( 0 );
		_Agent = GetComponent<NavMeshAgent>();

		_EnemyBase = GetComponent<EnemyBase>();

		// attack target data insert
		_TargetCastle = GameObject.FindWithTag("T_CASTLE");
		// With no castle in the scene the player becomes the default target and gets the shorter
		// allience stopping distance.
		if (_TargetCastle == null) { // 성이 없을 경우 player
			_TargetCastle = GameObject.FindWithTag("Player");
			_Agent.stoppingDistance = _EnemyBase._StopDistanceAllience;
		} else {
			_Agent.stoppingDistance = _EnemyBase._StopDistanceCastle;
		}
		_Target = _TargetCastle;

		_LstFindAllience = new System.Collections.Generic.List<GameObject>();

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
		// Event-zone enemies do nothing until OnTriggerEnter clears the flag.
		if (_EnemyBase._IsEvzone) {
			return;
		} else {
			// enemy dead send message all
			if (_EnemyBase._ES == EnemyBase.EnemyState.DIE || _EnemyBase._IsStayState) {
				return;
			}
			
			// Animation play 중 ATTACK, HIT, DIE의 state의 animation play가 끝나면 IDLE로 되돌림
			_AnimBaseState = _Anim.GetCurrentAnimatorStateInfo( 0 );
			if (_EnemyBase._ES != EnemyBase.EnemyState.IDLE && _AnimBaseState.fullPathHash == AnimState_Idle) {
				ActionIdle();
			}
			
			// 게임 종료 시 모든 character들은 멈추고 IDLE state로 넘기옴
			if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY && _EnemyBase._ES != EnemyBase.EnemyState.IDLE) {
				// Outside play, a non-idle enemy is forced idle with its agent off; the early
				// return below then skips all movement and attack logic.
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
				// PlayerAttackDamage rechecks this flag when a delayed hit lands, so a target that
				// has moved past the stopping distance by then takes no damage.
				_PlayerInRange = false;
			} else {
				_PlayerInRange = true;
			}

			// Idle state의 apply who out of stopping distance to move state  
			if (_EnemyBase._ES == EnemyBase.EnemyState.IDLE && Vector3.Distance(_Target.transform.position, transform.position) > _Agent.stoppingDistance) {
				ActionMove();
				_Agent.enabled = true;
			}

			// The destination is refreshed every frame so a moving target is followed. On arrival
			// the enemy goes idle with the agent off, and the IDLE branch above turns the agent
			// back on if the target pulls away.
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
				// Reached only when in range, in IDLE, and the delay has passed. Example with
				// delay 2: the counter reaches 2, resets to 0, and the ATTACK state blocks another
				// attack until the state returns to IDLE.
				_AttackNowTime = 0;
				ActionAttack();
			}

			// Find out ally unit
			_NowFindAllienceDelayTime += Time.deltaTime;
			if (_NowFindAllienceDelayTime >= _MaxFindAllienceDelayTime) {
				// The timer is not reset after a check, so after 1 s the search runs every frame
				// while candidates remain.
				if (_Target == null || _LstFindAllience.Count > 0) {
					FindAllienceCheck();
				}
			}
		}

		// Attack Target이 없을 경우 Castle을 attack target으로 지정
		if (_Target == null) {
			// Runs after the block above in the same frame, so a target cleared by OnTriggerExit
			// or destroyed is replaced at once by the default target, with its stopping distance.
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
			// Turns toward the target, then forces the body's height to 0.
			transform.LookAt(_Target.transform);
			Vector3 bodyPos = transform.position;
			bodyPos.y = 0;
			transform.position = bodyPos;
		}
		AnimAttack();
		// The hit is deferred by _PlayerAttackCallTime (3 s by default); range and death are
		// checked when it fires, not now.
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
		_Agent.enabled = false;
		AnimDie();
		// The tag becomes T_DIE and both colliders are disabled so trigger contacts end; the HUD
		// sits under GROUP_HUD rather than this enemy, so it is destroyed on its own.
		transform.SetParent(null);
		gameObject.tag = "T_DIE";
		GetComponent<CapsuleCollider>().enabled = false;
		GetComponentInChildren<SphereCollider>().enabled = false;
		Destroy(_EnemyBase._HUD._GoHUD.gameObject);

		// Broadcast to manager that an enemy has died
		_EnemyBase.EnemyDestroy();

		// The body stays for 4 seconds after death, then ActionLast destroys it.
		Invoke("ActionLast", 4f);
	}

	public void ActionLast() {
		Destroy(this.gameObject);
	}
	#endregion


	#region [ - Anim - ]
	// Animation method
	void AnimIdle() {
		_Anim.SetBool("Walk", false);
	}
	void AnimMove() {
		_Anim.SetBool("Walk", true);
	}

	// Animaion Attack method
	void AnimAttack() {
		_Anim.SetTrigger("Attack");
	}
	void AnimHit() {
		_Anim.SetTrigger("Hit");
	}
	void AnimDie() {
		_Anim.SetTrigger("Die");
	}
	#endregion

	#region [ - Attack handling - ]
	private void PlayerAttackDamage() {
		if (_PlayerInRange && _EnemyBase._ES != EnemyBase.EnemyState.DIE) {
			// Damage goes to whatever _Target is when the invoke fires, which may differ from the
			// target at attack time.
			_Target.SendMessage( "TakeDamage", _EnemyBase._EnemyInfo._ATK );
		}
	}

	/// <summary>
	/// Called through SendMessage by attackers and ignored after death, so ActionDie runs once.
	/// Example: HP 30 hit for 50 drops to -20 and the enemy dies.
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
		// 1 to 5 map to IDLE, MOVE, ATTACK, HIT and DIE; any other number falls back to idle.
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
		// Only a castle-tagged or null target can be replaced, so a chosen unit is kept until
		// OnTriggerExit clears it.
		if (_Target != null && !_Target.CompareTag("T_CASTLE")) return;

		int maxList = _LstFindAllience.Count;
		if (maxList > 0) {
			int idx = -1;  // min number index
			// Units 999 or more away never win and leave idx at -1, which keeps the list. Example:
			// distances 4 and 2.5 pick index 1.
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
				// Units still inside the trigger but not chosen must leave and enter again to
				// become candidates.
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
			// No duplicate check: a unit leaves the list when it leaves the trigger.
			_LstFindAllience.Add(other.gameObject);

			if (_EnemyBase._IsEvzone) { // 이벤트 모드
				// Any player or allied contact ends the event-zone hold for good, letting Update
				// run.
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
			// A unit that leaves is no longer a candidate, and the target is cleared only when it is
			// the unit that left.
			_LstFindAllience.Remove(other.gameObject);
			if (_Target == other.gameObject) {
				_Target = null;
			}
		}
	}
	#endregion

}
