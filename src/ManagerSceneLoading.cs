/*
 * Two seconds after start, loads ScenePlayCastle asynchronously, waits for that operation to
 * finish and then calls LoadScene for the same scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ManagerSceneLoading : MonoBehaviour
{
	void Start()
	{
		Invoke("CoroutineStart", 2.0f);
	}

	private void CoroutineStart()
	{
		StartCoroutine("PreloadingScene");
	}

	IEnumerator PreloadingScene()
	{
		AsyncOperation async = SceneManager.LoadSceneAsync("ScenePlayCastle");
		yield return async;
		SceneMovingAction();
	}

	private void SceneMovingAction()
	{
		SceneManager.LoadScene ("ScenePlayCastle");
	}
}
