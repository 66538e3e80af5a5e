/*
 * Renders one weapon upgrade row and caches its step, gold price and ruby price. LibWeapon reads
 * these cached values when a buy button is pressed and calls Init again afterwards. Weapons above
 * the first stay locked until the previous weapon reaches the max step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemTypeWeapon : MonoBehaviour {
    [Header("- UI -")]
    public Image _IconWeapon;
    public Text _TxtName;
    public Text _TxtLvStep;
    public Text _TxtAtk;
    public Text _TxtItemNextLevelStep;
    public Button _BtnBuyGold;
    public Image _IconGold;
    public Text _TxtGold;
    public Button _BtnBuyRuby;
    public Image _IconRuby;
    public Text _TxtRuby;
    public Text _TxtFullUp;
    [HideInInspector]
    public int _WeaponStep = 0;
    [HideInInspector]
    public long _Gold = 0L;
    [HideInInspector]
    public int _Ruby = 0;
    [HideInInspector]
    public PopupWeapon _PopupWeapon;
    [HideInInspector]
    public int _WeaponNo = 1;
    public void Init(int weaponNo, PopupWeapon popupWeapon) {
        LibWeapon libWeapon = ManagerPlay.instance._LibWeapon;
        // Weapon numbers start at 1, so weapon n uses icon index n - 1.
        _IconWeapon.sprite = libWeapon._ARR_Icon[weaponNo - 1];
        _PopupWeapon = popupWeapon;
        _WeaponNo = weaponNo;
        _WeaponStep = ManagerGame.instance.GetUpgradeWeaponStep(weaponNo);
        // The number is zero-padded to three digits, so weapon 7 gives "WP_NAME_LV_007".
        string nameKey = string.Format("WP_NAME_LV_{0:000}", _WeaponNo);
        _TxtName.text = I2.Loc.ScriptLocalization.Get("WEAPON/" + nameKey);
        _TxtLvStep.text = "Lv " + _WeaponStep + "/" + libWeapon._WP_MAX_STEP;
        if (_WeaponStep > 0) {
            _TxtAtk.text = "ATK + " + libWeapon.GetWeaponATK(_WeaponNo, _WeaponStep);
        } else {
            _TxtAtk.text = "ATK";
        }
        _TxtItemNextLevelStep.text = (_WeaponStep + 1) + I2.Loc.ScriptLocalization.Get("WEAPON/WP_DEFAULT_UNIT");
        // The price is computed for the current step, and ruby is derived from that gold amount
        // through Utils.GetGoldToRuby.
        _Gold = libWeapon.GetWeaponGold(_WeaponNo, _WeaponStep);
        _Ruby = Utils.GetGoldToRuby(_Gold);
        _TxtGold.text = Utils.GetDisplayCurrency(_Gold);
        _TxtRuby.text = Utils.GetDisplayCurrency(_Ruby);

        // Example: weapon 2 is locked while weapon 1's step is below _WP_MAX_STEP. Weapon 1 is
        // never locked.
        bool isLocked = weaponNo > 1 && ManagerGame.instance.GetUpgradeWeaponStep(weaponNo - 1) < libWeapon._WP_MAX_STEP;
        Color buttonColor = isLocked ? Color.black : Color.white;
        _BtnBuyGold.GetComponent<Image>().color = buttonColor;
        _BtnBuyGold.enabled = !isLocked;
        _BtnBuyRuby.GetComponent<Image>().color = buttonColor;
        _BtnBuyRuby.enabled = !isLocked;
        _TxtItemNextLevelStep.gameObject.SetActive(!isLocked);

        // At max step the gold price and the next-step text are hidden, and the ruby button object
        // is deactivated entirely.
        if (_WeaponStep >= libWeapon._WP_MAX_STEP) {
            _BtnBuyGold.GetComponent<Image>().color = Color.black;
            _BtnBuyGold.enabled = false;
            _TxtItemNextLevelStep.gameObject.SetActive(false);
            _IconGold.gameObject.SetActive(false);
            _TxtGold.gameObject.SetActive(false);
            _TxtFullUp.gameObject.SetActive(true);
            _BtnBuyRuby.gameObject.SetActive(false);
        }
    }
    public void OnBtnListItemClick(int type) {
        ManagerPlay.instance._LibWeapon.OnUpgradeWeapon(type, this);
    }
}
