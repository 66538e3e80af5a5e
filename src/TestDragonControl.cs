/*
 * A test controller that drives a dragon's legacy Animation clips through a small state machine.
 * The public On methods are the entry points: each checks the current ActionState and the ground
 * or sky mode, sets the new state and crossfades to a clip, mostly with the mode's default loop
 * queued after it. Update returns the state to IDLE when an attack clip ends, when a mode change
 * reaches the new mode's default loop or when a hit reaches the mode's default loop. Changing mode
 * also uses DOTween to move the height between 0 and 1 over one second.
 */
using UnityEngine;
using DG.Tweening;

public class TestDragonControl : MonoBehaviour {

	public enum ActionState
	{
		IDLE,			//  대기
		MOVE,			//  이동
		ATTACK,			//	공격
		HIT,			//	피격
		DEATH,			//	사망
		TALK,			//	대사
		DODGE,			//	회피
		MODE_CHANGE,	// 모드변경
	}

	/// <summary>
	/// Every On method checks this state, so it has to match the clip that is playing.
	/// </summary>
	public ActionState _AS;
	private Animation _Anim;

	[Header("- Animation Match Name -")]
	private string ANIM_DEFAULT_GROUND	= "idle";
	private string ANIM_DEFAULT_SKY		= "fly";
	private string[] ANIM_STAND					= new string[] { "stand" };
	private string[] ANIM_CHANGE_SKY_GROUND		= new string[] { "stand", "fly" };
	private string[] ANIM_ATTACK_GROUND			= new string[] { "attack1", "attack2", "breath fire", "whip tail" };
	private string[] ANIM_ATTACK_SKY			= new string[] { "fly attack", "fly breath fire" };
	private string[] ANIM_MOVE_GROUND			= new string[] { "walk", "run" };
	private string[] ANIM_MOVE_SKY				= new string[] { "fly fast" };
	private string[] ANIM_HIT_GROUND			= new string[] { "hit1", "hit2" };
	private string[] ANIM_HIT_FLY				= new string[] { "fly hit" };
	private string[] ANIM_DEATH_GROUND			= new string[] { "death" };
	private string[] ANIM_DEATH_FLY				= new string[] { "fly death" };

	public bool _IsModeGround = true;
	/// <summary>
	/// Name of the clip started by the last AnimPlaying call. Update uses it to see when an attack
	/// ends, and an empty string means nothing is being tracked.
	/// </summary>
	private string _NowPlayClipName = string.Empty;

	// Use this for initialization
	void Start () 
	{
		// Sets up DOTween before any DOMove tween runs, with recycling off and only errors logged.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
		_Anim = GetComponent<Animation>();

		InitAnim();
		InitGame();
	}

	private void Update()
	{
		// Attack clips play once, so IsPlaying turns false when one ends and the state goes back
		// to IDLE.
		if (_AS == ActionState.ATTACK && _NowPlayClipName.Length > 0 && !_Anim.IsPlaying(_NowPlayClipName))
		{
			AnimStateIdle();
		}
		else if( _AS == ActionState.MODE_CHANGE)
        {
			// A mode change counts as finished once the new mode's default loop is playing, that is,
			// once the queued clip has started.
			if (_Anim.IsPlaying(_IsModeGround ? ANIM_DEFAULT_GROUND : ANIM_DEFAULT_SKY))
			{
				AnimStateIdle();
			}
		}
		else if (_AS == ActionState.HIT)
		{
			if (_Anim.IsPlaying(_IsModeGround ? ANIM_DEFAULT_GROUND : ANIM_DEFAULT_SKY))
				AnimStateIdle();
		}
	}

	#region<< INIT >>
	private void InitAnim()
	{
		// Every clip loops by default. The one-shot clips below are set to Once so they end and
		// any queued clip can follow.
		_Anim.wrapMode = WrapMode.Loop;
		_Anim[ANIM_CHANGE_SKY_GROUND[0]].wrapMode = WrapMode.Once;
		for (int i = 0; i < ANIM_ATTACK_GROUND.Length; i++)
		{ _Anim[ANIM_ATTACK_GROUND[i]].wrapMode = WrapMode.Once; }
		_Anim[ANIM_ATTACK_SKY[0]].wrapMode				= WrapMode.Once;
		_Anim[ANIM_ATTACK_SKY[1]].wrapMode				= WrapMode.Once;
		_Anim[ANIM_HIT_GROUND[0]].wrapMode				= WrapMode.Once;
		_Anim[ANIM_HIT_GROUND[1]].wrapMode				= WrapMode.Once;
		_Anim[ANIM_HIT_FLY[0]].wrapMode					= WrapMode.Once;
		_Anim[ANIM_DEATH_GROUND[0]].wrapMode			= WrapMode.Once;
		_Anim[ANIM_DEATH_FLY[0]].wrapMode				= WrapMode.Once;
	}

	private void InitGame()
	{
		AnimStateIdle();
	}
	#endregion

	private void AnimStateIdle()
	{
		// Only the ground idle clip is started here. In sky mode the state becomes IDLE and
		// whatever clip is already playing keeps going.
		if( _IsModeGround && !_Anim.IsPlaying(ANIM_DEFAULT_GROUND))
		{
			AnimPlaying(ANIM_DEFAULT_GROUND);
		}

		_AS = ActionState.IDLE;
		_NowPlayClipName = string.Empty;
	}

	/// <summary>
	/// 애니메이션 실행
	/// </summary>
	/// <param name="firstClipName"></param>
	/// <param name="lastClipName"></param>
	private void AnimPlaying(string firstClipName, string lastClipName = "")
	{
		// CrossFade blends into the first clip. The optional second clip is queued with
		// CrossFadeQueued and starts when the first one finishes.
		_Anim.CrossFade(firstClipName);
		_NowPlayClipName = firstClipName;

		if (lastClipName.Length > 0)
		{
			_Anim.CrossFadeQueued(lastClipName);
		}
	}

	/// <summary>
	/// 애니메이션 실행(Queued 방법)
	/// </summary>
	/// <param name="firstClipName"></param>
	/// <param name="lastClipName"></param>
	private void AnimPlayingQueued(string firstClipName, string lastClipName = "")
	{
		// Unlike AnimPlaying, PlayQueued waits for the clips already playing to finish before the
		// first clip starts.
		_NowPlayClipName = firstClipName;

		_Anim.PlayQueued(firstClipName);

		if (lastClipName.Length > 0)
		{
			_Anim.CrossFadeQueued(lastClipName);
		}
	}

	private void AnimChangeGroundMode()
	{
		// Landing moves y to 0 over one second, plays stand and queues the ground idle. Update
		// clears MODE_CHANGE once the idle clip starts.
		if( _IsModeGround == true)
			return;

		var tmpPos = this.transform.position;
		tmpPos.y = 0.0f;
		this.transform.DOMove(tmpPos, 1.0f);

		_AS = ActionState.MODE_CHANGE;
		_IsModeGround = true;

		AnimPlaying(ANIM_CHANGE_SKY_GROUND[0], ANIM_DEFAULT_GROUND);
	}

	private void AnimChangeSkyMode()
	{
		// Taking off is refused when the dragon is already in the sky or is in the HIT or DEATH state.
		if( _IsModeGround == false  || _AS == ActionState.HIT || _AS == ActionState.DEATH)
			return;

		var tmpPos = this.transform.position;
		tmpPos.y = 1.0f;
		this.transform.DOMove(tmpPos, 1.0f);

		_IsModeGround = false;
		_AS = ActionState.MODE_CHANGE;

		AnimPlaying(ANIM_CHANGE_SKY_GROUND[1], ANIM_DEFAULT_SKY);
	}

	private void AnimWalk()
	{
		_AS = ActionState.MOVE;
		AnimPlaying(ANIM_MOVE_GROUND[0]);
	}

	private void AnimRun()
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
		// Death runs only once. When it happens in the sky, the dragon switches to ground mode and
		// drops to y 0 while the flying death clip plays.
		if( _AS == ActionState.DEATH)
			return;

		_AS = ActionState.DEATH;
		if (_IsModeGround)
		{
			AnimPlaying(ANIM_DEATH_GROUND[0]);
		}
		else
		{
			// 하늘에서 죽을경우 지면으로 한번 내려옴
			_IsModeGround = true;

			var tmpPos = this.transform.position;
			tmpPos.y = 0.0f;
			this.transform.DOMove(tmpPos, 1.0f);

			AnimPlaying(ANIM_DEATH_FLY[0]);
		}
	}

	/// <summary>
	/// 피격 처리
	/// </summary>
	/// <param name="type">int type</param>
	private void AnimHit(int type)
	{
		if( _AS == ActionState.HIT || _AS == ActionState.DEATH)
			return;

		_AS = ActionState.HIT;

		// In the sky the fly hit clip plays; on the ground type 1 picks the first ground hit clip,
		// and any other value picks the second.
		if (_IsModeGround == false)
		{
			AnimPlaying(ANIM_HIT_FLY[0], ANIM_DEFAULT_SKY);
		}
		else if (type == 1)
		{
			AnimPlaying(ANIM_HIT_GROUND[0], ANIM_DEFAULT_GROUND);
		}
		else
		{
			AnimPlaying(ANIM_HIT_GROUND[1], ANIM_DEFAULT_GROUND);
		}
	}

	/// <summary>
	/// Hit 처리
	/// </summary>
	/// <param name="type">int type</param>
	public void OnHit(int type)
	{
		AnimHit(type);
	}

	public void OnDeath()
	{
		AnimDeath();
		_AS = ActionState.DEATH;
	}

	/// <summary>
	/// Attack 실행 처리
	/// </summary>
	/// <param name="num">int num</param>
	public void OnAttack(int num)
	{
		// Attacks start only from IDLE or MOVE, so they never cut into an attack, hit, death or
		// mode change.
		if( _AS != ActionState.IDLE && _AS != ActionState.MOVE )
			return;

		// Numbers 1 to 4 are ground attacks and 6 to 7 are sky attacks, and a number that does not
		// fit the current mode is ignored. For example, 6 on the ground returns here, while 5
		// passes both checks and falls through to the first ground attack, even in sky mode.
		if( num <= 4 && _IsModeGround == false)
			return;

		if (num >= 6 && _IsModeGround == true)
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
			case 6:
				AnimFlyAttack01();
				break;
			case 7:
				AnimFlyAttack02();
				break;
			default:
				AnimGroundAttack01();
				break;
		}
	}

	#region<< 지상 기술 >>
	private void AnimGroundAttack01()
	{
		AnimPlaying(ANIM_ATTACK_GROUND[0], ANIM_DEFAULT_GROUND);
	}
	private void AnimGroundAttack02()
	{
		AnimPlaying(ANIM_ATTACK_GROUND[1], ANIM_DEFAULT_GROUND);
	}
	private void AnimGroundAttack03()
	{
		AnimPlaying(ANIM_ATTACK_GROUND[2], ANIM_DEFAULT_GROUND);
	}
	private void AnimGroundAttack04()
	{
		AnimPlaying(ANIM_ATTACK_GROUND[3], ANIM_DEFAULT_GROUND);
	}
	#endregion

	#region<< 공중 기술 >>
	private void AnimFlyAttack01()
	{
		AnimPlaying(ANIM_ATTACK_SKY[0], ANIM_DEFAULT_SKY);
	}
	private void AnimFlyAttack02()
	{
		AnimPlaying(ANIM_ATTACK_SKY[1], ANIM_DEFAULT_SKY);
	}
	#endregion

	public void OnModeGround()
	{
		AnimChangeGroundMode();
	}

	public void OnModeSky()
	{
		AnimChangeSkyMode();
	}
}
