/*
 * Supplies inspector-set completion targets and ruby rewards for four mission kinds, chosen by
 * comparing the mission ID against ManagerGame's mission constants. Targets grow with the mission
 * level that ManagerGame tracks. Progress reports and reward claims go through ManagerGame, which
 * stores the counts and bonus state.
 */
using UnityEngine;

public class LibMission : MonoBehaviour
{
    //========================
    [Header("MS_NEW_MONSTER")]
    [SerializeField]
    public int _MS_NEW_MONSTER_MaxCnt = 1; // 첫회 기본 완료 수치(카운트)
    [SerializeField]
    public int _MS_NEW_MONSTER_BonusCnt = 2; // 보상(루비)

    //------------
    [Header("MS_KILL_MONSTER")]
    [SerializeField]
    public int _MS_KILL_MONSTER_MaxCnt = 200; // 첫회 기본 완료 수치(카운트)
    [SerializeField]
    public int _MS_KILL_MONSTER_BonusCnt = 2; // 보상(루비)

    //------------
    [Header("MS_SPECIAL_SKILL_COUNT")]
    [SerializeField]
    public int _MS_SPECIAL_SKILL_COUNT_MaxCnt = 5; // 첫회 기본 완료 수치(카운트)
    [SerializeField]
    public int _MS_SPECIAL_SKILL_COUNT_BonusCnt = 3; // 보상(루비)

    //------------
    [Header("- MS_WAVE_CLARE -")]
    [SerializeField]
    public int _MS_WAVE_CLEAR_MaxCnt = 1; // 첫회 기본 완료 수치(카운트)
    [SerializeField]
    public int _MS_WAVE_CLEAR_BonusCnt = 2; // 보상(루비)

    public int GetMissionBonus(string missionNo)
    {
        // An ID that matches none of the four constants gets a reward of 1.
        int nResult = 1;

        if (missionNo.Equals(ManagerGame.MISSION_NEW_MONSTER))
        {
            nResult = _MS_NEW_MONSTER_BonusCnt;
        }
        else if (missionNo.Equals(ManagerGame.MISSION_KILL_MONSTER))
        {
            nResult =_MS_KILL_MONSTER_BonusCnt;
        }
        else if (missionNo.Equals(ManagerGame.MISSION_SPECIAL_SKILL_COUNT))
        {
            nResult = _MS_SPECIAL_SKILL_COUNT_BonusCnt;
        }
        else if (missionNo.Equals(ManagerGame.MISSION_WAVE_CLEAR))
        {
            nResult = _MS_WAVE_CLEAR_BonusCnt;
        }

        return nResult;
    }

    public int GetMissionMaxCnt(string  missionNo, bool isDisplay = false)
    {
        // An ID that matches none of the four constants keeps a target of 1.
        int nResult = 1;

        // When isDisplay is true, the level is reduced by ManagerGame's bonus count for this
        // mission before the target is computed.
        int nMissionLevel = ManagerGame.instance.GetMissionLevel(missionNo);
        if (isDisplay)
        {
            int nMissionBonusCnt = ManagerGame.instance.GetMissionBonusCnt(missionNo);
            nMissionLevel -= nMissionBonusCnt;
        }

        // For the kinds that scale by multiplication, the level-1 branch gives the same number as
        // the multiplication would.
        if (missionNo.Equals(ManagerGame.MISSION_NEW_MONSTER))
        {
            if (nMissionLevel == 1)
                nResult = _MS_NEW_MONSTER_MaxCnt;
            else
                nResult = nMissionLevel * _MS_NEW_MONSTER_MaxCnt;
        }
        else if (missionNo.Equals(ManagerGame.MISSION_KILL_MONSTER))
        {
            // With the default values the kill target is 200, 400 and 600 for levels 1 to 3.
            if (nMissionLevel == 1)
                nResult = _MS_KILL_MONSTER_MaxCnt;
            else
                nResult = nMissionLevel * _MS_KILL_MONSTER_MaxCnt;
        }
        else if (missionNo.Equals(ManagerGame.MISSION_SPECIAL_SKILL_COUNT))
        {
            // Uses fixed steps and ignores the inspector count: 1 at level 1, 3 at level 2, then
            // (level - 2) * 5, so 5 at level 3 and 10 at level 4.
            if(nMissionLevel == 1)
                nResult = 1;
            else if (nMissionLevel == 2)
                nResult = 3;
            else
                nResult = (nMissionLevel - 2) * 5;
        }
        else if (missionNo.Equals(ManagerGame.MISSION_WAVE_CLEAR))
        {
            if (nMissionLevel == 1)
                nResult = _MS_WAVE_CLEAR_MaxCnt;
            else
                nResult = nMissionLevel * _MS_WAVE_CLEAR_MaxCnt;
        }

        return nResult;
    }

    public void CheckMissionComplete(string missionNo, long cnt)
    {
        // Passes the target for the current level, not the display-adjusted one.
        ManagerGame.instance.AddMissionNowCnt(missionNo, cnt, GetMissionMaxCnt(missionNo)); // 현재 완료 수치 update
    }

    public void OnMissionCompleBonus(ListItemMission listItemMission)
    {
        // The reward is granted only when ManagerGame reports that it used a bonus for this
        // mission; otherwise nothing changes.
        if (ManagerGame.instance.UseMissionBonusCnt(listItemMission._MISSION_NO))
        {
            ManagerGame.instance.AddRuby(GetMissionBonus(listItemMission._MISSION_NO));
            ManagerScenePlayNormal.instance._UI.UiUpdateRuby();
            ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[(int)ManagerGame.EnumSound.RewardConfirm]);
            // The list item is refreshed with the display-adjusted target so it shows the state
            // after the claim.
            listItemMission.Init(
                ManagerGame.instance.GetMissionNowCnt(listItemMission._MISSION_NO),
                GetMissionMaxCnt(listItemMission._MISSION_NO, true),
                GetMissionBonus(listItemMission._MISSION_NO),
                ManagerGame.instance.IsMissionBonus(listItemMission._MISSION_NO)
            );
        }
    }
}
