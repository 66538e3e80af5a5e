/*
 * Holds the state one enemy shares with its behaviour component: the current EnemyState, the
 * DtoEnemy stat record and the HUD. Start loads stats by level through either the normal or the
 * boss lookup. It then takes a HUD object from the pool, makes it follow this transform under
 * GROUP_HUD and sets its health. Event-zone enemies then get boosted stats. EnemyDestroy passes
 * the stat record to the play manager once a death is reported.
 */
using UnityEngine;

// Base Script - NPC, Enemy 

/// <summary>
/// RequireComponent를 사용하여 스크립트가 컴포넌트에 종속 되도록 강제 한다. (Require a script to have a component.)
/// </summary>
/// <remarks>
/// EnemyState, _EnemyInfo, _IsStayState, _IsEvzone 등의 정보는 enemy child instance에 중복으로 갖고 있지 않고, 하나의 클래스에서 정보를 갖도록 설계 
/// Enemy 잡는 부분 - EnemyDestroy() > ManagerPlay.instance.CheckEnemyKill(_EnemyInfo); 매니저에게 넘긴 후 Kill Count 계산
/// 이벤트존 Enemy hp, exp, gold 그 밖의 정보 초기화
/// HUD 동적 생성 하고 리스트에 추가 시킴 - _HUD 정보도 하나의 클래스에서 정보를 갖도록 설계 
/// </remarks>
[RequireComponent(typeof(DtoEnemy))]
public class EnemyBase : MonoBehaviour {
	/// <summary>
	/// Custom Enum
	/// </summary>
	[HideInInspector] public enum EnemyState { IDLE, MOVE, ATTACK, HIT, DIE }
	/// <summary>
	/// The one state the behaviour script reads and writes; its Update stops on DIE and starts
	/// attacks only from IDLE.
	/// </summary>
	public EnemyState _ES;

	/// <summary>
	/// Enemy child instance
	/// </summary>
	[HideInInspector] public HUDInfo _HUD;
	[HideInInspector] public DtoEnemy _EnemyInfo;

	/// <summary>
	/// Enemy는 Stay 시키는 State가 존재 한다
	/// </summary>
	[HideInInspector] public bool _IsStayState = false;
	/// <summary>
	/// 이벤트존에서 Enemy는 attack unit에게 먼저 어그로를 끌리게 되는데 Enemy들은 어그로를 끌 target이 없으므로 추적을 하지 않고 이벤트구간에 머물게 되는것을 제어한다.
	/// </summary>
	[HideInInspector] public bool _IsEvzone;

	[Header("- Target stopDistance -")]
	public float _StopDistanceCastle = 3f;
	/// <summary>
	/// Copied into the NavMeshAgent stopping distance: the castle value while the castle is
	/// targeted, the allience value while the player or an allied unit is targeted.
	/// </summary>
	public float _StopDistanceAllience = 1.5f;

	// Use this for initialization
	public void Start() {
		_EnemyInfo = GetComponent<DtoEnemy>();
		// Monster info data load
		if (!_EnemyInfo._IsBoss) { // Normal Monster
			// Passed by ref so the lookup fills this same component; _IsBoss must already be set
			// when Start runs.
			ManagerPlay.instance._LibDictionary.GetEnemyInfoByLevel(ref _EnemyInfo);
		} else { // Boss Monster
			ManagerPlay.instance._LibDictionary.GetEnemyBossInfoByLevel(ref _EnemyInfo);
		}
		// Enemy HUD 정보 동적 생성후 Enemy object의 자식으로 추가 시킨다
		GameObject goHUD = ObjectPoolManager.instance.GetHUD();
		goHUD.transform.position = new Vector3(0, 100, 0);
		goHUD.AddComponent<HUDFollowObject>();
		goHUD.GetComponent<HUDFollowObject>().setOffset(GetComponent<HUDInfo>()._Offset);
		goHUD.GetComponent<HUDFollowObject>().setTarget(transform);
		goHUD.transform.parent = GameObject.Find("GROUP_HUD").transform;
		_HUD = GetComponent<HUDInfo>();
		_HUD.setHUD(goHUD);
		// The bar is sized from the loaded HP, so the lookup above has to run first.
		_HUD.setHealth(_EnemyInfo._HP);

		if (_IsEvzone) {
			InitEvzone();
		}
	}

	/// <summary>
	/// Enemy destroy
	/// </summary>
	public void EnemyDestroy() {
		ManagerPlay.instance.CheckEnemyKill(_EnemyInfo);
	}

	/// <summary>
	/// Initialize Event mode
	/// </summary>
	public void InitEvzone() {
		// Example: HP 100, exp 3 and gold 10 become HP 500, exp 60 and gold 200, and the bar is
		// reset to the new HP.
		_EnemyInfo._HP *= 5;
		_EnemyInfo._EnemyExp *= 20;
		_EnemyInfo._EnemyGold *= 20;
		_HUD.setHealth(_EnemyInfo._HP);
	}
}
