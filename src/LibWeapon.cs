/*
 * Computes weapon attack and gold price from linear formulas and performs weapon step upgrades.
 * OnUpgradeWeapon checks the balance, and UpgradeWeaponComplete charges the cost, stores the new
 * step, adjusts player attack and refreshes the UI.
 */
using UnityEngine;

public class LibWeapon : MonoBehaviour {
    [Header("- Icon Weapon -")]
    public Sprite[] _ARR_Icon;
    [Header("- Attribute -")]
    public int _WP_MAX_CNT = 20;
    public int _WP_MAX_STEP = 5;
    public long _WP_ATK_START = 10L;
    public int _WP_ATK_INCREASE_LV = 30;
    public int _WP_ATK_INCREASE_STEP = 5;
    public long _WP_GOLD_START = 10000L;
    public float _WP_GOLD_INCREASE_LV = 0.5f;
    public float _WP_GOLD_INCREASE_STEP = 0.1f;
    /// <summary>
    /// ATK = 10 + (lv - 1) * 30 + (step - 1) * 5 when step is above 0, so step 0 and step 1 give
    /// the same value. Example: lv 3, step 2 gives 10 + 60 + 5 = 75.
    /// </summary>
    public long GetWeaponATK(int lv, int step) {
        long atk = _WP_ATK_START + (lv - 1) * _WP_ATK_INCREASE_LV;
        if (step > 0) {
            atk += (step - 1) * _WP_ATK_INCREASE_STEP;
        }
        return atk;
    }
    /// <summary>
    /// With the defaults, lv 3 and step 2 give 10000 + 10000 + 2000 = 22000. The float products are
    /// truncated by the cast to long.
    /// </summary>
    public long GetWeaponGold(int lv, int step) {
        long gold = _WP_GOLD_START + (long)((lv - 1) * _WP_GOLD_START * _WP_GOLD_INCREASE_LV);
        gold += (long)(step * _WP_GOLD_START * _WP_GOLD_INCREASE_STEP);
        return gold;
    }
    public void OnUpgradeWeapon(int type, ListItemTypeWeapon weapon) {
        // Type 1 pays in gold, and any other value pays in ruby.
        if (type == 1) {
            if (weapon._Gold > ManagerGame.instance.GetGold()) {
                ManagerScenePlayNormal.instance._UI.ShowDialogOk("DIALOG/DLG_MSG_NOT_ENOUGH_GOLD");
                return;
            }
        } else if (weapon._Ruby > ManagerGame.instance.GetRuby()) {
            ManagerScenePlayNormal.instance._UI.ShowDialogOk("DIALOG/DLG_MSG_NOT_ENOUGH_RUBY");
            return;
        }
        UpgradeWeaponComplete(type, weapon);
    }
    private void UpgradeWeaponComplete(int type, ListItemTypeWeapon weapon) {
        if (type == 1) {
            // The balance is checked again, and the return value of UseGold or UseRuby is
            // honoured, so a failed spend stops the upgrade.
            if (weapon._Gold > ManagerGame.instance.GetGold() || !ManagerGame.instance.UseGold(weapon._Gold)) {
                ManagerScenePlayNormal.instance._UI.ShowDialogOk("DIALOG/DLG_MSG_NOT_ENOUGH_GOLD");
                return;
            }
        } else if (weapon._Ruby > ManagerGame.instance.GetRuby() || !ManagerGame.instance.UseRuby(weapon._Ruby)) {
            ManagerScenePlayNormal.instance._UI.ShowDialogOk("DIALOG/DLG_MSG_NOT_ENOUGH_RUBY");
            return;
        }
        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[1]);
        // The new step is one above the step cached on the row when Init ran.
        ManagerGame.instance.SetUpgradeWeaponStep(weapon._WeaponNo, weapon._WeaponStep + 1);
        ManagerGame.instance.SetNowWeaponLevel(weapon._WeaponNo);
        long weaponAtk = ManagerPlay.instance._LibWeapon.GetWeaponATK(weapon._WeaponNo, ManagerGame.instance.GetUpgradeWeaponStep(weapon._WeaponNo));
        // Player ATK changes only by the difference between the new and the previous weapon ATK.
        // Example: previous 75 and new 80 adds 5.
        ManagerPlay.instance._PlayerBase._PlayerInfo._ATK += weaponAtk - ManagerPlay.instance._PlayerBase._PlayerInfo._WeaponATK;
        ManagerPlay.instance._PlayerBase._PlayerInfo._WeaponATK = weaponAtk;
        // At max step the whole popup list is updated, because this weapon's change unlocks the
        // next weapon's row. Below max step only this row is re-initialised.
        if (ManagerGame.instance.GetUpgradeWeaponStep(weapon._WeaponNo) >= ManagerPlay.instance._LibWeapon._WP_MAX_STEP) {
            weapon._PopupWeapon.UpdateList();
        } else {
            weapon.Init(weapon._WeaponNo, weapon._PopupWeapon);
        }
    }
}
