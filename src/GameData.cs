/*
 * A serializable container for gold, jewels and a monster list; the constructor starts the list
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameData
{
    public long _Gold;
    public int _Jewel;

    public List<DtoEnemy> _LstMonsterDic;


    public GameData()
    {
        _Gold = 0;
        _Jewel = 0;
        Init();
    }

    void Init()
    {
        _LstMonsterDic = new List<DtoEnemy>();
    }
}
