/*
 * Fills each mission list item under this popup with its current count, maximum count, bonus and
 * bonus flag, looked up by the item's mission number. This happens every time the popup opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupMission : MonoBehaviour
{
    public void Init()
    {
        // Without arguments, GetComponentsInChildren skips inactive objects. Init therefore runs
        // only after ShowPopup has activated the popup.
        ListItemMission[] _Missions = GetComponentsInChildren<ListItemMission>();

        for (int i = 0; i < _Missions.Length; i++)
        {
            _Missions[i].Init(ManagerGame.instance.GetMissionNowCnt(_Missions[i]._MISSION_NO)
                , ManagerPlay.instance._LibMission.GetMissionMaxCnt(_Missions[i]._MISSION_NO, true)
                , ManagerPlay.instance._LibMission.GetMissionBonus(_Missions[i]._MISSION_NO)
                , ManagerGame.instance.IsMissionBonus(_Missions[i]._MISSION_NO)
                );
        }
    }

    public void ShowPopup()
    {
        gameObject.SetActive(true);

        Init();

        ManagerPlay.instance.OnPopupOpenRunAutoPlay();
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }

    public void OnBtnCloseClick()
    {
        ClosePopup();
    }
}
