public class ListItemMission : UnityEngine.MonoBehaviour {
    public UnityEngine.RectTransform _ImgPos;
    public UnityEngine.UI.Button _BtnComplete;
    public UnityEngine.UI.Text _TxtMissionName;
    public UnityEngine.UI.Text _TxtMissionState;
    public UnityEngine.UI.Text _TxtBonus;
    public string _MISSION_NO = string.Empty;
    public void Init(long nowCnt, long maxCnt, int bonus, bool isBonus) {
        _TxtMissionState.text = nowCnt + " / " + maxCnt;
        _TxtBonus.text = bonus.ToString();
        int width = 270 - (int)(270f * ((float)(maxCnt - nowCnt) / maxCnt));
        if (nowCnt >= maxCnt) {
            width = 270;
        }
        _ImgPos.sizeDelta = new UnityEngine.Vector2(width, _ImgPos.sizeDelta.y);
        OnOffBtnComplete(isBonus);
    }
    public void OnOffBtnComplete(bool onOff) {
        _BtnComplete.GetComponent<UnityEngine.UI.Button>().interactable = onOff;
    }
    public void OnBtnCompleteClick() {
        ManagerPlay.instance._LibMission.OnMissionCompleBonus(this);
    }
}
