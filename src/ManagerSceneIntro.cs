/*
 * Moves to SceneLoading two seconds after start, or at once when the move button is pressed; the
 * button first cancels the pending delayed call and then schedules it with no delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ManagerSceneIntro : MonoBehaviour
{
	void Start()
	{
		Invoke("CoroutineStart", 2.0f);
	}

	public void OnBtnMoveMain()
	{
		CancelInvoke("CoroutineStart");
		Invoke("CoroutineStart", 0.0f);
	}

	private void CoroutineStart()
	{
		StartCoroutine("PreloadingScene");
	}

	IEnumerator PreloadingScene()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("SceneLoading");
		yield return async;
		SceneMovingAction();
	}

	private void SceneMovingAction()
	{
		SceneManager.LoadScene ("SceneLoading");
	}
}
