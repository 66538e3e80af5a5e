/*
 * Destroys its own GameObject _DestroyTime seconds after Start, through an Invoke by method name.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	public float _DestroyTime = 2.0f;

    void Start()
    {
        Invoke("SelfDestory", _DestroyTime);
    }

	private void SelfDestory()
	{
		Destroy(this.gameObject);
	}
}
