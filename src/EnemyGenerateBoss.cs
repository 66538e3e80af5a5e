/*
 * Spawns the enemies of a boss stage from comma-separated name lists that the enemy library holds
 * per wave, indexed by wave number minus one. Two seconds after Start, the boss list is spawned at
 * the single boss point and registered with ManagerPlay and the boss UI. Meanwhile Update spawns
 * the wave's escort list at random points every _MaxEnemyGenRate seconds of play. Every spawn is
 * parented under the GROUP_ENEMY object found in Start.
 */
using UnityEngine;

public class EnemyGenerateBoss : MonoBehaviour
{
    [Header("- POS GENERATE -")]
    public Transform[] _ARR_POS_GENERATE;
    public Transform _POS_GENERATE_BOSS;
    GameObject _GroupEnemey;
    
    [Header("- ATTRIBUTE -")]
    public float _MaxEnemyGenRate = 2.0f;
    float _NextEnemyGenRate = 1.0f;
    
    private void Start()
    {
        _GroupEnemey = GameObject.Find("GROUP_ENEMY");
        _NextEnemyGenRate = _MaxEnemyGenRate;

        // 2초 후에 보스 소환..        
        Invoke("BossGenerate", 2f);
    }

    private void Update()
    {
        // Outside play the countdown is frozen as well as the spawning, so a pause delays the next
        // spawn rather than skipping it.
        if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY)
        {
            return;
        }
        _NextEnemyGenRate -= Time.deltaTime;
        if(_NextEnemyGenRate <= 0)
        {
            _NextEnemyGenRate = _MaxEnemyGenRate;

            // Enemy Generate
            // 웨이브 별 설정된 zenemy를 생성한다..
            int nWaveNum = ManagerGame.instance.GetWaveNumber();
            // 2개 이상의 몬스터가 나오는 구간
            int nIndexEnemy = nWaveNum - 1;
            // Wave 1 reads entry 0; a string such as "A,B,A" spawns three enemies, each at its own
            // random point, and a repeated name spawns twice.
            string strEnemyNotice = ManagerPlay.instance._LibEnemy._ArrEnemyWave3[nIndexEnemy];
            char[] delimiter = { ',' };
            string[] arrEnemy = strEnemyNotice.Split(delimiter);
            for (int i = 0; i < arrEnemy.Length; i++)
            {
                int nRandPos = Random.Range(0, _ARR_POS_GENERATE.Length);
                GameObject objEnemy = Instantiate(ManagerPlay.instance._LibEnemy._DicEnemy[arrEnemy[i]], _ARR_POS_GENERATE[nRandPos].position, Quaternion.identity);                
                objEnemy.transform.SetParent(_GroupEnemey.transform);
            }
        }        
    }

    public void BossGenerate()
    {
        if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY)
        {
            return;
        }
        ManagerPlay.instance._IsBossCall = true;

        // 보스 생성
        int nWaveNum = ManagerGame.instance.GetWaveNumber();
        string strBossNotice = ManagerPlay.instance._LibEnemy._ArrEnemyBoss[nWaveNum - 1];
        char[] delimiter = { ',' };
        string[] arrBoss = strBossNotice.Split(delimiter);

        ManagerPlay.instance._IsBossCall = true;
        ManagerPlay.instance._MaxBossCnt = arrBoss.Length;
        ManagerPlay.instance._NowBossCnt = arrBoss.Length;

        for(int i = 0; i < arrBoss.Length; i++)
        {
            GameObject objEnemy = Instantiate(ManagerPlay.instance._LibEnemy._DicEnemyBoss[arrBoss[i]], _POS_GENERATE_BOSS.position, Quaternion.identity);
            DtoEnemy info = objEnemy.GetComponent<DtoEnemy>();
            info._MaxHP = info._HP;
            // Each pass overwrites the tracked boss, so with several bosses the HP bar and name
            // follow the last one spawned.
            ManagerScenePlayBoss.instance._BossInfo = info;            
            ManagerScenePlayBoss.instance._UI.ShowBossInfo();
            ManagerScenePlayBoss.instance._UI.UiUpdateBossName(info._EnemyNo);
            objEnemy.transform.SetParent(_GroupEnemey.transform);
        }
    }
}
