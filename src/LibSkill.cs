/*
 * Gathers the skill entries from seven inspector-assigned arrays into one dictionary keyed by
 * _SkillNo. The dictionary is null until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibSkill : MonoBehaviour {
    public DtoSkill[] _ArrSkill_01;
    public DtoSkill[] _ArrSkill_02;
    public DtoSkill[] _ArrSkill_03;
    public DtoSkill[] _ArrSkill_04;
    public DtoSkill[] _ArrSkill_05;
    public DtoSkill[] _ArrSkill_06;
    public DtoSkill[] _ArrSkill_07;
    [HideInInspector]
    public Dictionary<string, DtoSkill> _DicSkillInfo;
    private void Start() {
        _DicSkillInfo = new Dictionary<string, DtoSkill>();
        // Dictionary.Add throws ArgumentException on a key it already holds, so each _SkillNo must
        // be unique across all seven arrays and not only within one.
        for (int i = 0; i < _ArrSkill_01.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_01[i]._SkillNo, _ArrSkill_01[i]);
        }
        for (int i = 0; i < _ArrSkill_02.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_02[i]._SkillNo, _ArrSkill_02[i]);
        }
        for (int i = 0; i < _ArrSkill_03.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_03[i]._SkillNo, _ArrSkill_03[i]);
        }
        for (int i = 0; i < _ArrSkill_04.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_04[i]._SkillNo, _ArrSkill_04[i]);
        }
        for (int i = 0; i < _ArrSkill_05.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_05[i]._SkillNo, _ArrSkill_05[i]);
        }
        for (int i = 0; i < _ArrSkill_06.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_06[i]._SkillNo, _ArrSkill_06[i]);
        }
        for (int i = 0; i < _ArrSkill_07.Length; i++) {
            _DicSkillInfo.Add(_ArrSkill_07[i]._SkillNo, _ArrSkill_07[i]);
        }
    }
}
