using UnityEngine;

/// <summary>
/// Castle HP. CastleMN sets both values from the castle upgrade item and lowers _NowHP when the
/// castle is hit.
/// </summary>
public class DtoCastle : MonoBehaviour {

	/// <summary> 현재 HP </summary>
	public long _NowHP;
	/// <summary> Max HP </summary>
    public long _MaxHP = 1000;

}
