/*
 * Previews animations. Buttons step forward or back through the 25 clip names, wrapping at both
 * ends, and crossfade to each one; the attack button plays attack 6 and then queues walk.
 */
using UnityEngine;

public class TestCharacterAnim : MonoBehaviour
{
    Animation _Anim;

    string[] _ARR_ANIM_CLIP_NAME = {"walk"
, "run"
, "roll"
, "stand"
, "stand blink"
, "idle"
, "talk"
, "deny"
, "stand to fly"
, "fly"
, "fly backward"
, "fly forward"
, "fly left"
, "fly right"
, "fly to stand"
, "attack 1"
, "attack 2"
, "attack 3"
, "attack 4"
, "attack 5"
, "hit 1"
, "hit 2"
, "death"
, "attack 6"
, "fly attack"};

    int nowAnimPos = 0;

    void Start()
    {
        _Anim = GetComponent<Animation>();

        InitAnimation();
    }

    void Update()
    {
        if(_Anim.IsPlaying("attack 6"))
        {
            Debug.Log("attack 6 playing");
        }
    }

    void InitAnimation()
    {
        _Anim.wrapMode = WrapMode.Loop;
        // Only attack 6 plays once, so it can end and give way to the queued walk. Update logs
        // every frame while it runs.
        _Anim["attack 6"].wrapMode = WrapMode.Once;
    }

    void AnimNowPlay()
    {
        string clipName = _ARR_ANIM_CLIP_NAME[nowAnimPos];
        Debug.Log(clipName);
        _Anim.CrossFade(clipName);
    }

    public void OnBtnAnimAttack()
    {
        _Anim.CrossFade("attack 6");
        _Anim.CrossFadeQueued("walk");
    }

    public void OnBtnAnimPrevClick()
    {
        // Stepping back from the first entry wraps around to the last one, index 24.
        nowAnimPos--;

        if (nowAnimPos < 0)
            nowAnimPos = _ARR_ANIM_CLIP_NAME.Length - 1;

        AnimNowPlay();
    }

    public void OnBtnAnimNextClick()
    {
        nowAnimPos++;
        if (nowAnimPos >= _ARR_ANIM_CLIP_NAME.Length)
            nowAnimPos = 0;

        AnimNowPlay();
    }

}
