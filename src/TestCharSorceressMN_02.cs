/*
 * Uses the same animation state machine as the other sorceress controller, with a few differences.
 * The Animation may sit on a child object. Steps are appended to an on-screen log. The normal
 * attack faces the enemy, flattens the character's height and tilt, and fires a directed spell 0.7
 * seconds later. The Skill* methods each spawn _PF_MAGIC_EFFECT and pass it a target by
 * SendMessage. Attacks 1 to 5 only play ground clips.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TestCharSorceressMN_02 : MonoBehaviour
{
    public Text _TxtLog;
    public JoystickTouchZone _MyStick;
    [Header("- Joystick -")]
    public float _MoveSpeed = 6;
    public Vector3 movementTargetPosition;
    public Vector3 attackPos;
    public Vector3 lookAtPos;
    public bool _SlerpMode = true;

    [Header("- PLAYER -")]
    public Transform _POS_STAFF_END;
    [Header("- ENEMY -")]
    public GameObject _OBJ_ENEMY;

    [Header("- Magic Effect -")]
    public GameObject _PF_MAGIC_EFFECT;

    Animation _Anim;
    public enum ActionState
    {
        IDLE = 0, MOVE, ATTACK, HIT, DEATH, TALK, DODGE, MODE_CHANGE
    }

    /// <summary>
    /// This is the current action. Most entry points and Update branch on it, and once it is DEATH,
    /// Update does nothing.
    /// </summary>
    public ActionState _AS;

    string ANIM_DEFAULT_GROUND = "idle";
    string ANIM_DEFAULT_SKY = "fly";
    string[] ANIM_STAND = new string[] { "stand", "stand blink" };
    string[] ANIM_CHANGE_SKY_GROUND = new string[] { "stand to fly", "fly to stand" };
    /// <summary>
    /// Index 0 is the normal attack, which also casts SkillDirection. Indices 1 to 5 are played by
    /// OnAttack(1) to OnAttack(5).
    /// </summary>
    string[] ANIM_ATTACK_GROUND = new string[] { "attack 6", "attack 1", "attack 2", "attack 3", "attack 4", "attack 5" };
    string[] ANIM_ATTACK_SKY = new string[] { "fly attack" };
    string[] ANIM_MOVE_GROUND = new string[] { "walk", "run", "roll" };
    string[] ANIM_MOVE_SKY = new string[] { "fly forward", "fly left", "fly right", "fly backward" };
    string[] ANIM_HIT_GROUND = new string[] { "hit 1", "hit 2" };
    string[] ANIM_DEATH = new string[] { "death" };
    string[] ANIM_TALK = new string[] { "talk", "deny" };

    public void OnHit(int type)
    {
        AnimHit(type);
    }

    public void OnTalk(int type)
    {
        AnimTalk(type);
    }

    public void OnDeath()
    {
        AnimDeath();
    }

    public void OnDodge()
    {
        AnimDodge();
    }

    public void OnAttack(int num)
    {
        // Attacks start only from IDLE or MOVE, so a request in any other state is dropped.
        if (_AS != ActionState.IDLE && _AS != ActionState.MOVE)
            return;

        _AS = ActionState.ATTACK;

        switch (num)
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
            // Both 6 and any number outside 1 to 5 go to AttackNormal.
            case 6:
                AttackNormal();
                break;
            default:
                AttackNormal();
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

    void SkillSelf()
    {
        // The effect takes the character's x and z with y fixed at 1. It is then parented to the
        // character so it follows the character.
        Vector3 tempPosEffect = transform.position;
        tempPosEffect.y = 1f;
        GameObject effectFireball = Instantiate(_PF_MAGIC_EFFECT, tempPosEffect, Quaternion.identity);
        effectFireball.transform.SetParent(transform);
    }

    /// <summary>
    /// This method is reached only through Invoke by its string name, so renaming it breaks the
    /// delayed cast.
    /// </summary>
    void SkillDirection()
    {
        _TxtLog.text += "\nSkillDirection: " + _PF_MAGIC_EFFECT.ToString();
        GameObject effectFireball = Instantiate(_PF_MAGIC_EFFECT, _POS_STAFF_END.position, transform.rotation);
        // SendMessage calls FireProjectile on any script of the spawned effect, passing the
        // enemy's Transform. With the default options, Unity logs an error if no receiver exists.
        effectFireball.SendMessage("FireProjectile", _OBJ_ENEMY.transform);
    }

    void SkillMeteor()
    {
        GameObject SpellObject = Instantiate(_PF_MAGIC_EFFECT, _POS_STAFF_END.position, transform.rotation);
        // The enemy position is a Vector3 copied at cast time, so the spell targets where the
        // enemy was then.
        SpellObject.SendMessage("SpawnSpell", _OBJ_ENEMY.transform.position);
    }

    void SkillChain()
    {
        GameObject SpellObject = Instantiate(_PF_MAGIC_EFFECT, _POS_STAFF_END.position, transform.rotation);
        // The array holds two elements: the staff end as the start and the enemy as the end.
        SpellObject.SendMessage("SpawnSpell", new GameObject[] { _POS_STAFF_END.gameObject, _OBJ_ENEMY });
    }

    void SkillThrow()
    {
        GameObject effectFireball = Instantiate(_PF_MAGIC_EFFECT, _POS_STAFF_END.position, transform.rotation);
        // Unlike SkillDirection, this passes the enemy GameObject rather than its Transform, so
        // the receiver must accept that type.
        effectFireball.SendMessage("FireProjectile", _OBJ_ENEMY);
    }

    void SkillImmediate()
    {
        // The effect uses the enemy's x and z with the prefab's own y height.
        Vector3 posEnemy = new Vector3(_OBJ_ENEMY.transform.position.x, _PF_MAGIC_EFFECT.transform.position.y, _OBJ_ENEMY.transform.position.z);
        // The effect is parented under the object that FindChildWithTag returns for the "Minion
        // Effects" tag, so it moves with the enemy.
        GameObject _POS_ENEMY_EFFECT = SC_Helper.FindChildWithTag(_OBJ_ENEMY, "Minion Effects");
        GameObject fire = Instantiate(_PF_MAGIC_EFFECT);
        fire.transform.position = posEnemy;
        fire.transform.parent = _POS_ENEMY_EFFECT.transform;
    }

    void AttackNormal()
    {
        _TxtLog.text += "\nAttackNormal:";
        if (_IsModeGround)
            {
                AnimPlaying(ANIM_ATTACK_GROUND[0], ANIM_DEFAULT_GROUND);
            }
            else
            {
                AnimPlaying(ANIM_ATTACK_SKY[0], ANIM_DEFAULT_SKY);
            }

            // LookAt can tilt the character when the enemy's height differs. The following lines
            // put the character on y = 0 and zero the x and z parts of the rotation to leave only
            // the turn about the vertical axis.
            transform.LookAt(_OBJ_ENEMY.transform);

            _TxtLog.text += "\nAttackNormal:1";
            Vector3 tempPos = transform.position;
            tempPos.y = 0;
            transform.position = tempPos;

            Quaternion tempRot = transform.rotation;
            tempRot.x = 0;
            tempRot.z = 0;
            transform.rotation = tempRot;

            _TxtLog.text += "\nAttackNormal:2";
            _TxtLog.text += "\nAttackNormal3:";
            // Invoke uses scaled time, so the 0.7 second cast delay also stretches with
            // Time.timeScale.
            Invoke("SkillDirection", 0.7f);
    }

    void AnimGroundAttack01()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[1], ANIM_DEFAULT_GROUND);
    }

    void AnimGroundAttack02()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[2], ANIM_DEFAULT_GROUND);
    }

    void AnimGroundAttack03()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[3], ANIM_DEFAULT_GROUND);
    }

    void AnimGroundAttack04()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[4], ANIM_DEFAULT_GROUND);
    }

    void AnimGroundAttack05()
    {
        AnimPlaying(ANIM_ATTACK_GROUND[5], ANIM_DEFAULT_GROUND);
    }


    private void Start()
    {
        // GetComponentInChildren checks this object first and then its children, so the Animation
        // can sit on a child model.
        _Anim = GetComponentInChildren<Animation>();
        InitAnim();
        InitGame();
    }

    bool _IsModeGround = true;
    private void Update()
    {
        if (_AS == ActionState.DEATH)
            return;

        #region ANIMATION STATE CHECK

        // ATTACK CHECK
        if (_AS == ActionState.ATTACK)
        {
            // The attack ends when its tracked clip stops playing. An empty name, set by
            // AnimStateIdle, skips this check.
            if (_NowPlayClipName.Length > 0 && !_Anim.IsPlaying(_NowPlayClipName))
            {
                AnimStateIdle();
            }
        }
        else if (_AS == ActionState.MODE_CHANGE)
        {
            // The mode change ends once the queued default loop of the new mode starts.
            if (_Anim.IsPlaying(_IsModeGround ? ANIM_DEFAULT_GROUND : ANIM_DEFAULT_SKY))
            {
                AnimStateIdle();
            }
        }
        else if (_AS == ActionState.TALK)
        {
            // Talk, hit and dodge all queue the ground idle, so it starting marks their end.
            if (_Anim.IsPlaying(ANIM_DEFAULT_GROUND))
                AnimStateIdle();
        }
        else if (_AS == ActionState.HIT)
        {
            if (_Anim.IsPlaying(ANIM_DEFAULT_GROUND))
                AnimStateIdle();
        }
        else if (_AS == ActionState.DODGE)
        {
            if (_Anim.IsPlaying(ANIM_DEFAULT_GROUND))
                AnimStateIdle();
        }

        #endregion

        if (_MyStick.isClick)
        {
            if (_AS == ActionState.IDLE || _AS == ActionState.MOVE)
            {
                // The move clip starts only on the step from IDLE to MOVE, so it is not restarted
                // every frame.
                if (_AS == ActionState.IDLE && _IsModeGround)
                {
                    AnimRun();
                }
                else if (_AS == ActionState.IDLE && !_IsModeGround)
                {
                    AnimSkyMove();
                }

                transform.Translate(Vector3.forward * _MoveSpeed * Time.deltaTime);
                movementTargetPosition = transform.position;

                if (_SlerpMode)
                {
                    // With t = deltaTime * 2, about 0.033 at 60 fps, each frame covers roughly 3%
                    // of the remaining turn.
                    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.AngleAxis(_MyStick.Degree, Vector3.up), Time.deltaTime * 2);
                }
                else
                {
                    transform.rotation = Quaternion.AngleAxis(_MyStick.Degree, Vector3.up);
                }
            }
        }
        else
        {
            // Releasing the stick returns only MOVE to idle.
            if (_AS == ActionState.MOVE)
            {
                AnimStateIdle();
            }
        }
    }

    void InitAnim()
    {
        // Clips loop by default. One-shot clips use WrapMode.Default, their own setting, so they
        // can end and hand over to the queued idle.
        _Anim.wrapMode = WrapMode.Loop;
        _Anim[ANIM_CHANGE_SKY_GROUND[0]].wrapMode = WrapMode.Default;
        _Anim[ANIM_CHANGE_SKY_GROUND[1]].wrapMode = WrapMode.Default;

        for (int i = 0; i < ANIM_ATTACK_GROUND.Length; i++)
        {
            _Anim[ANIM_ATTACK_GROUND[i]].wrapMode = WrapMode.Default;
        }
        _Anim[ANIM_ATTACK_SKY[0]].wrapMode = WrapMode.Default;

        _Anim[ANIM_MOVE_GROUND[2]].wrapMode = WrapMode.Default;

        _Anim[ANIM_HIT_GROUND[0]].wrapMode = WrapMode.Default;
        _Anim[ANIM_HIT_GROUND[1]].wrapMode = WrapMode.Default;

        _Anim[ANIM_DEATH[0]].wrapMode = WrapMode.Default;

        _Anim[ANIM_TALK[0]].wrapMode = WrapMode.Default;
        _Anim[ANIM_TALK[1]].wrapMode = WrapMode.Default;

    }

    void InitGame()
    {
        AnimStateIdle();
    }

    void AnimStateIdle()
    {
        // The IsPlaying checks keep an already-running idle loop from restarting.
        if (_IsModeGround && !_Anim.IsPlaying(ANIM_DEFAULT_GROUND))
        {
            AnimPlaying(ANIM_DEFAULT_GROUND);
        }
        else if (!_IsModeGround && !_Anim.IsPlaying(ANIM_DEFAULT_SKY))
        {
            AnimPlaying(ANIM_DEFAULT_SKY);
        }

        _AS = ActionState.IDLE;
        _NowPlayClipName = string.Empty;
    }

    string _NowPlayClipName = string.Empty;

    /// <summary>
    /// The first clip is cross-faded in, and the optional second clip is queued to fade in after
    /// it. Only the first clip's name is tracked for the attack-end check.
    /// </summary>
    void AnimPlaying(string firstClipName, string lastClipName = "")
    {
        _Anim.CrossFade(firstClipName);
        _NowPlayClipName = firstClipName;

        if (lastClipName.Length > 0)
        {
            _Anim.CrossFadeQueued(lastClipName);
        }
    }

    void AnimPlayingQueued(string firstClipName, string lastClipName = "")
    {
        _NowPlayClipName = firstClipName;
        _Anim.PlayQueued(firstClipName);

        if (lastClipName.Length > 0)
        {
            _Anim.CrossFadeQueued(lastClipName);
        }
    }

    void AnimChangeGroundMode()
    {
        if (_IsModeGround)
            return;

        _AS = ActionState.MODE_CHANGE;
        // The flag flips first, so Update waits for the ground idle loop.
        _IsModeGround = true;

        AnimPlaying(ANIM_CHANGE_SKY_GROUND[1], ANIM_DEFAULT_GROUND);
    }

    void AnimChangeSkyMode()
    {
        if (!_IsModeGround)
            return;

        if (_AS == ActionState.HIT || _AS == ActionState.DEATH)
            return;

        // During an attack, the switch to sky is allowed only while "attack 6" or "attack 1" is
        // playing.
        if (_AS == ActionState.ATTACK && !_Anim.IsPlaying("attack 6") && !_Anim.IsPlaying("attack 1"))
            return;

        _IsModeGround = false;
        _AS = ActionState.MODE_CHANGE;
        AnimPlaying(ANIM_CHANGE_SKY_GROUND[0], ANIM_DEFAULT_SKY);
    }

    void AnimWalk()
    {
        _AS = ActionState.MOVE;
        AnimPlaying(ANIM_MOVE_GROUND[0]);
    }

    void AnimRun()
    {
        _AS = ActionState.MOVE;
        AnimPlaying(ANIM_MOVE_GROUND[1]);
    }

    void AnimSkyMove()
    {
        _AS = ActionState.MOVE;
        AnimPlaying(ANIM_MOVE_SKY[0]);
    }

    void AnimDeath()
    {
        if (_AS == ActionState.DEATH)
            return;

        _AS = ActionState.DEATH;

        if (_IsModeGround)
        {
            AnimPlaying(ANIM_DEATH[0]);
        }
        else
        {
            // In sky mode, death plays fly-to-stand first and the flag returns to ground.
            _IsModeGround = true;
            AnimPlaying(ANIM_CHANGE_SKY_GROUND[1], ANIM_DEATH[0]);
        }
    }

    void AnimTalk(int type)
    {
        if (!_IsModeGround)
            return;

        _AS = ActionState.TALK;

        if (type == 1)
        {
            AnimPlaying(ANIM_TALK[0], ANIM_DEFAULT_GROUND);
        }
        else
        {
            AnimPlaying(ANIM_TALK[1], ANIM_DEFAULT_GROUND);
        }
    }

    void AnimHit(int type)
    {
        // A hit is ignored during a hit or death, and interrupts any other action.
        if (_AS == ActionState.HIT || _AS == ActionState.DEATH)
            return;

        _AS = ActionState.HIT;

        if (type == 1)
        {
            AnimPlaying(ANIM_HIT_GROUND[0], ANIM_DEFAULT_GROUND);
        }
        else
        {
            AnimPlaying(ANIM_HIT_GROUND[1], ANIM_DEFAULT_GROUND);
        }
    }

    void AnimDodge()
    {
        if (_AS == ActionState.DODGE)
            return;

        _AS = ActionState.DODGE;
        AnimPlaying(ANIM_MOVE_GROUND[2], ANIM_DEFAULT_GROUND);
    }
}
