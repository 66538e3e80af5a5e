/*
 * Maps enemy IDs to their prefabs, boss prefabs and explosion picture entries, and lists the ID
 * strings for normal monsters, bosses and wave spawns. Awake builds the three dictionaries from
 * the inspector arrays. Each prefab is keyed by the _EnemyNo on its DtoEnemy component, and each
 * picture entry by its own _EnemyNo. Because this happens in Awake, the dictionaries exist before
 * any Start runs in the same scene load.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibEnemy : MonoBehaviour
{
    /// <summary>
    /// The inspector arrays are the source data. Their order does not matter, because Init re-keys
    /// every entry by ID.
    /// </summary>
    [Header("- Array Enemy -")]
    [SerializeField]
    public GameObject[] _LstEnemy; // 몬스터 리스트
    [SerializeField]
    public GameObject[] _LstEnemyBoss; // 몬스터 보스 리스트
    [SerializeField]
    public DtoEnemyPic[] _LstEnemyPic; // 몬스터 폭파 사진 리스트

    /// <summary>
    /// Init fills this at runtime; it is hidden from the inspector and null before Awake.
    /// </summary>
    [HideInInspector]
    public Dictionary<string, GameObject> _DicEnemy; // 몬스터
    [HideInInspector]
    public Dictionary<string, GameObject> _DicEnemyBoss; // 몬스터 보스
    [HideInInspector]
    public Dictionary<string, DtoEnemyPic> _DicEnemyPic; // 몬스터 폭파 사진

    /// <summary>
    /// NonSerialized keeps Unity from saving or showing this array, so the initializer here is
    /// always the value in use. Each boss ID carries an E_BOSS_ prefix.
    /// </summary>
    [System.NonSerialized]
    public string[] _ArrEnemyBoss = {
                              "E_BOSS_SKULL_001",
                              "E_BOSS_SKULL_002",
                              "E_BOSS_SKULL_003",
                              "E_BOSS_SKULL_004",
                              "E_BOSS_SKULL_005",
                              "E_BOSS_SKULL_006",
                              "E_BOSS_SKULL_007",
                              "E_BOSS_SKULL_008",
                              "E_BOSS_SKULL_009",
                              "E_BOSS_GOBLIN_001",
                              "E_BOSS_GOBLIN_002",
                              "E_BOSS_GOBLIN_003",
                              "E_BOSS_GOBLIN_004",
                              "E_BOSS_ORC_001",
                              "E_BOSS_ORC_002",
                              "E_BOSS_ORC_003",
                              "E_BOSS_ORC_004",
                              "E_BOSS_ENT_001",
                              "E_BOSS_ENT_002",
                              "E_BOSS_ENT_003",
                              "E_BOSS_ENT_004",
                              "E_BOSS_SHIELD_001",
                              "E_BOSS_SHIELD_002",
                              "E_BOSS_DRAGON_001"
                            };

    /// <summary>
    /// Each entry is either one enemy ID or two IDs joined by a comma. Single and paired entries
    /// alternate, and each pair links an ID with the one after it, such as the last skull and the
    /// first goblin.
    /// </summary>
    [System.NonSerialized]
    public string[] _ArrEnemyWave3 = {
                              "E_SKULL_001",
                              "E_SKULL_001,E_SKULL_002",
                              "E_SKULL_002",
                              "E_SKULL_002,E_SKULL_003",
                              "E_SKULL_003",
                              "E_SKULL_003,E_SKULL_004",
                              "E_SKULL_004",
                              "E_SKULL_004,E_SKULL_005",
                              "E_SKULL_005",
                              "E_SKULL_005,E_SKULL_006",
                              "E_SKULL_006",
                              "E_SKULL_006,E_SKULL_007",
                              "E_SKULL_007",
                              "E_SKULL_007,E_SKULL_008",
                              "E_SKULL_008",
                              "E_SKULL_008,E_SKULL_009",
                              "E_SKULL_009",
                              "E_SKULL_009,E_GOBLIN_001",
                              "E_GOBLIN_001",
                              "E_GOBLIN_001,E_GOBLIN_002",
                              "E_GOBLIN_002",
                              "E_GOBLIN_002,E_GOBLIN_003",
                              "E_GOBLIN_003",
                              "E_GOBLIN_003,E_GOBLIN_004",
                              "E_GOBLIN_004",
                              "E_GOBLIN_004,E_ORC_001",
                              "E_ORC_001",
                              "E_ORC_001,E_ORC_002",
                              "E_ORC_002",
                              "E_ORC_002,E_ORC_003",
                              "E_ORC_003",
                              "E_ORC_003,E_ORC_004",
                              "E_ORC_004",
                              "E_ORC_004,E_ENT_001",
                              "E_ENT_001",
                              "E_ENT_001,E_ENT_002",
                              "E_ENT_002",
                              "E_ENT_002,E_ENT_003",
                              "E_ENT_003",
                              "E_ENT_003,E_ENT_004",
                              "E_ENT_004",
                              "E_ENT_004,E_SHIELD_001",
                              "E_SHIELD_001",
                              "E_SHIELD_001,E_SHIELD_002",
                              "E_SHIELD_002",
                              "E_SHIELD_002,E_SHIELD_003",
                              "E_SHIELD_003"
                            };

    /// <summary>
    /// Lists the normal-monster IDs in progression order, skull through shield, the same order the
    /// wave list steps through.
    /// </summary>
    [System.NonSerialized]
    public string[] _ArrEnemyName = {
                                "E_SKULL_001",
                                "E_SKULL_002",
                                "E_SKULL_003",
                                "E_SKULL_004",
                                "E_SKULL_005",
                                "E_SKULL_006",
                                "E_SKULL_007",
                                "E_SKULL_008",
                                "E_SKULL_009",
                                "E_GOBLIN_001",
                                "E_GOBLIN_002",
                                "E_GOBLIN_003",
                                "E_GOBLIN_004",
                                "E_ORC_001",
                                "E_ORC_002",
                                "E_ORC_003",
                                "E_ORC_004",
                                "E_ENT_001",
                                "E_ENT_002",
                                "E_ENT_003",
                                "E_ENT_004",
                                "E_SHIELD_001",
                                "E_SHIELD_002"
                            };

    //========================
    private void Awake()
    {
        // Init is private and is called only here, so the dictionaries are built once per
        // component instance.
        Init();
    }

    //========================
    private void Start()
    {
    }

    //========================
    private void Init()
    {
        // Each call creates fresh dictionaries, so entries never pile up across calls.
        _DicEnemy = new Dictionary<string, GameObject>();
        _DicEnemyBoss = new Dictionary<string, GameObject>();
        _DicEnemyPic = new Dictionary<string, DtoEnemyPic>();

        int nSize = _LstEnemy.Length;

        for (int i = 0; i < nSize; i++)
        {
            // Dictionary.Add throws on a duplicate or null ID. A prefab without a DtoEnemy
            // component makes GetComponent return null and fails here. Every prefab therefore
            // needs that component and a unique _EnemyNo.
            _DicEnemy.Add(_LstEnemy[i].GetComponent<DtoEnemy>()._EnemyNo, _LstEnemy[i]);
        }

        nSize = _LstEnemyBoss.Length;
        for (int i = 0; i < nSize; i++)
        {
            // Bosses are keyed the same way in their own dictionary, so a boss ID may match a
            // normal monster's ID without clashing.
            _DicEnemyBoss.Add(_LstEnemyBoss[i].GetComponent<DtoEnemy>()._EnemyNo, _LstEnemyBoss[i]);
        }

        nSize = _LstEnemyPic.Length;
        for (int i = 0; i < nSize; i++)
        {
            // Picture entries are keyed by their own _EnemyNo field rather than through a
            // component.
            _DicEnemyPic.Add(_LstEnemyPic[i]._EnemyNo, _LstEnemyPic[i]);
        }
    }

}
