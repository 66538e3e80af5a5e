/*
 * Makes the camera trail its target smoothly, keeping the offset it had from the target at Start.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform target;
	private Vector3 offset;
	public float smoothing = 5f;

	void Start() {
		offset = transform.position - target.position;
	}

	void FixedUpdate() {
		Vector3 targetCamPos = target.position + offset;
		// Inside FixedUpdate, deltaTime equals the fixed step, so smoothing 5 with a 0.02 s step
		// closes 10% of the remaining gap each tick.
		transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
}
