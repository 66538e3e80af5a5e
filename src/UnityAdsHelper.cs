using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour 
{
    string _UseAdId = string.Empty;

    /// <summary>
    /// 리워드 방식의 광고를 보여준다
    /// </summary>
    public void ShowRewardedAd(string adId)
    {
        _UseAdId = adId;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            //광고가 끝난 뒤에 실행할 Action을 설정한다.
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// 일반 광고를 보여준다
    /// </summary>
    public void ShowAd(string adId)
    {
        _UseAdId = adId;

        if (Advertisement.IsReady())
        {
            //광고가 끝난 뒤에 실행할 Action을 설정한다.
            var options = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            Advertisement.Show("", options);
        }
    }

    /// <summary>
    /// Opitons.resultCallback에 저장할 Action을 설정한다.
    /// </summary>
    /// <param name="result">광고 시청 상태</param>
    private void HandleShowResult(ShowResult result)
    {
        //광고 상태에 따른 보상처리
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                if ( _UseAdId.Equals( ManagerGame.AD_ID_UNITY_VIDEO ) )
                {
                    ManagerGame.instance.AddRuby( ManagerGame.instance._UnityAdRuby );
                    ManagerGame.instance.SetUnityAdViewTime( DateTime.Now.ToBinary().ToString() );
                }
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
