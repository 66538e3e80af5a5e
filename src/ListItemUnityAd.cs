/*
 * Drives a shop button for a rewarded video, where a stored view time decides whether the button
 * can be pressed or shows a mm:ss cooldown. Init starts a coroutine that repeats this check once a
 * second, and UpdateBtnUnityAd runs the same check once. Both read and clear the time through
 * ManagerGame and measure it against _UnityAdMaxSecond. Clicking disables the button and asks the
 * play scene's ads object to show the video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;
using System;

public class ListItemUnityAd : MonoBehaviour
{
    /// <summary>
    /// Shows either the localized ad label or the remaining cooldown as mm:ss.
    /// </summary>
    public Text _TxtReuseTime;

    public Button _BtnAdView;
    /// <summary>
    /// Handle of the running refresh loop, kept so Init and StopAdTimeRefresh can stop it; null
    /// when no loop is running.
    /// </summary>
    private Coroutine _LoopTimeRefresh;

    public void Init()
    {
        Debug.Log("ListItemUnityAd Init");
        // Stopping first keeps repeated Init calls from running two loops that write to the same
        // text and button.
        StopAdTimeRefresh();

        // The coroutine is started by method name, and the returned handle is what
        // StopAdTimeRefresh later stops.
        _LoopTimeRefresh = StartCoroutine("updateDisplayUnityAdViewDelayTime");
    }

    public void StopAdTimeRefresh()
    {
        if (_LoopTimeRefresh != null)
        {
            StopCoroutine(_LoopTimeRefresh);
        }
        _LoopTimeRefresh = null;
    }

    IEnumerator updateDisplayUnityAdViewDelayTime()
    {
        float delayTime = 1.0f;

        // Runs until StopAdTimeRefresh stops it; each pass makes the same check as
        // UpdateBtnUnityAd, then waits delayTime seconds.
        while (true)
        {
            string saveSecondString = ManagerGame.instance.GetUnityAdViewTime();

            // The string "0" means no ad view time is stored, so the ad can be watched now.
            if (saveSecondString.Equals("0"))//값이 없으면
            {
                //표시 '광고'
                _TxtReuseTime.text = ScriptLocalization.Get("SHOP/SHOP_ITEM_UNITY_AD_BTN");
                _BtnAdView.interactable = true;
            }
            else
            {
                // Otherwise the string holds a DateTime in the long form that DateTime.FromBinary
                // reads, and the elapsed time is cut to whole seconds.
                long saveSecond = Convert.ToInt64(saveSecondString);

                DateTime currentDate = DateTime.Now;
                DateTime oldDate = DateTime.FromBinary(saveSecond);

                TimeSpan diff = currentDate.Subtract(oldDate);
                int diffSecond = (int)diff.TotalSeconds;

                // Once the cooldown has passed, the button is enabled again and the stored time is
                // reset to "0", so later passes take the first branch.
                if (diffSecond >= ManagerGame.instance._UnityAdMaxSecond)
                {
                    _TxtReuseTime.text = ScriptLocalization.Get("SHOP/SHOP_ITEM_UNITY_AD_BTN");
                    _BtnAdView.interactable = true;

                    ManagerGame.instance.SetUnityAdViewTime("0");
                }
                else
                {
                    _TxtReuseTime.gameObject.SetActive(true);

                    _BtnAdView.interactable = false;

                    // The remaining seconds are split into minutes and seconds, each padded to two
                    // digits: with _UnityAdMaxSecond 120 and 45 seconds elapsed, 75 remain, which
                    // gives "01" and "15" and the text "01:15".
                    string min = string.Format("{0,2:00}", (ManagerGame.instance._UnityAdMaxSecond - diffSecond) / 60);
                    string sec = string.Format("{0,2:00}", (ManagerGame.instance._UnityAdMaxSecond - diffSecond) % 60);

                    _TxtReuseTime.text = min + ":" + sec;
                }
            }

            yield return new WaitForSeconds(delayTime);
        }
    }

    /// <summary>
    /// Makes a single pass of the check the refresh loop repeats, so the button updates without
    /// waiting for the next tick.
    /// </summary>
    public void UpdateBtnUnityAd()
    {
        //값이 없으면
        string saveSecondString = ManagerGame.instance.GetUnityAdViewTime();
        if (saveSecondString.Equals("0"))
        {
            //표시 '광고'
            _TxtReuseTime.text = ScriptLocalization.Get("SHOP/SHOP_ITEM_UNITY_AD_BTN");
            _BtnAdView.interactable = true;
        }
        else
        {
            long saveSecond = Convert.ToInt64(saveSecondString);

            DateTime currentDate = DateTime.Now;
            DateTime oldDate = DateTime.FromBinary(saveSecond);

            TimeSpan diff = currentDate.Subtract(oldDate);
            int diffSecond = (int)diff.TotalSeconds;

            if (diffSecond >= ManagerGame.instance._UnityAdMaxSecond)
            {
                _TxtReuseTime.text = ScriptLocalization.Get("SHOP/SHOP_ITEM_UNITY_AD_BTN");
                _BtnAdView.interactable = true;

                ManagerGame.instance.SetUnityAdViewTime("0");
            }
            else
            {
                _TxtReuseTime.gameObject.SetActive(true);

                _BtnAdView.interactable = false;

                string min = string.Format("{0,2:00}", (ManagerGame.instance._UnityAdMaxSecond - diffSecond) / 60);
                string sec = string.Format("{0,2:00}", (ManagerGame.instance._UnityAdMaxSecond - diffSecond) % 60);

                _TxtReuseTime.text = min + ":" + sec;
            }
        }
    }

    /// <summary>
    /// Shows 00:00 and disables the button at once, so it cannot be pressed again while the ad is
    /// requested; the view time itself is not stored here.
    /// </summary>
    public void OnBtnUnityAdViewClick()
    {
        Debug.Log("OnBtnUnityAdViewClick");
        _TxtReuseTime.text = "00:00";
        _BtnAdView.interactable = false;
        
        ManagerScenePlayNormal.instance._UnityAds.ShowAd(ManagerGame.AD_ID_UNITY_VIDEO);
    }
}
