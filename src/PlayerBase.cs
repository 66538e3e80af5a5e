/*
 * Provides shared setup for player characters. Init fills the DtoPlayer stats from the game
 * managers, adds weapon attack and binds a pooled HUD object that follows this transform.
 * Subclasses must call Init before reading _PlayerInfo or _HUD.
 */
using UnityEngine;

[RequireComponent(typeof(HUDInfo))]
[RequireComponent(typeof(DtoPlayer))]
public class PlayerBase : MonoBehaviour
{
    [HideInInspector]
    public HUDInfo _HUD;

    [HideInInspector]
    public DtoPlayer _PlayerInfo;

    public enum ActionState
    {
        IDLE,
        MOVE,
        ATTACK,
        HIT,
        DEATH,
        TALK,
        DODGE,
        MODE_CHANGE,
    }

    public ActionState _AS;

    #region METHOD
    public void Init()
    {
        _PlayerInfo = GetComponent<DtoPlayer>();

        _PlayerInfo._Lv = ManagerGame.instance.GetHeroLevel();

        ManagerPlay.instance._LibDictionary.GetHeroInitInfo(ref _PlayerInfo);

        int nowWeapon = ManagerGame.instance.GetNowWeaponLevel();
        int step = ManagerGame.instance.GetUpgradeWeaponStep(nowWeapon);

        long weaponAtk = 0;
        // Weapon level 0 adds no attack. Otherwise, for example, ATK 100 with a weapon giving 30
        // ends at 130, with _WeaponATK 30.
        if (nowWeapon > 0)
        {
            weaponAtk = ManagerPlay.instance._LibWeapon.GetWeaponATK(nowWeapon, step);
        }
        _PlayerInfo._WeaponATK = weaponAtk;
        _PlayerInfo._ATK += weaponAtk;

        _HUD = GetComponent<HUDInfo>();

        // The HUD starts at height 100 and is parented under an object named GROUP_HUD, which must
        // exist in the scene.
        GameObject go = ObjectPoolManager.instance.GetHUD();
        go.transform.position = new Vector3(0f, 100f, 0f);
        go.AddComponent<HUDFollowObject>();
        go.GetComponent<HUDFollowObject>().setOffset(_HUD._Offset);
        go.GetComponent<HUDFollowObject>().setTarget(transform);
        go.transform.parent = GameObject.Find("GROUP_HUD").transform;

        _HUD.SetColor(Color.green);
        _HUD.setHUD(go);
        _HUD.setHealth(_PlayerInfo._HP);
    }

    #endregion
}
