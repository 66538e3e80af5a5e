/*
 * Moves a projectile forward at a fixed speed and, once Tracking seconds have passed, steers it
 * toward the nearest living enemy under GROUP_ENEMY. A target is picked in Start and again
 * whenever the current one is missing or dead. Each frame turns the shot only part of the way, so
 * its path curves instead of snapping onto the target.
 */
using UnityEngine;

public class MoveHoming : MonoBehaviour {
	
	public float MoveSpeed = 5;
	public float RotateSpeed = 1;
    public float Tracking = 0.5f;
    /// <summary>
    /// Only enemies closer than this distance can become targets.
    /// </summary>
    public float TargetDistance = 5;

    Transform TargetParent;
    Transform Target = null;
    EnemyBase _TargetEnemy = null;

	public GameObject Explosion;
	float time;

	// Use this for initialization
	void Start () {
        TargetParent = GameObject.Find("GROUP_ENEMY").transform;

		time = Time.time;
        SetNearbyTarget();
    }

    void SetNearbyTarget()
    {
		// Finds the closest child that is not dead and lies within TargetDistance. nearestIndex stays
		// -1 when none qualifies, and the old target is then left unchanged. For example, children
		// at 3 and 4 units with a limit of 5 give the one at 3.
		float tmpDis = TargetDistance;
		int nearestIndex = -1;
        for (int i = 0; i < TargetParent.childCount; i++)
        {
            if (tmpDis > Vector3.Distance(this.transform.position, TargetParent.GetChild(i).position))
            {
                if (TargetParent.GetChild(i).GetComponent<EnemyBase>()._ES != EnemyBase.EnemyState.DIE)
                {
                    tmpDis = Vector3.Distance(this.transform.position, TargetParent.GetChild(i).position);
                    nearestIndex = i;
                }
            }
        }
        if (nearestIndex >= 0)
        {
			Target = TargetParent.GetChild(nearestIndex);
			_TargetEnemy = Target.gameObject.GetComponent<EnemyBase>();
		}
    }
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.forward * MoveSpeed * Time.deltaTime);

        // Before Tracking seconds have passed since Start the shot flies straight and does no
        // steering.
        if (Time.time - time >= Tracking)
        {

			if (Target != null && _TargetEnemy != null && _TargetEnemy._ES != EnemyBase.EnemyState.DIE )
			{
				Quaternion nowRot, lookRot;

				Vector3 tmpPos = Target.position - transform.position;

				// Aims at a point two units along the direction to the target, with its height
				// raised to at least 0.5.
				Vector3 targetPos = transform.position + tmpPos.normalized * 2;
				if (targetPos.y < 0.5f)
					targetPos.y = 0.5f;
				nowRot = this.transform.rotation;
				// LookAt sets the full rotation toward the target. The transform is then set to a
				// blend of the old and new rotations by deltaTime times RotateSpeed.
				transform.LookAt(targetPos);

				lookRot = this.transform.rotation;
				transform.rotation = Quaternion.Slerp(nowRot, lookRot, Time.deltaTime * RotateSpeed);
			}
			else
			{                
				if (Target == null || (Target != null && _TargetEnemy._ES == EnemyBase.EnemyState.DIE))
					SetNearbyTarget();	
			}
		}
	}
}
