/*
 * Moves the player character automatically while auto-play is on. StartAutoPlay picks a random
 * waypoint from _ARR_POS. Update then steers the NavMesh agent toward it every frame, and once
 * within stoppingDistance it clears the target and starts LoopAutoPlayAction. That coroutine runs
 * three one-second rounds of potion, castle-recovery and attack decisions, then picks the next
 * waypoint, which closes the loop. StopAutoPlay clears the target and stops the coroutine.
 */
using System.Collections;
using UnityEngine;


public class LibAutoPlay : MonoBehaviour
{
    public GameObject[] _ARR_POS;

    private Coroutine _LoopAutoPlayAction;
    private GameObject _TargetDestination;

    private int _OldPos = -1;
    private int _NowPos = -1;

    private void Update()
    {
        // Runs only while auto-play is on and the game is in play. Skill 3 fires as soon as its
        // wait time is full.
        if (ManagerPlay.instance._IsAutoPlay && ManagerPlay.instance._GS == ManagerPlay.GameState.GMAE_PLAY)
        {
            // AUTO - 스킬RUN타임 :
            if (ManagerPlay.instance._SkillButtonCWaitTimeNow >= ManagerPlay.instance._SkillButtonCWaitTimeMax)
            {
                ManagerPlay.instance.OnSkillAction(3);

                ManagerPlay.instance._CharSorceressMN.AnimRun();
            }

            // AUTO - 목적지 도달 : 스톱
            if((ManagerPlay.instance._PlayerBase != null) &&
                (ManagerPlay.instance._CharSorceressMN._Agent != null) &&
                    (_TargetDestination != null))
            {
                ManagerPlay.instance._CharSorceressMN._Agent.SetDestination(_TargetDestination.transform.position);
                if (Vector3.Distance(_TargetDestination.transform.position, ManagerPlay.instance._PlayerBase.gameObject.transform.position) <= ManagerPlay.instance._CharSorceressMN._Agent.stoppingDistance)
                {
                    // The target is cleared first so that this check does not restart the action
                    // loop on every later frame spent at the waypoint.
                    _TargetDestination = null;
                    StartLoopAutoPlayAction();
                }
            }
        }
    }

    // 제일 처음 목적지 설정
    public void StartAutoPlay()
    {
        SetDestination();
    }

    public void StopAutoPlay()
    {
        _TargetDestination = null;
        StopLoopAutoPlayAction();
    }

    // 이동 목적지 설정
    private void SetDestination()
    {
        int posNum = Random.Range(0, _ARR_POS.Length);

        // On the first pick, both positions hold the same waypoint. After that, the previous
        // _NowPos becomes _OldPos, and that pair drives the attack choice in LoopAutoPlayAction.
        if (_OldPos == -1)
        {
            _OldPos = posNum;
            _NowPos = posNum;
        }
        else
        {
            _OldPos = _NowPos;
            _NowPos = posNum;
        }

        _TargetDestination = _ARR_POS[posNum];
        // The run animation is skipped while fever mode is on.
        if (!ManagerPlay.instance._IsFeverMode)
        {
            ManagerPlay.instance._CharSorceressMN.AnimRun();
        }
    }

    // AUTO질 -> 로직 다음층
    public void StartLoopAutoPlayAction()
    {
        // Stopping first means only one action loop ever runs.
        StopLoopAutoPlayAction();
        _LoopAutoPlayAction = StartCoroutine("LoopAutoPlayAction");
    }

    // AUTO질 -> 로직 다음층 -> 로직 제작
    public void StopLoopAutoPlayAction()
    {
        if (_LoopAutoPlayAction != null)
        {
            StopCoroutine(_LoopAutoPlayAction);
        }
        _LoopAutoPlayAction = null;
    }
    
    // AUTO질 -> 로직 다음층 -> 로직 제작
    private IEnumerator LoopAutoPlayAction()
    {
        ManagerPlay.instance._CharSorceressMN.AnimStateIdle();

        // Gives three rounds one second apart: the counter goes 3, 2, 1, and then the next
        // waypoint is chosen.
        float attackPlayTime = 3;
        while (attackPlayTime > 0)
        {
            // 1. 힐 포션: 체력이 80% 미만일 때 작동
            if (ManagerPlay.instance._PotionWaitTimeNow >= ManagerPlay.instance._PotionWaitTimeMax)
            {
                long maxHp = ManagerPlay.instance._PlayerBase._PlayerInfo._MaxHp;
                long nowHp = ManagerPlay.instance._PlayerBase._PlayerInfo._HP;

                // The potion threshold is 80% of max HP. For example, a max of 1000 gives 800, so
                // the potion is used below 800.
                maxHp -= (long)(maxHp * 0.2f);
                if (nowHp < maxHp)
                {
                    ManagerPlay.instance.OnUseItemAction(1);
                }
            }

            // 2. 성의 체력재생
            if (!ManagerScenePlayNormal.instance._IsCastleHpRecover)
            {
                long maxHp = ManagerScenePlayNormal.instance._Castle._CastleInfo._MaxHP;
                long nowHp = ManagerScenePlayNormal.instance._Castle._CastleInfo._NowHP;
                // Castle recovery starts below 90%; for example, a max of 5000 gives 4500.
                maxHp -= (long)(maxHp * 0.1f);
                if (nowHp < maxHp)
                {
                    ManagerScenePlayNormal.instance.StartLoopCastleHpRecover();
                }
            }

            // 3. 제자리에서의 단타 공격
            if (!ManagerPlay.instance._IsFeverMode)
            {
                //포지션 체크
                if (((_OldPos != 1) && (_NowPos == 1))
                    || ((_OldPos != 2) && (_NowPos == 2))
                    || ((_OldPos == 1) && (_NowPos == 0))
                    || ((_OldPos == 2) && (_NowPos == 0))
                    || ((_OldPos == 4) && (_NowPos == 0))
                    || ((_OldPos == 3) && (_NowPos == 0)))
                {
                    // Reached when arriving at waypoint 1 or 2 from another one, or moving from 1
                    // through 4 to 0. Skill 4 fires here if it is ready, then attack 2 follows.
                    // Every other move, including the first pick, uses attack 1.
                    if (ManagerPlay.instance._SkillButtonD_WaitTimeNow >= ManagerPlay.instance._SkillButtonD_WaitTimeMax)
                    {
                        ManagerPlay.instance.OnSkillAction(4);
                    }
                    ManagerPlay.instance._CharSorceressMN.AttackNormal(2);
                }
                else
                {
                    ManagerPlay.instance._CharSorceressMN.AttackNormal(1);
                }

                // 4. 피버TIME
                if (ManagerPlay.instance._IsFeverActive)
                {
                    // Skill 9 fires whenever fever is active, but only in rounds where fever mode
                    // is off.
                    ManagerPlay.instance.OnSkillAction(9);
                }
            }

            attackPlayTime--;
            yield return new WaitForSeconds(1);
        }

        // 마무리 목적지 설정
        SetDestination();
    }
}
