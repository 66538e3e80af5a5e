/*
 * Sets the attached Animation to loop and then moves the object forward along its local z axis at
 * _MoveSpeed units per second, scaled by Time.deltaTime so the speed does not depend on frame
 * rate.
 */
using UnityEngine;

public class EndingPlayerMN : MonoBehaviour
{
	private Animation _Anim;
	public float _MoveSpeed = 1.0f;

	void Start()
	{
		_Anim = GetComponent<Animation>();
		_Anim.wrapMode = WrapMode.Loop;
	}

	void Update ()
	{
		transform.Translate(Vector3.forward * _MoveSpeed * Time.deltaTime);
	}

	System.Collections.IEnumerator LoopPlayerWalk()
	{
		while (true)
		{
			Vector3 pos = transform.position;
			pos.z += 0.1f;
			transform.position = pos;
			yield return new WaitForSeconds(0.1f);
		}
	}
}
