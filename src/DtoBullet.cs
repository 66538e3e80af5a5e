/*
 * The damage a bullet carries: the tower writes it when spawning, and the hit scripts send it to
 * enemies.
 */
using UnityEngine;

public class DtoBullet : MonoBehaviour {

	public long _Damage = 10;

}
