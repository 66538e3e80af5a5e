/*
 * Drives demo scenes through text commands sent to GameHost and asserts on the text those commands
 * print, plus a few direct reads of transforms. Each test starts one scene with Play.Start, then
 * sends taps, drags, waits and queries in a fixed order, since later expectations rely on the clip
 * or pose left by earlier steps. Do batches commands so one Contains check can cover their joined
 * output. Each test ends with Play.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TestSceneTests
{
    /// <summary>Runs the host commands in turn; returns what they print.</summary>
    static string Do(params string[] commands) { return string.Concat(commands.Select(GameHost.Run)); }

    [Fact]
    public void CharacterChangesClipsAndStatesAndMovesWithTheJoystick()
    {
        Play.Start("TestCharSorceressMN");
        Assert.Contains("plays attack 1", Do("wait 0.1", "tap BtnAttack1", "show"));
        // Each pair is a button and the clip name it should start; the 1.1 second wait before each
        // tap lets the previous action return to idle.
        foreach (string[] c in new[] { new[] { "BtnHit1", "hit 1" }, new[] { "BtnTalk2", "deny" }, new[] { "BtnDodge", "roll" } })
        {
            Assert.Contains("plays idle", Do("wait 1.1", "show"));
            Assert.Contains("plays " + c[1], Do("tap " + c[0], "show"));
        }
        // The position before moving is recorded so the check after releasing the stick can prove
        // that the character moved.
        string at = Do("wait 1.1", "where TestCharSorceressMN");
        Assert.Contains("plays run", Do("press _MyStick", "drag _MyStick 300 200", "wait 1", "show"));
        Assert.Contains("rotation (0.0, 80.1, 0.0)", Do("where TestCharSorceressMN"));
        Assert.NotEqual(at, Do("release _MyStick", "where TestCharSorceressMN"));
        Assert.Contains("plays fly", Do("tap BtnModeSky", "wait 1.1", "show"));
        Assert.Contains("plays fly to stand", Do("tap BtnDeath", "show"));
        Assert.Contains("plays death", Do("wait 2", "tap BtnHit1", "wait 1.5", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void SecondCharacterCastsAtItsTarget()
    {
        Play.Start("TestCharSorceressMN_02");
        Assert.Contains("SkillDirection: _PF_MAGIC_EFFECT", Do("wait 0.1", "tap BtnAttack6", "wait 1", "show"));
        Assert.Contains("at (3.0, 0.0, 6.0)", Do("where _PF_MAGIC_EFFECT(Clone)"));
        // 26.6 degrees matches atan(3/6), the yaw that faces the effect at (3, 0, 6) from the
        // origin.
        Assert.Contains("rotation (0.0, 26.6, 0.0)", Do("where TestCharSorceressMN_02"));
        Assert.Contains("plays death", Do("tap BtnDeath", "wait 2", "tap BtnHit2", "wait 1.5", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void AnimationViewerStepsThroughItsClips()
    {
        Play.Start("TestCharacterAnim");
        Assert.Contains("plays run", Do("wait 0.1", "tap BtnAnimNext", "show"));
        Assert.Contains("plays fly attack", Do("tap BtnAnimPrev", "tap BtnAnimPrev", "show"));
        Assert.Contains("plays attack 6", Do("tap BtnAnimAttack", "show"));
        Assert.Contains("plays walk", Do("wait 1.1", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void DragonChangesModeAndHeight()
    {
        Play.Start("TestDragonControl");
        Assert.Contains("plays fly", Do("wait 0.1", "tap BtnModeSky", "wait 1.1", "show"));
        // Sky mode should lift the dragon to a height of 1, and ground mode should bring it back
        // to 0.
        Assert.Contains("at (0.0, 1.0, 0.0)", Do("where TestDragonControl"));
        Assert.Contains("plays fly breath fire", Do("tap BtnAttack7", "show"));
        Assert.Contains("plays idle", Do("wait 1.1", "tap BtnModeGround", "wait 1.1", "show"));
        Assert.Contains("at (0.0, 0.0, 0.0)", Do("where TestDragonControl"));
        Assert.Contains("plays hit1", Do("tap BtnHit1", "show"));
        Assert.Contains("plays attack1", Do("wait 1.1", "tap BtnAttack1", "show"));
        Play.NoErrors();
    }

    [Fact]
    public void EnemyPlaysItsAnimationsAndChasesThePlayer()
    {
        Play.Start("TestEnemyMN_02");
        Assert.Contains("at (0.0, 0.0, 2.0)", Do("wait 3", "where TestEnemyMN_02"));
        // The trailing newline makes the match exact, so a longer trigger name that starts with
        // the same text would not satisfy it.
        Assert.Contains("TestEnemyMN_02 animator: Walk\n", Do("press MyStick", "drag MyStick 300 200", "wait 1", "show"));
        Do("release MyStick", "wait 1");
        Vector3 player = GameObject.Find("CtlPlayer").transform.position;
        Assert.True(player.x > 4f);
        // With a precision of 1, both values are rounded to one decimal place, so any distance
        // from 1.95 to 2.05 passes.
        Assert.Equal(2f, Vector3.Distance(player, GameObject.Find("TestEnemyMN_02").transform.position), 1);
        foreach (string trigger in new[] { "Dash", "Attack", "Hit", "Die" })
            Assert.Contains("TestEnemyMN_02 animator: " + trigger + "\n", Do("tap Btn" + trigger, "show"));
        Play.NoErrors();
    }

    [Fact]
    public void JoystickTestsMoveTheirWidgetAndKnob()
    {
        Play.Start("TestSceneJoystick");
        Assert.Contains("at (324.0, 360.0, 0.0)", Do("wait 0.1", "press TestTouchZone", "where _UI_Joystick"));
        // A drag of 76 units from the press point at (324, 360) is followed exactly.
        Assert.Contains("at (400.0, 360.0, 0.0)", Do("drag TestTouchZone 400 360", "where _Joystick"));
        Assert.Contains("at (324.0, 360.0, 0.0)", Do("release TestTouchZone", "where _Joystick"));
        // A drag toward (500, 300), which is 186 units away, is expected to leave the knob about
        // 104 units from (324, 360), well short of the pointer.
        Assert.Contains("at (422.3, 327.1, 0.0)", Do("press _Joystick", "drag _Joystick 500 300", "where _Joystick"));
        Play.NoErrors();
    }

    [Fact]
    public void BasicsMovesItsCubes()
    {
        Play.Start("Basics");
        Assert.Contains("cubeA at (-2.0, 2.0, 0.0)", Do("wait 1", "where cubeA"));
        Assert.Contains("cubeB at (1.1, 1.9, 0.0)", Do("where cubeB"));
        Play.NoErrors();
    }

    [Fact]
    public void SequencesMovesRotatesAndScalesItsCube()
    {
        Play.Start("Sequences");
        Assert.Contains("at (2.0, 2.0, 0.0) rotation (0.0, 135.0, 0.0)", Do("wait 1", "where target"));
        Play.NoErrors();
    }
}
