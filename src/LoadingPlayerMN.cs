/*
 * Sets the attached Animation to loop when the object starts.
 */
using UnityEngine;

public class LoadingPlayerMN : MonoBehaviour
{
	private Animation _Anim;

	void Start ()
	{
		_Anim = GetComponent<Animation>();
		_Anim.wrapMode = WrapMode.Loop;
	}
}
