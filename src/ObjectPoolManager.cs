/*
 * Holds prefab references for bullets, skills, the HUD, effects and an enemy, and hands out new
 * copies of them through getter methods. Awake publishes the component as a static instance. Start
 * fills a static list with _CntFireBullet01ToSpawn inactive bullet copies, parented under the
 * scene object named "InitialPooledObjects". ResetItem puts an object back under that folder at
 * the origin and deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>! Object Pooling Script !</para>
/// that handles all locations of game objects to reset to their original position after recycling.
/// </summary>

public class ObjectPoolManager : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; a caller that reads it before this Awake has run finds null.
	/// </summary>
	public static ObjectPoolManager instance;
	
	[Header("- BULLET -")]
	public GameObject _PF_BULLET_FIRE_01;
	public int _CntFireBullet01ToSpawn;
	public static List<GameObject> _LstFireBulletObjectPool;
	
	[Header("- SKILL -")]
	public GameObject _PF_SKILL_FIRE_BRESS;
	public GameObject _PF_SKILL_FIRE_METEOR;
	
	[Header("- Group Folder -")]
	GameObject _PooledObjectFolder;
	
	[Header("- HUD -")]
	public GameObject _PF_HUD;
	
	[Header("- EFFECT -")]
	public GameObject _PF_EFFECT_01;
	public GameObject _PF_EFFECT_LEVEL_UP;
	public GameObject _PF_EFFECT_GOLD;
	public GameObject _PF_EFFECT_TELEPORTATION;
	public GameObject _PF_EFFECT_ENEMY_RUNE;
	
	[Header("- ENEMY -")]
	public GameObject _PF_ENEMY_01;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		// Found by name; if no object has that name, SetParentTransform leaves the objects at the
		// scene root.
		_PooledObjectFolder = GameObject.Find("InitialPooledObjects");
		
		_LstFireBulletObjectPool = new List<GameObject>();
		// Runs from 1 to the count inclusive, so a count of 5 creates five bullets and a count of
		// 0 or less creates none.
		for ( int i=1; i<=_CntFireBullet01ToSpawn; ++i)
		{
			GameObject obj = Instantiate(_PF_BULLET_FIRE_01);
			SetParentTransform(obj);
			obj.SetActive(false);
			_LstFireBulletObjectPool.Add(obj);
		}
	}

	void SetParentTransform(GameObject gameObjectRef)
	{
		if ( _PooledObjectFolder != null )
		{
			gameObjectRef.transform.parent = _PooledObjectFolder.transform;
		}
	}

	public GameObject GetUsableBulletFire01()
	{
		// Creates a new copy of the prefab on each call.
		return Instantiate(_PF_BULLET_FIRE_01);
	}

	public GameObject GetHUD()
	{
		return Instantiate(_PF_HUD);
	}

	public GameObject GetEffect01()
	{
		return Instantiate(_PF_EFFECT_01);
	}

	public GameObject GetEnemey01()
	{
		return _PF_ENEMY_01;
	}

	public GameObject GetSkillFireBress()
	{
		return Instantiate(_PF_SKILL_FIRE_BRESS);
	}

	public GameObject GetSkillFireMeteor()
	{
		return Instantiate(_PF_SKILL_FIRE_METEOR);
	}

	public GameObject GetEffectLevelUp()
	{
		return Instantiate(_PF_EFFECT_LEVEL_UP);
	}

	public GameObject GetEffectTeleportation()
	{
		return Instantiate(_PF_EFFECT_TELEPORTATION);
	}

	public GameObject GetEffectEnemyRune()
	{
		return Instantiate(_PF_EFFECT_ENEMY_RUNE);
	}

	public GameObject GetEffectGold()
	{
		return Instantiate(_PF_EFFECT_GOLD);
	}

	/// <summary>
	/// Reparents first, then clears position and rotation and deactivates. The position is set in
	/// world space, so the object ends at the world origin whatever the folder's transform.
	/// </summary>
	public void ResetItem(GameObject obj)
	{
		SetParentTransform(obj);
		obj.transform.position = Vector3.zero;
		obj.transform.rotation = Quaternion.identity;
		obj.SetActive(false);
	}
}//end class
