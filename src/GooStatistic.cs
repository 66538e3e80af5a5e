/*
 * On Awake, starts Google Analytics tracking through the Android singleton and records a view
 * named after the active scene.
 */
using UnityEngine;
using SA.Common.Pattern;

public class GooStatistic : MonoBehaviour {

	void Awake () {
		Singleton<AndroidGoogleAnalytics>.Instance.StartTracking();
		Singleton<AndroidGoogleAnalytics>.Instance.SendView(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
		
    void OnApplicationQuit()
    {
    }
}
