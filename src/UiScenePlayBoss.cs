/*
 * Renders the boss scene HUD every frame from shared game state: hero level, HP, attack,
 * experience and wave number, plus boss HP once ManagerScenePlayBoss tracks a boss. The spawner
 * sets the boss name and shows the boss panel when it spawns. Popup handlers show results, pause
 * or resume play, or leave for the castle, each with a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiScenePlayBoss : MonoBehaviour
{
    [Header("- UI MAIN -")]
    public GameObject _UiMain;

    [Header("- UI Common -")]
    public Text _TxtWaveNum;
    [Header("- Player Info -")]
    public Text _TxtHeroLv;
    public Text _TxtHeroHP;
    public Image _PlayerHpBar;
    public Text _TxtHeroATK;
    public Text _TxtHeroExp;
    public Image _PlayerExpBar;

    [Header("- BOSS INFO -")]
    public GameObject _UiBossInfo;
    public Text _TxtBossHP;
    public Text _TxtBossName;
    public Slider _SliderBossHP;

    [Header("- POPUP -")]
    public GameObject _PopupPause;
    public PopupResult _PopupResult;

    /// <summary>
    /// Full x-scale of the experience bar; a fully earned level scales the bar to this value rather
    /// than to 1.
    /// </summary>
    public float _PlayerExpBar_MaxScale = 82.22f;

    void Update()
    {
        UiUpdateHeroLv();
        UiUpdateHeroHP();
        UiUpdateHeroATK();
        UiUpdateHeroExp();
        UiUpdateNowWaveNum();
        if(ManagerScenePlayBoss.instance._BossInfo != null)
        {
            UiUpdateBossHp();
        }
    }

    #region [ COMMON ]
    public void UiUpdateNowWaveNum()
    {
        _TxtWaveNum.text = ManagerGame.instance.GetWaveNumber().ToString();
    }

    public void UiUpdateHeroLv()
    {
        _TxtHeroLv.text = ManagerGame.instance.GetHeroLevel().ToString();
    }

    public void UiUpdateHeroHP()
    {
        long nNowHp = ManagerPlay.instance._PlayerBase._PlayerInfo._HP;
        long nMaxHp = ManagerPlay.instance._LibDictionary.GetHeroLvByHP(ManagerGame.instance.GetHeroLevel());
        _TxtHeroHP.text = nNowHp + "/" + nMaxHp;
        // The x-scale is the ratio of current to max HP, since the 100 and 0.01 cancel; e.g. 50 of
        // 200 HP gives 0.25.
        _PlayerHpBar.transform.localScale = new Vector3((100.0f * ((float)nNowHp / (float)nMaxHp)) * 0.01f, 1.0f, 1.0f);
    }

    public void UiUpdateHeroATK()
    {
        _TxtHeroATK.text = ManagerPlay.instance._LibDictionary.GetHeroLvByATK(ManagerGame.instance.GetHeroLevel()).ToString();
    }

    public void UiUpdateHeroExp()
    {
        _TxtHeroExp.text = ManagerGame.instance.GetHeroExp() + " / " + ManagerPlay.instance._LibDictionary.GetHeroLvByExp(ManagerGame.instance.GetHeroLevel());

        // Zero experience sets the bar straight to 0; otherwise e.g. 30 of 60 gives 0.5 × 82.22 ≈
        // 41.11.
        if (ManagerGame.instance.GetHeroExp() > 0)
        {            
            float fX = ((float)ManagerGame.instance.GetHeroExp() / (float)ManagerPlay.instance._LibDictionary.GetHeroLvByExp(ManagerGame.instance.GetHeroLevel())) * _PlayerExpBar_MaxScale;
            _PlayerExpBar.transform.localScale = new Vector3(fX, 1.0f, 1.0f);
        }
        else
        {
            _PlayerExpBar.transform.localScale = new Vector3(0, 1.0f, 1.0f);
        }
    }
    #endregion


    #region [ BOSS INFO ]
    public void UiUpdateBossName(string bossName)
    {
        _TxtBossName.text = bossName;
    }

    public void UiUpdateBossHp()
    {
        // 체력 Bar            
        long nNowHp = ManagerScenePlayBoss.instance._BossInfo._HP;
        long nMaxHp = ManagerScenePlayBoss.instance._BossInfo._MaxHP;

        _TxtBossHP.text = nNowHp + " / " + nMaxHp;
        _SliderBossHP.minValue = 0;
        // The range is set every frame from the boss's recorded maximum, so 1200 of 2000 HP fills
        // the slider to 60%.
        _SliderBossHP.maxValue = nMaxHp;
        _SliderBossHP.value = nNowHp;
    }

    public void ShowBossInfo()
    {
        _UiBossInfo.SetActive(true);
    }

    public void HideBossInfo()
    {
        _UiBossInfo.SetActive(false);
    }
    #endregion

    #region [ POPUP ]
    public void ShowPopupResult(bool isClear)
    {
        _UiMain.SetActive(false);
        _PopupResult.ShowPopup(isClear);
    }

    public void OnBtnPauseClick()
    {
        _PopupPause.SetActive(true);
        ManagerPlay.instance.GamePause();
        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
    }

    public void OnBtnResumeClick()
    {
        _PopupPause.SetActive(false);
        ManagerPlay.instance.GameResume();
        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
    }

    public void OnBtnGoCastle()
    {
        ManagerScenePlayBoss.instance.MoveHome();
        // Restores normal time so the castle scene does not start frozen if play was paused with a
        // changed time scale; LoadScene finishes on the next frame, so this still applies first.
        Time.timeScale = 1.0f;
        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[0]);
    }
    #endregion
}
