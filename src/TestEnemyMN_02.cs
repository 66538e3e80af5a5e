/*
 * A test enemy that chases the object tagged Player with a NavMeshAgent and drives an Animator
 * through paired state and animation methods. Each frame it falls back to IDLE when the animator
 * is in Idle. It starts walking when the player is beyond stoppingDistance, and while in MOVE it
 * either re-targets the player or stops and idles on arrival. TakeDamage lowers DtoEnemy HP and
 * enters the death state, and OnBtnAnimationClick lets buttons force any state.
 */
using UnityEngine;
using UnityEngine.AI;


[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(DtoEnemy))]
public class TestEnemyMN_02 : MonoBehaviour
{
    [HideInInspector]
    public enum EnemyState
    {
        IDLE = 0,
        MOVE = 1,
        DASH = 2,
        ATTACK = 3,
        HIT = 4,
        DIE = 5,
    }

    // Animators
    static int AnimState_Idle = Animator.StringToHash("Base Layer.Idle");
    /// <summary>
    /// These are full-path hashes for comparing with AnimatorStateInfo.fullPathHash; Update only
    /// compares against the Idle one.
    /// </summary>
    static int AnimState_Walk = Animator.StringToHash("Base Layer.Walk");
    static int AnimState_Run = Animator.StringToHash("Base Layer.Run");
    static int AnimState_Dash = Animator.StringToHash("Base Layer.Dash");
    static int AnimState_Attack = Animator.StringToHash("Base Layer.Attack");
    static int AnimState_Hit = Animator.StringToHash("Base Layer.Hit");
    static int AnimState_Die = Animator.StringToHash("Base Layer.Die");


    private AnimatorStateInfo _AnimBaseState;
    private Animator _Anim;
    private DtoEnemy _EnemyInfo;
    private NavMeshAgent _Agent;
    private GameObject _Player;

    public EnemyState _ES = EnemyState.IDLE;

    private void Start()
    {
        _Anim = GetComponent<Animator>();
        _EnemyInfo = GetComponent<DtoEnemy>();
        _AnimBaseState = _Anim.GetCurrentAnimatorStateInfo(0);

        _Agent = GetComponent<NavMeshAgent>();

        // The chase target is looked up once here, and if none exists, Update skips all movement.
        _Player = GameObject.FindWithTag("Player");
        Init();
    }

    private void Update()
    {
        // 애니메이션 리셋기능
        _AnimBaseState = _Anim.GetCurrentAnimatorStateInfo(0);
        // Whenever the animator is in Idle but _ES says otherwise, the state resets to IDLE, which
        // also clears the Walk and Run bools.
        if (_ES != EnemyState.IDLE && _AnimBaseState.fullPathHash == AnimState_Idle)
        {
            EnemyIdle();
        }

        if (_Player != null)
        {
            if (_ES == EnemyState.IDLE)
            {
                // An idle enemy farther away than stoppingDistance starts walking and re-enables
                // the agent that arrival turned off.
                if (Vector3.Distance(_Player.transform.position, transform.position) > _Agent.stoppingDistance)
                {
                    EnemyWalk();
                    _Agent.enabled = true;
                }
            }

            // 이동
            if (_ES == EnemyState.MOVE)
            {
                if (Vector3.Distance(_Player.transform.position, transform.position) > _Agent.stoppingDistance)
                {
                    if (!_Agent.enabled)
                    {
                        _Agent.enabled = true;
                    }
                    // NavMesh 는 대상을 찾았을 때 움직이도록 코딩 순서가 중요하며, 아래 코드를 참고.
                    _Agent.SetDestination(_Player.transform.position);
                }
                else
                {
                    // Within stoppingDistance, the enemy idles and turns off the agent so it stops
                    // moving.
                    EnemyIdle();
                    _Agent.enabled = false;
                }
            }
        }
    }

    private void Init()
    {
        EnemyIdle();
    }

    // 상태
    private void EnemyIdle()
    {
        _ES = EnemyState.IDLE;
        AnimIdle();
    }

    private void EnemyWalk()
    {
        _ES = EnemyState.MOVE;
        AnimWalk();
    }

    private void EnemyRun()
    {
        _ES = EnemyState.MOVE;
        AnimRun();
    }
    private void EnemyDash()
    {
        _ES = EnemyState.DASH;
        AnimDash();
    }
    private void EnemyAttack()
    {
        _ES = EnemyState.ATTACK;
        AnimAttack();
    }
    private void EnemyHit()
    {
        _ES = EnemyState.HIT;
        AnimHit();
    }
    private void EnemyDie()
    {
        _ES = EnemyState.DIE;
        AnimDie();
    }

    // 애니
    private void AnimIdle()
    {
        // Walk and Run are only ever set to true elsewhere, so this is the one place that clears
        // them.
        _Anim.SetBool("Walk", false);
        _Anim.SetBool("Run", false);
    }
    private void AnimWalk()
    {
        _Anim.SetBool("Walk", true);
    }
    private void AnimRun()
    {
        _Anim.SetBool("Run", true);
    }
    private void AnimDash()
    {
        _Anim.SetTrigger("Dash");
    }
    private void AnimAttack()
    {
        _Anim.SetTrigger("Attack");
    }
    private void AnimHit()
    {
        _Anim.SetTrigger("Hit");
    }
    private void AnimDie()
    {
        _Anim.SetTrigger("Die");
    }

    public void TakeDamage(long damage)
    {
        // Once dead, further damage is ignored, so EnemyDie runs only at the first drop to zero or
        // below.
        if (_ES == EnemyState.DIE) return;

        _EnemyInfo._HP -= damage;
        if (_EnemyInfo._HP <= 0)
        {
            EnemyDie();
        }
    }

    // 버튼클릭 : 애니테스트
    public void OnBtnAnimationClick(int num)
    {
        // Any number other than 2 through 7, including 1, selects idle.
        switch (num)
        {
            default:
                EnemyIdle();
                break;

            case 1:
                EnemyIdle();
                break;
            case 2:
                EnemyWalk();
                break;
            case 3:
                EnemyRun();
                break;
            case 4:
                EnemyDash();
                break;
            case 5:
                EnemyAttack();
                break;
            case 6:
                EnemyHit();
                break;
            case 7:
                EnemyDie();
                break;
        }
    }
}
