/*
 * Keeps a HUD object pinned to a target transform plus an offset, and moves it every frame once
 * setTarget has been called.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDFollowObject : MonoBehaviour {

    // 오프셋
    [HideInInspector]
	public Vector3 _Offset;

	// 타켓
	private Transform _Target;

	// 오프셋 지정
	public void setOffset(Vector3 offset) {
		_Offset = offset;
	}

	// 적 A타입 정보 타겟 지정
	public void setTarget(Transform target) {
		_Target = target;
	}

	void Update()
	{
		// With no target the HUD stays where it last was instead of being moved.
		if(_Target != null) {
			transform.position = _Target.position + _Offset;	
		}	       
	}
}
