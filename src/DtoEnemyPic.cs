/*
 * Links an enemy's number to its collection-list sprite and its large sprite.
 */
using UnityEngine;

[System.Serializable]
public class DtoEnemyPic : MonoBehaviour {

	/// <summary> 적 대표 번호 </summary>
	public string _EnemyNo = string.Empty;

	/// <summary> 도감 이미지 </summary>
	public Sprite _SPRITE_DIC;

	/// <summary> 큰 이미지 </summary>
	public Sprite _SPRITE_BIG;
}
