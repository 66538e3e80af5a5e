/*
 * Runs a playable sorceress on top of PlayerBase. Each frame, Update reads two fire buttons and a
 * joystick to move, turn and cast, while the public On methods let other code trigger hits, talk,
 * dodges, attacks and skills. Every action sets _AS, crossfades a clip on the legacy Animation
 * component and queues the current mode's default clip; Update returns _AS to IDLE once that
 * default clip is playing. _IsModeGround splits ground and sky behaviour, and button firing,
 * talking, skills and taking damage all require ground mode.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class CharSorceressMN : PlayerBase
{
    [Header("- PLAYER -")]
    public Transform _POS_STAFF_END;
    public Transform _POS_GROUND;

    [Header("- Magic -")]
    public GameObject _PF_MAGIC_EFFECT_THROW;
    public GameObject _PF_MAGIC_EFFECT_DIRECTION;
    public GameObject _PF_MAGIC_EFFECT_METEOR;
    public GameObject _PF_MAGIC_EFFECT_GUARD;
    public GameObject _PF_MAGIC_EFFECT_ALL_TARGET;

    [Header("- Joystick -")]
    public UIGameButton _BtnA;
    public UIGameButton _BtnB;
    public JoystickTouchZone _MyStick;

    public Vector3 movementTargetPosition;
    public Vector3 attackPos;
    public Vector3 lookAtPos;

    [HideInInspector]
    public NavMeshAgent _Agent;
    private Animation _Anim;

    public List<Transform> _LstTarget;
    public Transform _Target;

    private SphereCollider _FindTargetCollider;

    private bool _IsMeteorOn;
    private Vector3 _PosMeteor;

    private float _FireDelay;

    public bool _IsModeGround = true;

    public float _MoveSpeed = 6f;
    public bool _SlerpMode = true;

    /// <summary>
    /// Holds the clip most recently started by AnimPlaying or AnimPlayingQueued. Update uses it
    /// during ATTACK to detect when the attack clip has ended, and AnimStateIdle clears it.
    /// </summary>
    string _NowPlayClipName = string.Empty;

    float _MaxFireDelay = 0.8f;

    string ANIM_DEFAULT_GROUND = "idle";
    string ANIM_DEFAULT_SKY = "fly";
    string[] ANIM_STAND = { "stand", "stand blink" };
    string[] ANIM_CHANGE_SKY_GROUND = { "stand to fly", "fly to stand" };
    string[] ANIM_ATTACK_GROUND = { "attack 6", "attack 1", "attack 2", "attack 3", "attack 4", "attack 5" };
    string[] ANIM_ATTACK_SKY = { "fly attack" };
    string[] ANIM_MOVE_GROUND = { "walk", "run", "roll" };
    string[] ANIM_MOVE_SKY = { "fly forward", "fly left", "fly right", "fly backward" };
    string[] ANIM_HIT_GROUND = { "hit 1", "hit 2" };
    string[] ANIM_DEATH = { "death" };
    string[] ANIM_TALK = { "talk", "deny" };

    #region Unity
    void Start()
    {
        Init();

        _Anim = GetComponent<Animation>();
        _Agent = GetComponent<NavMeshAgent>();

        _FindTargetCollider = GetComponent<SphereCollider>();

        InitAnim();
        InitGame();
    }

    void Update()
    {
        if (_AS == ActionState.DEATH || ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY)
        {
            return;
        }

        // Touching the stick during auto play hands control back, and input is still handled in
        // that same frame. Without a touch, auto play skips all manual handling.
        if (ManagerPlay.instance._IsAutoPlay && _MyStick.isClick)
        { 
            ManagerPlay.instance.OnAutoPlayStop();            
        }
        else if (ManagerPlay.instance._IsAutoPlay)
        {
            return;
        }

        // Each short-lived state waits for its queued default clip. An attack ends when its own
        // clip stops. A mode change ends when the new mode's default clip plays. Talk, hit and
        // dodge end when the ground idle clip plays.
        if(_AS == ActionState.ATTACK && _NowPlayClipName.Length > 0)
        {
            if(!_Anim.IsPlaying(_NowPlayClipName))
            {
                AnimStateIdle();
            }
        }
        else if(_AS == ActionState.MODE_CHANGE)
        {
            if (_Anim.IsPlaying(_IsModeGround ? ANIM_DEFAULT_GROUND : ANIM_DEFAULT_SKY))
            {
                AnimStateIdle();
            }
        }
        else if(_AS == ActionState.TALK && _Anim.IsPlaying(ANIM_DEFAULT_GROUND))
        {
            AnimStateIdle();
        }
        else if(_AS == ActionState.HIT && _Anim.IsPlaying(ANIM_DEFAULT_GROUND))
        {
            AnimStateIdle();
        }
        else if(_AS == ActionState.DODGE && _Anim.IsPlaying(ANIM_DEFAULT_GROUND))
        {
            AnimStateIdle();
        }

        // After each shot the delay is 0.8 seconds, so at 60 fps about 48 frames pass before a
        // press fires again. If both buttons are held, A wins, giving type 1 (throw); B alone
        // gives type 2 (direction).
        _FireDelay -= Time.deltaTime;
        if (_BtnA.isClick || _BtnB.isClick)
        {
            if (_FireDelay < 0f && _IsModeGround)
            {
                _IsMeteorOn = false;
                _FireDelay = _MaxFireDelay;
                int type = 1;
                if (_BtnA.isClick)
                {
                    type = 1;
                }                    
                else if(_BtnB.isClick)
                {
                    type = 2;
                }
                   
                AttackNormal(type);
            }
        }

        if (!_BtnA.isClick && !_BtnB.isClick && _MyStick.isClick)
        {
            if (_AS == ActionState.IDLE || _AS == ActionState.MOVE)
            {
                // In sky mode the move clip starts only from IDLE. After the first frame the state
                // is MOVE, so the clip is not restarted.
                if (_IsModeGround)
                    AnimRun();
                else if (_AS == ActionState.IDLE && !_IsModeGround)
                    AnimSkyMove();

                transform.Translate(Vector3.forward * _MoveSpeed * Time.deltaTime);
                // The agent's destination is the hand-moved position flattened to y 0, so it
                // follows the transform instead of steering it.
                if (_Agent.enabled)
                {
                    Vector3 destVec = transform.position;
                    destVec.y = 0f;
                    _Agent.SetDestination(destVec);
                }
                if (_SlerpMode)
                {
                    // A Slerp factor of Time.deltaTime * 2 closes about 3 percent of the remaining
                    // turn per frame at 60 fps. The other branch snaps straight to the stick
                    // angle.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(_MyStick.Degree, Vector3.up), Time.deltaTime * 2f);
                }
                else
                {
                    transform.rotation = Quaternion.AngleAxis(_MyStick.Degree, Vector3.up);
                }
            }
        }
        else
        {
            if(_AS == ActionState.MOVE)
            {
                AnimStateIdle();
            }
            else if(_AS == ActionState.IDLE && _Anim.IsPlaying(ANIM_MOVE_GROUND[1]))
            {
                AnimStateIdle();
            }
        }        
    }
    #endregion

    #region Method - Target
    /// <summary>
    /// Picks the nearest transform in _LstTarget. The 999 starting bound ignores anything farther,
    /// and because of &lt;= a tie goes to the later entry. The list is always cleared afterwards,
    /// and the search collider is switched off once a target is held. An empty list leaves _Target
    /// unchanged.
    /// </summary>
    private void FindTarget()
    {
        int cnt = _LstTarget.Count;
        float nearDist = 999f;
        int nearIndex = -1;

        for (int i = 0; i < cnt; i++)
        {
            float dist = Vector3.Distance(transform.position, _LstTarget[i].position);
            if (dist <= nearDist)
            {
                nearIndex = i;
                nearDist = dist;
            }
        }

        if (nearIndex >= 0)
        {
            _Target = _LstTarget[nearIndex];
        }

        _LstTarget.Clear();

        if (_Target != null)
        {
            _FindTargetCollider.enabled = false;
        }
    }
    #endregion

    #region Method - Init
    /// <summary>
    /// Every clip loops by default. Only the transition, attack, roll, hit, death and talk clips
    /// are switched to play once, which lets them end and hand over to a queued clip.
    /// </summary>
    void InitAnim()
    {
        _Anim.wrapMode = WrapMode.Loop;

        // 고정 1회 실행
        _Anim[ANIM_CHANGE_SKY_GROUND[0]].wrapMode = WrapMode.Once;
        _Anim[ANIM_CHANGE_SKY_GROUND[1]].wrapMode = WrapMode.Once;
        for (int i = 0; i < ANIM_ATTACK_GROUND.Length; i++)
        {
            _Anim[ANIM_ATTACK_GROUND[i]].wrapMode = WrapMode.Once;
        }
        _Anim[ANIM_ATTACK_SKY[0]].wrapMode = WrapMode.Once;
        _Anim[ANIM_MOVE_GROUND[2]].wrapMode = WrapMode.Once;
        _Anim[ANIM_HIT_GROUND[0]].wrapMode = WrapMode.Once;
        _Anim[ANIM_HIT_GROUND[1]].wrapMode = WrapMode.Once;
        _Anim[ANIM_DEATH[0]].wrapMode = WrapMode.Once;
        _Anim[ANIM_TALK[0]].wrapMode = WrapMode.Once;
        _Anim[ANIM_TALK[1]].wrapMode = WrapMode.Once;
    }


    private void InitGame()
    {
        AnimStateIdle();
    }
    #endregion

    #region Method - Anim
    /// <summary>
    /// Crossfades to the mode's default clip only if it is not already playing, so repeated calls
    /// from Update do not restart the blend. It then sets IDLE and clears the tracked clip name.
    /// </summary>
    public void AnimStateIdle()
    {
        if(_IsModeGround && _Anim.IsPlaying(ANIM_DEFAULT_GROUND) == false)
        {
            AnimPlaying(ANIM_DEFAULT_GROUND);
        }
        else if(!_IsModeGround && _Anim.IsPlaying(ANIM_DEFAULT_SKY) == false)
        {
            AnimPlaying(ANIM_DEFAULT_SKY);
        }

        _AS = ActionState.IDLE;

        _NowPlayClipName = string.Empty;
    }

    /// <summary>
    /// Crossfades to the first clip at once and records its name. A non-empty second clip is queued
    /// to blend in after the first finishes, which is how one-shot actions fall back to a default
    /// clip.
    /// </summary>
    private void AnimPlaying(string firstClipName, string lastClipName = "")
    {
        _Anim.CrossFade(firstClipName);
        _NowPlayClipName = firstClipName;

        if (lastClipName.Length > 0)
        {
            _Anim.CrossFadeQueued(lastClipName);
        }
    }

    private void AnimPlayingQueued(string firstClipName, string lastClipName = "")
    {
        _NowPlayClipName = firstClipName;
        _Anim.PlayQueued(firstClipName);
            
        if (lastClipName.Length > 0)
        {
            _Anim.CrossFadeQueued(lastClipName);
        }
    }

    /// <summary>
    /// Leaves sky mode: clears fever mode, lowers the HUD offset to 2, and plays fly-to-stand
    /// followed by idle. Update turns MODE_CHANGE into IDLE once idle starts. Does nothing if
    /// already grounded.
    /// </summary>
    private void AnimChangeGroundMode()
    {
        if (_IsModeGround)
            return;

        ManagerPlay.instance._IsFeverMode = false;

        Vector3 off = _HUD._GoHudFollow._Offset;
        off.y = 2f;
        _HUD._GoHudFollow._Offset = off;

        _AS = ActionState.MODE_CHANGE;
        _IsModeGround = true;
        AnimPlaying(ANIM_CHANGE_SKY_GROUND[1], ANIM_DEFAULT_GROUND);
    }

    private void AnimChangeSkyMode()
    {
        // Refuses while already flying, while hit, or while attacking, unless an attack 6 or
        // attack 1 clip is still playing.
        if (!_IsModeGround || _AS == ActionState.HIT || (_AS == ActionState.ATTACK && !_Anim.IsPlaying("attack 6") && !_Anim.IsPlaying("attack 1")))
            return;

        Vector3 off = _HUD._GoHudFollow._Offset;
        off.y = 2.82f;
        _HUD._GoHudFollow._Offset = off;

        _IsModeGround = false;
        _AS = ActionState.MODE_CHANGE;
        AnimPlaying(ANIM_CHANGE_SKY_GROUND[0], ANIM_DEFAULT_SKY);
    }
    
    private void AnimWalk()
    {
        _AS = ActionState.MOVE;
        AnimPlaying(ANIM_MOVE_GROUND[0]);
    }

    public void AnimRun()
    {
        _AS = ActionState.MOVE;
        AnimPlaying(ANIM_MOVE_GROUND[1]);
    }

    private void AnimSkyMove()
    {
        _AS = ActionState.MOVE;
        AnimPlaying(ANIM_MOVE_SKY[0]);
    }

    private void AnimDeath()
    {
        if (_AS == ActionState.DEATH)
            return;

        _AS = ActionState.DEATH;

        if (_IsModeGround )
        {
            AnimPlaying(ANIM_DEATH[0]);
        }
        else
        {
            _IsModeGround = true;
            AnimPlaying(ANIM_CHANGE_SKY_GROUND[1], ANIM_DEATH[0]);
        }
    }

    private void AnimTalk(int type)
    {
        if(!_IsModeGround)
        {
            return;
        }

        _AS = ActionState.TALK;
        if(type == 1)
        {
            AnimPlaying(ANIM_TALK[0], ANIM_DEFAULT_GROUND);
        }
        else
        {
            AnimPlaying(ANIM_TALK[1], ANIM_DEFAULT_GROUND);
        }

    }

    private void AnimHit(int type)
    {
        if (_AS == ActionState.HIT)
            return;

        _AS = ActionState.HIT;
        if(type == 1)
        {
            AnimPlaying(ANIM_HIT_GROUND[0], ANIM_DEFAULT_GROUND);
        }
        else
        {
            AnimPlaying(ANIM_HIT_GROUND[1], ANIM_DEFAULT_GROUND);
        }
    }

    private void AnimDodge()
    {
        if (_AS == ActionState.DODGE)
            return;

        _AS = ActionState.DODGE;
        AnimPlaying(ANIM_MOVE_GROUND[2], ANIM_DEFAULT_GROUND);
    }

    public void OnHit(int type)
    {
        _AS = ActionState.HIT;
        AnimHit(type);
    }

    public void OnTalk(int type)
    {
        AnimTalk(type);
    }

    public void OnDeath()
    {
        AnimDeath();
        _AS = ActionState.DEATH;
        ManagerPlay.instance.GameOver();
    }

    public void OnDodge()
    {
        AnimDodge();
    }

    /// <summary>
    /// Accepted only from IDLE or MOVE. Codes 1 to 5 play extra ground attack clips without
    /// spawning a spell. Code 6 and any other value act like button A: they play the attack clip
    /// and launch SkillThrow.
    /// </summary>
    public void OnAttack(int num)
    {
        if (_AS != ActionState.IDLE && _AS != ActionState.MOVE)
            return;

        _AS = ActionState.ATTACK;

        switch(num)
        {
            case 1:
                AnimGroundAttack01();
                break;
            case 2:
                AnimGroundAttack02();
                break;
            case 3:
                AnimGroundAttack03();
                break;
            case 4:
                AnimGroundAttack04();
                break;
            case 5:
                AnimGroundAttack05();
                break;
            case 6:
                AttackNormal(1);
                break;
            default:
                AttackNormal(1);
                break;
        }        
    }

    public void OnModeGround()
    {
        AnimChangeGroundMode();
    }

    public void OnModeSky()
    {
        AnimChangeSkyMode();
    }

    #endregion

    #region Method - Skill
    void SkillAllTarget()
    {
        Instantiate(_PF_MAGIC_EFFECT_ALL_TARGET);
    }

    /// <summary>
    /// Spawns the guard at the character's x and z at height 1 and gives it the player's ATK as
    /// damage. It is parented to the character so it moves along with it.
    /// </summary>
    void SkillSelf()
    {
        Vector3 pos = transform.position;
        pos.y = 1f;
        GameObject go = Instantiate(_PF_MAGIC_EFFECT_GUARD, pos, Quaternion.identity);
        go.GetComponent<DtoBullet>()._Damage = _PlayerInfo._ATK;
        go.transform.SetParent(transform);
    }

    void SkillMeteor()
    {
        GameObject go = Instantiate(_PF_MAGIC_EFFECT_METEOR, _POS_GROUND.position, transform.rotation);
        go.SendMessage("SpawnSpell", _POS_GROUND.position);
    }

    /// <summary>
    /// The fire breath upgrade step is used as a 1-based index into the skill number table, so step
    /// 1 picks the first entry. Damage adds a percentage bonus: ATK 200 with _AddBuff 25 gives 200
    /// + 200 * 25 / 100 = 250.
    /// </summary>
    void SkillDirection()
    {
        DtoShopItem upgradeInfo = ManagerPlay.instance._LibShop.GetItemInfo(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH, 0);
        int step = ManagerGame.instance.GetUpgradeItemStep(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH);
        string skillNo = ManagerGame._ARR_SKILL_NO_FIRE_BREATH[step - 1];
        GameObject go = Instantiate(ManagerPlay.instance._LibSkill._DicSkillInfo[skillNo]._PF_SPELL, _POS_STAFF_END.position, transform.rotation);
        go.GetComponent<DtoBullet>()._Damage = _PlayerInfo._ATK + _PlayerInfo._ATK * upgradeInfo._AddBuff / 100;
    }

    /// <summary>
    /// Fires one projectile per point of the death coil upgrade's _AddBuff, each carrying plain
    /// ATK. Yaw offsets are taken in the order below: a value of 3 gives 0, -50 and +50 degrees
    /// around the current facing.
    /// </summary>
    void SkillThrow()
    {
        string skillNo = ManagerGame.instance.GetSkillAreaSkillNo(ManagerGame.SKILL_AREA_01);
        DtoShopItem upgradeInfo = ManagerPlay.instance._LibShop.GetItemInfo(ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL, 0);

        float targetY = _POS_STAFF_END.position.y;

        Quaternion[] bulletAngle = new Quaternion[]
        {
            Quaternion.Euler(0f, 0f, 0f),
            Quaternion.Euler(0f, -50f, 0f),
            Quaternion.Euler(0f, 50f, 0f),
            Quaternion.Euler(0f, 25f, 0f),
            Quaternion.Euler(0f, -25f, 0f)
        };

        for (int i= 0; i < upgradeInfo._AddBuff; i++)
        {
            Quaternion q = bulletAngle[i] * transform.rotation;
            GameObject go = Instantiate(ManagerPlay.instance._LibSkill._DicSkillInfo[skillNo]._PF_SPELL, _POS_STAFF_END.position, q);

            go.GetComponent<DtoBullet>()._Damage = _PlayerInfo._ATK;
        }
    }
    #endregion

    #region Method - Attack 
    /// <summary>
    /// Shared by the buttons, OnAttack and the meteor and guard skills. It plays sound 3, restarts
    /// the fire cooldown and plays the mode's attack clip with the default clip queued. The spell
    /// is scheduled 0.3 seconds later so it appears mid-swing. Types 1 to 4 select throw,
    /// direction, meteor or guard; other values only animate. Invoke finds each spell method by
    /// name, so renaming one breaks the spell.
    /// </summary>
    public void AttackNormal(int type = 1)
    {
        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[3]);

        _AS = ActionState.ATTACK;
        _FireDelay = _MaxFireDelay;
        if (_IsModeGround)
        {
            AnimPlaying(ANIM_ATTACK_GROUND[0], ANIM_DEFAULT_GROUND);
        }
        else
        {
            AnimPlaying(ANIM_ATTACK_SKY[0], ANIM_DEFAULT_SKY);
        }

        if (type == 1)
        {
            Invoke("SkillThrow", 0.3f);
        }
        else if(type == 2)
        {
            Invoke("SkillDirection", 0.3f);
        }
        else if(type == 3)
        {
            Invoke("SkillMeteor", 0.3f);
        }
        else if(type == 4)
        {
            Invoke("SkillSelf", 0.3f);
        }
    }

    private void AnimGroundAttack01()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[1], ANIM_DEFAULT_GROUND);
    }
    private void AnimGroundAttack02()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[2], ANIM_DEFAULT_GROUND);
    }
    private void AnimGroundAttack03()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[3], ANIM_DEFAULT_GROUND);
    }
    private void AnimGroundAttack04()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[4], ANIM_DEFAULT_GROUND);
    }
    private void AnimGroundAttack05()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[5], ANIM_DEFAULT_GROUND);
    }
    #endregion

    #region Method - Life
    /// <summary>
    /// Damage is ignored in god mode, after death and while flying, so the ten sky seconds of
    /// OnSkillAllTarget take no damage. HP at or below zero triggers OnDeath.
    /// </summary>
    public void TakeDamage(long damage)
    {
        if (ManagerGame.instance._IsGodMode)
            return;

        if (_AS == ActionState.DEATH || !_IsModeGround)
            return;


        _PlayerInfo._HP -= damage;
        _HUD.DamangeProcess(damage);

        if (_PlayerInfo._HP <= 0)
        {
            OnDeath();
            
            return;
        }
    }
    #endregion

    public void CheckSendMessage(int type)
    {
        Debug.Log("CheckSendMessage:" + type);
    }

    public void OnSkillMeteor()
    {
        if (!_IsModeGround)
            return;

        AttackNormal(3);
    }

    public void OnSkillGuard()
    {
        if (!_IsModeGround)
            return;

        AttackNormal(4);
    }

    /// <summary>
    /// Counts one special-skill use toward missions, turns fever mode on and flies for ten seconds.
    /// AnimStateIdle runs first to reset _AS to IDLE, which lets AnimChangeSkyMode pass its hit and
    /// attack checks. The delayed AnimChangeGroundMode later lands the character and clears fever
    /// mode.
    /// </summary>
    public void OnSkillAllTarget()
    {
        if (!_IsModeGround)
            return;


        ManagerPlay.instance._LibMission.CheckMissionComplete(ManagerGame.MISSION_SPECIAL_SKILL_COUNT, 1);

        ManagerPlay.instance._IsFeverMode = true;

        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[3]);
        AnimStateIdle();
        AnimChangeSkyMode();
        SkillAllTarget();
        Invoke("AnimChangeGroundMode", 10f);
    }

    /// <summary>
    /// Code 3 casts the guard and code 4 the meteor, both after forcing ATTACK; code 9 casts the
    /// all-target skill. Any other code does nothing.
    /// </summary>
    public void OnSkillActionType(int type)
    {     
        if (type == 3)
        {
            _AS = ActionState.ATTACK;
            OnSkillGuard();
        }    
        else if(type == 4)
        {
            _AS = ActionState.ATTACK;
            OnSkillMeteor();
        }    
        else if(type == 9)
        {
            OnSkillAllTarget();
        }
    }
}
