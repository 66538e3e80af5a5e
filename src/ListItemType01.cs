/*
 * Renders one shop upgrade row from the current and next DtoShopItem passed by LibShopUpgrade, and
 * sends both buy buttons to LibShopUpgrade.UpgradeItem. _ItemNo selects the table and the
 * localization keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemType01 : MonoBehaviour {
    [Header("- UI -")]
    public Text _TxtItemBuff;
    public Text _TxtItemNextLevelByUp;
    public Text _TxtUpgradeCost;
    public Image _IconCostType;
    public Button _BtnBuy;
    public Text _TxtFullUp;
    [Header("- Cover -")]
    public Image _Cover;
    public Image _CoverIconCostType;
    public Text _CoverTxtUpgradeCost;
    [Header("- Icon -")]
    public Sprite _IconGold;
    public Sprite _IconRuby;
    public string _ItemNo = "UP_ITEM_CASTLE";
    public void UpdateInfo(DtoShopItem item, DtoShopItem nextItem) {
        // A level 0 row shows only the cover with its gold or ruby price, and returns before the
        // normal fields are touched.
        if (item._Level == 0) {
            if (_Cover != null) {
                _Cover.gameObject.SetActive(true);
                if (item._CostGold > 0L) {
                    _CoverIconCostType.sprite = _IconGold;
                    _CoverTxtUpgradeCost.text = Utils.GetDisplayCurrency(item._CostGold);
                } else if (item._CostRuby > 0) {
                    _CoverIconCostType.sprite = _IconRuby;
                    _CoverTxtUpgradeCost.text = item._CostRuby.ToString();
                }
            }
            return;
        }
        if (_Cover != null) {
            _Cover.gameObject.SetActive(false);
        }
        if (item._CostGold > 0L) {
            _IconCostType.sprite = _IconGold;
            _TxtUpgradeCost.text = Utils.GetDisplayCurrency(item._CostGold);
        } else if (item._CostRuby > 0) {
            _IconCostType.sprite = _IconRuby;
            _TxtUpgradeCost.text = item._CostRuby.ToString();
        }
        // Example: level 3 becomes "3" followed by the localized buff text, a space, and the
        // formatted buff amount. Fire breath and lightning storm values get a "%" suffix.
        string buffText = item._Level + I2.Loc.ScriptLocalization.Get("SHOP/" + _ItemNo + "_BUFF") + " " + Utils.GetDisplayCurrency(item._AddBuff);
        if (_ItemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH) || _ItemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM)) {
            buffText += "%";
        }
        _TxtItemBuff.text = buffText;
        _TxtItemNextLevelByUp.text = string.Empty;
        // A missing next row, or one whose gold and ruby costs are both zero, counts as fully
        // upgraded. The buy button is blackened and disabled, the cost is hidden and the full-up
        // text is shown, and nothing in UpdateInfo turns these back on.
        if (nextItem != null && (nextItem._CostGold != 0L || nextItem._CostRuby != 0)) {
            _TxtItemNextLevelByUp.text = nextItem._Level + " " + I2.Loc.ScriptLocalization.Get("SHOP/" + _ItemNo + "_UNIT");
        } else {
            _BtnBuy.GetComponent<Image>().color = Color.black;
            _BtnBuy.enabled = false;
            _IconCostType.gameObject.SetActive(false);
            _TxtUpgradeCost.gameObject.SetActive(false);
            _TxtFullUp.gameObject.SetActive(true);
        }
    }
    public void OnBtnListItemClick() {
        ManagerPlay.instance._LibShop.UpgradeItem(this);
    }
    public void OnBtnListItemEnableClick() {
        ManagerPlay.instance._LibShop.UpgradeItem(this);
    }
}
