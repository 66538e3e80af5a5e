/*
 * Shows one mission's progress as "now / max" and as a bar that is 270 units wide at full. The
 * complete button is enabled only when isBonus is true, and clicks hand the row to the mission
 * library.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemMission : MonoBehaviour {
    public RectTransform _ImgPos;
    public Button _BtnComplete;
    public Text _TxtMissionName;
    public Text _TxtMissionState;
    public Text _TxtBonus;
    public string _MISSION_NO = string.Empty;
    public void Init(long nowCnt, long maxCnt, int bonus, bool isBonus) {
        _TxtMissionState.text = nowCnt + " / " + maxCnt;
        _TxtBonus.text = bonus.ToString();
        // Example: now 3 and max 10 give 270 - 189 = 81. Any count at or above max is set to 270
        // just below.
        int width = 270 - (int)(270f * ((float)(maxCnt - nowCnt) / maxCnt));
        if (nowCnt >= maxCnt) {
            width = 270;
        }
        _ImgPos.sizeDelta = new Vector2(width, _ImgPos.sizeDelta.y);
        OnOffBtnComplete(isBonus);
    }
    public void OnOffBtnComplete(bool onOff) {
        _BtnComplete.interactable = onOff;
    }
    public void OnBtnCompleteClick() {
        ManagerPlay.instance._LibMission.OnMissionCompleBonus(this);
    }
}
