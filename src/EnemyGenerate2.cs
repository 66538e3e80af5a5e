/*
 * Spawns regular enemies on a timer during play and spawns bosses when asked. Update counts down a
 * timer, and when it runs out and the enemy group is not over the cap, it spawns a batch from the
 * current wave's comma-separated list at random spawn points. Some spawns swap in a name from the
 * general enemy list, and on spawn points 0 and 1 a spawn can become its side's rune-carrying
 * evzone monster. Every enemy is parented under GROUP_ENEMY, which Start looks up and whose child
 * count is the cap check. Bosses come from BossCallTeleport, which shows an intro and then spawns
 * one boss later, or from BossGenerate, which spawns them all at once.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;

public class EnemyGenerate2 : MonoBehaviour
{
    /// <summary>
    /// Spawn points are drawn at random for each regular enemy and for BossGenerate, and indices 0
    /// and 1 also pick the left or right evzone slot.
    /// </summary>
    [Header("- POS GENERATE -")] public Transform[] _ARR_POS_GENERATE;
    public Transform _POS_BOSS;

    /// <summary>
    /// Holds the current evzone monster for each side. A slot is filled only while it compares
    /// equal to null, and for Unity objects that includes a destroyed one.
    /// </summary>
    [Header("- MONSTER EVZONE -")] public GameObject _ObjLeftEvzone, _ObjRightEvzone;

    private GameObject _GroupEnemey;

    [Header("- ATTRIBUTE -")] public float _MaxEnemyGenRate = 2;
    public int _MaxEnemyCnt = 50;
    /// <summary>
    /// This is the exclusive upper bound of the evzone roll. The roll can only equal 19 when this
    /// is at least 20, and at 20 the chance is 1 in 20.
    /// </summary>
    public int _EvzoneProbability = 20;

    private float _NextEnemyGenRate = 1;

    void Start()
    {
        _GroupEnemey = GameObject.Find("GROUP_ENEMY");
        _NextEnemyGenRate = _MaxEnemyGenRate;
    }
    void Update()
    {
        // 게임중이 아니라면 멈춘다.
        if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY || ManagerScenePlayNormal.instance._WaveMode != ManagerScenePlayNormal.WaveMode.PLAY) return;

        // 몬스터 생성
        _NextEnemyGenRate -= Time.deltaTime;
        if(_NextEnemyGenRate <= 0)
        {
            // Returning here leaves the timer at zero or below, so the cap is checked again every
            // frame until enough enemies are gone.
            if (_GroupEnemey.transform.childCount > _MaxEnemyCnt) return;

            _NextEnemyGenRate = _MaxEnemyGenRate;
            int nowWaveNum = ManagerGame.instance.GetWaveNumber() - 1;
            int gameWaveSpeed = ManagerGame.instance.GetGameWaveSpeed();

            // Past the last wave, a random wave list is reused and the batch size doubles. For
            // example, with _MAX_WAVE_NUM at 10, wave 10 gives index 9, which enters this branch.
            if (nowWaveNum + 1 >= ManagerGame.instance._MAX_WAVE_NUM)
            {
                nowWaveNum = Random.Range(0, ManagerGame.instance._MAX_WAVE_NUM);
                gameWaveSpeed *= 2;
            }

            string enemyWave = ManagerPlay.instance._LibEnemy._ArrEnemyWave3[nowWaveNum];
            string[] arrEnemyWave = enemyWave.Split(',');

            for(int a = 0; a < gameWaveSpeed; a++)
            {
                bool isCanGenerateElite = true;
                // From wave index 3 on, each spawn has a 4 in 10 chance of taking a name from
                // _ArrEnemyName instead, and such a spawn is kept out of the evzone roll.
                if (nowWaveNum > 2)
                {
                    if (Random.Range(0, 10) < 4)
                    {
                        isCanGenerateElite = false;
                    }
                }

                // 1. 포지션 설정
                int posNum = Random.Range(0, _ARR_POS_GENERATE.Length);

                // 2. 몬스터 설정
                int rnd = Random.Range(0, arrEnemyWave.Length);
                string enemyName = arrEnemyWave[rnd];
                if (!isCanGenerateElite)
                {
                    // overCount is half the index, minus one when the index is even, and capped at
                    // the last name index. Random.Range excludes its max, so index 5 gives 2 and
                    // draws name 0 or 1, while index 4 gives 1 and always draws name 0.
                    int overCount = nowWaveNum / 2;
                    if (nowWaveNum % 2 == 0)
                    {
                        overCount--;
                    }
                    if (overCount >= ManagerPlay.instance._LibEnemy._ArrEnemyName.Length)
                    {
                        overCount = ManagerPlay.instance._LibEnemy._ArrEnemyName.Length - 1;
                    }
                    int rndOver = Random.Range(0, overCount);
                    enemyName = ManagerPlay.instance._LibEnemy._ArrEnemyName[rndOver];
                }

                GameObject objMob = Instantiate(ManagerPlay.instance._LibEnemy._DicEnemy[enemyName], _ARR_POS_GENERATE[posNum].position, Quaternion.identity);
                objMob.transform.SetParent(_GroupEnemey.transform);

                // 3. 진영 버프 몬스터 : 랜덤
                if (Random.Range(0, _EvzoneProbability) == 19 && isCanGenerateElite)
                {
                    // Only spawn points 0 and 1 can produce an evzone monster, and only while that
                    // side has no holder. The monster gets _IsEvzone and a pooled rune effect
                    // placed 0.2 above its origin.
                    if (posNum == 0)
                    {
                        if (_ObjLeftEvzone == null)
                        {
                            _ObjLeftEvzone = objMob;
                            EnemyBase enemyBase = objMob.GetComponent<EnemyBase>();
                            enemyBase._IsEvzone = true;

                            GameObject objEvzone = ObjectPoolManager.instance.GetEffectEnemyRune();
                            objEvzone.transform.SetParent(objMob.transform);
                            Vector3 vecNow = objEvzone.transform.localPosition;
                            vecNow.x = 0;
                            vecNow.y = 0.2f;
                            vecNow.z = 0;
                            objEvzone.transform.localPosition = vecNow;
                        }
                    }
                    else if (posNum == 1)
                    {
                        if (_ObjRightEvzone == null)
                        {
                            _ObjRightEvzone = objMob;
                            EnemyBase enemyBase = objMob.GetComponent<EnemyBase>();
                            enemyBase._IsEvzone = true;

                            GameObject objEvzone = ObjectPoolManager.instance.GetEffectEnemyRune();
                            objEvzone.transform.SetParent(objMob.transform);
                            Vector3 vecNow = objEvzone.transform.localPosition;
                            vecNow.x = 0;
                            vecNow.y = 0.2f;
                            vecNow.z = 0;
                            objEvzone.transform.localPosition = vecNow;
                        }
                    }
                }

                // Both wave counters grow by one for each enemy spawned, including the doubled
                // batches past the last wave.
                ManagerScenePlayNormal.instance._WaveEnemyNowCnt++;
                ManagerScenePlayNormal.instance._WaveEnemyMaxCnt++;
            }
        }
    }

    public void BossCallTeleport()
    {
        ManagerPlay.instance._IsBossCall = true;
        ManagerScenePlayNormal.instance._UI._BtnBossCall.gameObject.SetActive(false);

        GameObject objTeleport = ObjectPoolManager.instance.GetEffectTeleportation();
        objTeleport.transform.position = _POS_BOSS.position;

        StartCoroutine("LoopBossGenerate");
    }

    /// <summary>
    /// After 4 seconds this switches to the second BGM and spawns the boss for GetBossWaveNumber,
    /// which is one-based, at _POS_BOSS. The boss starts at full HP, with its localized name shown
    /// in the boss UI.
    /// </summary>
    IEnumerator LoopBossGenerate()
    {
        yield return new WaitForSeconds(4);
        ManagerGame.instance.AudioPlayBGM(ManagerScenePlayNormal.instance._ArrBgm[1]);

        int nowWaveNum = ManagerGame.instance.GetBossWaveNumber() - 1;
        string bossName = ManagerPlay.instance._LibEnemy._ArrEnemyBoss[nowWaveNum];

        GameObject objBody = Instantiate(ManagerPlay.instance._LibEnemy._DicEnemyBoss[bossName], _POS_BOSS.position, Quaternion.identity);
        DtoEnemy enemyInfo = objBody.GetComponent<DtoEnemy>();
        enemyInfo._MaxHP = enemyInfo._HP;

        ManagerScenePlayNormal.instance._BossInfo = enemyInfo;

        ManagerScenePlayNormal.instance._UI.ShowBossInfo();
        ManagerScenePlayNormal.instance._UI.UiUpdateBossName(ScriptLocalization.Get("MONSTER/" + enemyInfo._EnemyNo));
        objBody.transform.SetParent(_GroupEnemey.transform);
        // For 2 seconds the boss keeps its stay state and the empty tag, so nothing looking for
        // the boss tag matches it until this intro ends.
        objBody.GetComponent<EnemyBase>()._IsStayState = true;

        objBody.transform.rotation = Quaternion.Euler(0f, 200f, 0f);

        objBody.tag = ManagerPlay.TAG_NAME_EMPTY;

        yield return new WaitForSeconds(2);
        objBody.GetComponent<EnemyBase>()._IsStayState = false;
        objBody.tag = ManagerPlay.TAG_NAME_ENEMY_BOSS;
    }

    /// <summary>
    /// Does nothing outside play. Otherwise it spawns every key in the current wave's
    /// comma-separated boss entry at random regular spawn points, and sets both boss counts to that
    /// number.
    /// </summary>
    public void BossGenerate()
    {
        if (ManagerPlay.instance._GS != ManagerPlay.GameState.GMAE_PLAY) return;

        // - 가이드 컨트롤 끄기
        ManagerScenePlayNormal.instance._UI._BtnBossCall.gameObject.SetActive(false);
        ManagerGame.instance.AudioPlayBGM(ManagerScenePlayNormal.instance._ArrBgm[1]);
        ManagerPlay.instance._IsBossCall = true;

        int nowWaveNum = ManagerGame.instance.GetWaveNumber() - 1;
        string enemyWave = ManagerPlay.instance._LibEnemy._ArrEnemyBoss[nowWaveNum];
        string[] arrEnemyWave = enemyWave.Split(',');

        ManagerPlay.instance._IsBossCall = true;
        ManagerPlay.instance._MaxBossCnt = arrEnemyWave.Length;
        ManagerPlay.instance._NowBossCnt = arrEnemyWave.Length;


        for (int a = 0; a < arrEnemyWave.Length; a++)
        {
            int posNum = Random.Range(0, _ARR_POS_GENERATE.Length);

            GameObject objBody = Instantiate(ManagerPlay.instance._LibEnemy._DicEnemyBoss[arrEnemyWave[a]], _ARR_POS_GENERATE[posNum].position, Quaternion.identity);
            DtoEnemy enemyInfo = objBody.GetComponent<DtoEnemy>();
            enemyInfo._MaxHP = enemyInfo._HP;

            // _BossInfo and the boss UI are overwritten for each boss, so with several keys they
            // end up showing the last one spawned.
            ManagerScenePlayNormal.instance._BossInfo = enemyInfo;

            ManagerScenePlayNormal.instance._UI.ShowBossInfo();
            ManagerScenePlayNormal.instance._UI.UiUpdateBossName(ScriptLocalization.Get("MONSTER/" + enemyInfo._EnemyNo));
            objBody.transform.SetParent(_GroupEnemey.transform);
        }
    }
}
