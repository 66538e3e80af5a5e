/*
 * Runs a boss scene. Awake registers the static instance and takes the sibling UI. Start begins
 * the music and initialises play state. BossStageEnd then clears the field and advances the wave
 * on a win, plays the matching sound and shows the result popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManagerScenePlayBoss : MonoBehaviour
{
    public static ManagerScenePlayBoss instance;
    [HideInInspector]
    public UiScenePlayBoss _UI;
    [HideInInspector]
    public DtoEnemy _BossInfo;
    [Header("- AUDIO -")]
    public AudioClip[] _ArrBgm;
    public AudioClip[] _ArrAudioEffect;

    [Header("- Attribute -")]
    public int _BossClearBonusRuby = 5;

    private void Awake()
    {
        instance = this;
        _UI = GetComponent<UiScenePlayBoss>();
    }

    void Start()
    {
        ManagerGame.instance.AudioPlayBGM(_ArrBgm[0]);
        ManagerPlay.instance.Init();
    }

    public void BossStageEnd(bool isClear)
    {
        if(isClear == true)
        {
            // 모든 소환 몬스터는 강제로 사라지게 한다.
            Transform group = GameObject.Find("GROUP_ENEMY").transform;
            // Iterates from the last index down so that, if a child leaves the group during
            // ActionDie, the indices still to visit stay valid.
            for (int i = group.childCount - 1; i >= 0; i--)
            {
                EnemyChildRegacyNormal ragacy = group.GetChild(i).gameObject.GetComponent<EnemyChildRegacyNormal>();                
                if (ragacy != null)
                {
                    ragacy.ActionDie();
                }
                else
                {
                    EnemyChildHumanoidNormal humanoid = group.GetChild(i).gameObject.GetComponent<EnemyChildHumanoidNormal>();
                    if (humanoid != null)
                    {
                        humanoid.ActionDie();
                    }
                }
            }

            // 다음 웨이브 준비
            ManagerGame.instance.AddWaveNumber();
        }
        // The music stops for both outcomes before the one-shot result sound plays.
        ManagerGame.instance.AudioStopBGM();
        if (isClear == true)
        {
            ManagerGame.instance.AudioPlayOneShot(_ArrAudioEffect[0]);
        }
        else
        {
            ManagerGame.instance.AudioPlayOneShot(ManagerPlay.instance._ArrSound[(int)ManagerPlay.Soundkind.PLAYER_DIE]);
        }
        _UI.ShowPopupResult(isClear);
    }

    

    public void PlayAgain()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void MoveHome()
    {
        // Loads the castle scene by name, so the name must match a scene in the build settings.
        SceneManager.LoadScene("ScenePlayCastle");
    }

}
