public class ListItemTypeWeapon : UnityEngine.MonoBehaviour {
    [UnityEngine.HeaderAttribute("- UI -")]
    public UnityEngine.UI.Image _IconWeapon;
    public UnityEngine.UI.Text _TxtName;
    public UnityEngine.UI.Text _TxtLvStep;
    public UnityEngine.UI.Text _TxtAtk;
    public UnityEngine.UI.Text _TxtItemNextLevelStep;
    public UnityEngine.UI.Button _BtnBuyGold;
    public UnityEngine.UI.Image _IconGold;
    public UnityEngine.UI.Text _TxtGold;
    public UnityEngine.UI.Button _BtnBuyRuby;
    public UnityEngine.UI.Image _IconRuby;
    public UnityEngine.UI.Text _TxtRuby;
    public UnityEngine.UI.Text _TxtFullUp;
    [UnityEngine.HideInInspector]
    public int _WeaponStep = 0;
    [UnityEngine.HideInInspector]
    public long _Gold = 0L;
    [UnityEngine.HideInInspector]
    public int _Ruby = 0;
    [UnityEngine.HideInInspector]
    public PopupWeapon _PopupWeapon;
    [UnityEngine.HideInInspector]
    public int _WeaponNo = 1;
    public void Init(int weaponNo, PopupWeapon popupWeapon) {
        LibWeapon libWeapon = ManagerPlay.instance._LibWeapon;
        _IconWeapon.sprite = libWeapon._ARR_Icon[weaponNo - 1];
        _PopupWeapon = popupWeapon;
        _WeaponNo = weaponNo;
        _WeaponStep = ManagerGame.instance.GetUpgradeWeaponStep(weaponNo);
        string nameKey = string.Format("WP_NAME_LV_{0:000}", _WeaponNo);
        _TxtName.text = I2.Loc.ScriptLocalization.Get("WEAPON/" + nameKey);
        _TxtLvStep.text = "Lv " + _WeaponStep + "/" + libWeapon._WP_MAX_STEP;
        if (_WeaponStep > 0) {
            _TxtAtk.text = "ATK + " + libWeapon.GetWeaponATK(_WeaponNo, _WeaponStep);
        } else {
            _TxtAtk.text = "ATK";
        }
        _TxtItemNextLevelStep.text = (_WeaponStep + 1) + I2.Loc.ScriptLocalization.Get("WEAPON/WP_DEFAULT_UNIT");
        _Gold = libWeapon.GetWeaponGold(_WeaponNo, _WeaponStep);
        _Ruby = Utils.GetGoldToRuby(_Gold);
        _TxtGold.text = Utils.GetDisplayCurrency(_Gold);
        _TxtRuby.text = Utils.GetDisplayCurrency(_Ruby);

        bool isLocked = weaponNo > 1 && ManagerGame.instance.GetUpgradeWeaponStep(weaponNo - 1) < libWeapon._WP_MAX_STEP;
        UnityEngine.Color buttonColor = isLocked ? UnityEngine.Color.black : UnityEngine.Color.white;
        _BtnBuyGold.GetComponent<UnityEngine.UI.Image>().color = buttonColor;
        _BtnBuyGold.enabled = !isLocked;
        _BtnBuyRuby.GetComponent<UnityEngine.UI.Image>().color = buttonColor;
        _BtnBuyRuby.enabled = !isLocked;
        _TxtItemNextLevelStep.gameObject.SetActive(!isLocked);

        if (_WeaponStep >= libWeapon._WP_MAX_STEP) {
            _BtnBuyGold.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.black;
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
