/*
 * Shows paged help while play is paused, and resumes play when it closes. The label counts pages
 * from 1 against _ArrHelp.Length. Next moves from the first page to the second, and closes the
 * popup once the count reaches the array length.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupHelp : MonoBehaviour
{
    public GameObject[] _ArrHelp;
    public Text _TxtPageNumber;

    int _PageNum;

    void Init()
    {
        _PageNum = 0;
        _ArrHelp[0].SetActive(true);
        _ArrHelp[1].SetActive(false);

        // The page counter is 1-based, so page 0 of the array is shown as "1".
        _PageNum = 1;
        UiUpdatePageNumber();
    }

    void UiUpdatePageNumber()
    {
        _TxtPageNumber.text = _PageNum + " / " + _ArrHelp.Length;
    }
    

    public void OnBtnNextClick()
    {
        // With two pages, the first click shows element 1 and the label reads "2 / 2". The second
        // click closes the popup.
        if (_PageNum < _ArrHelp.Length)
        {
            _ArrHelp[1].SetActive(true);
            _ArrHelp[0].SetActive(false);

            _PageNum++;
            UiUpdatePageNumber();
        }
        else
        {
            ClosePopup();
        }
    }

    public void OnBtnCloseClick()
    {
        ClosePopup();
    }

    public void ShowPopup()
    {
        gameObject.SetActive(true);

        Init();

        ManagerPlay.instance.GamePause();
    }

    public void ClosePopup()
    {
        gameObject.SetActive(false);

        ManagerPlay.instance.GameResume();
    }
}
