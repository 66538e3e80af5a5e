/*
 * Counts down a spawn timer while play and wave mode are active, restarting it at enemyRate
 * seconds when it expires below the wave's group limit.
 */
using UnityEngine;

public class EnemyGenerate : MonoBehaviour {
	
	private GameObject _GroupEnemey;

	public float enemyRate = 5f;
	/// <summary>
	/// The first countdown lasts 1 second; later ones use enemyRate.
	/// </summary>
	private float nextEnemy = 1f; // 최초 1초 부터 생성

	// Use this for initialization
	void Start () {
		_GroupEnemey = GameObject.Find ("GROUP_ENEMY");
	}
	
	// Update is called once per frame
	void Update () {
		if ( ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY || ManagerScenePlayNormal.instance._WaveMode != ManagerScenePlayNormal.WaveMode.PLAY ) return;
		
		// generate enemy
		nextEnemy -= Time.deltaTime;
		if( nextEnemy <= 0 && ManagerScenePlayNormal.instance._WaveEnemyGroupNowCnt < ManagerScenePlayNormal.instance._WaveEnemyGroupMaxCnt ){
			nextEnemy = enemyRate;
		}
	}
}
