/*
 * A gold pop-up: Init writes "+" and the amount into the 2D Toolkit text mesh, places the text at
 * the target raised by _Offset.y, moves it up by _MoveY over _PlayTime and destroys it once that
 * time is up.
 */
using UnityEngine;
using DG.Tweening;

public class EffGold : MonoBehaviour {

	public Vector3 _Offset;

	private tk2dTextMesh _TxtMesh;

	public float _PlayTime = 0.5f;
	public float _MoveY = 1.5f;	// 쏘아줄 Y 값

	public void Init( Vector3 targetPos, long gold )
	{
		_TxtMesh = GetComponent<tk2dTextMesh>();
		_TxtMesh.text = "+" + gold.ToString();

		Vector3 pos = targetPos;
		// Only the y part of _Offset is used.
		pos.y += _Offset.y;
        transform.position = pos;


		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
		transform.DOLocalMoveY(pos.y + _MoveY, _PlayTime);

		Invoke("SelfDestroy", _PlayTime);
	}

	/// <summary>
	/// 자신 삭제
	/// </summary>
	private void SelfDestroy()
	{
		Destroy(this.gameObject);
	}
}
