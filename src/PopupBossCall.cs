/*
 * Runs a two-step boss prompt that pauses play while it is open. ShowPopup opens it and calls
 * Init, which shows a message with a Next button. OnBtnNextTalk then swaps the message for two
 * answer buttons. OnBtnAnswer resumes play, calls OnBossCall only for answer 1, and closes the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupBossCall : MonoBehaviour
{
    public Image[] _ArrImgOwner;
    public Text _TxtMsg;
    public GameObject _BtnNext;
    public Button[] _BtnAnswers;

    private void Init()
    {
        _ArrImgOwner[0].gameObject.SetActive(false);
        _ArrImgOwner[1].gameObject.SetActive(false);

        _BtnAnswers[0].gameObject.SetActive(false);
        _BtnAnswers[1].gameObject.SetActive(false);

        _BtnNext.SetActive(true);

        // This pause is undone only by the GameResume call in OnBtnAnswer, because ClosePopup does
        // not resume play.
        ManagerPlay.instance.GamePause();

        UpdateTalk("Check Boss");
    }

    void UpdateTalk(string msg)
    {
        _ArrImgOwner[1].gameObject.SetActive(true);
        _TxtMsg.gameObject.SetActive(true);

        _TxtMsg.text = msg;
    }

    public void OnBtnNextTalk()
    {
        _ArrImgOwner[0].gameObject.SetActive(true);
        _ArrImgOwner[1].gameObject.SetActive(false);

        _BtnNext.SetActive(false);

        _TxtMsg.gameObject.SetActive(false);

        _BtnAnswers[0].gameObject.SetActive(true);
        _BtnAnswers[1].gameObject.SetActive(true);
    }

    public void OnBtnAnswer(int type)
    {
        ManagerPlay.instance.GameResume();

        // Only type 1 calls OnBossCall. Any other value just resumes play and closes the popup.
        if (type == 1)
        {
            ManagerScenePlayNormal.instance.OnBossCall();
        }

        ClosePopup();
    }

    public void ShowPopup()
    {
        gameObject.SetActive(true);

        Init();
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);
    }
}
