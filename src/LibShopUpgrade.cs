/*
 * Builds per-level price tables for shop upgrades and runs the purchase flow for them. Init must
 * run before any lookup: it fills seven lists from ManagerPlay.instance._LibDictionary, one
 * DtoShopItem per level. Castle, tower and potion rows are priced in gold, and the four skill rows
 * are priced in ruby. GetItemInfo maps an item id string to one list and picks a row by step, and
 * GetItemMaxLevel returns that list's length. UpgradeItem checks the player's balance before
 * OnUpgradeItemComplete charges the cost, raises the stored step and refreshes the calling list
 * row.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibShopUpgrade : MonoBehaviour {
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeCastle;
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeTower;
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeHeroPotion;
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeSkillDeathCoil;
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeSkillFireBreath;
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeSkillLightningShield;
    [HideInInspector]
    public List<DtoShopItem> _LstUpgradeSkillLightningStorm;
    private void Start() { }
    /// <summary>
    /// Every list is replaced with a new one, so a second call rebuilds the tables rather than
    /// appending to them. In each list, index i holds level i + 1.
    /// </summary>
    public void Init() {
        _LstUpgradeCastle = new List<DtoShopItem>();
        _LstUpgradeTower = new List<DtoShopItem>();
        _LstUpgradeHeroPotion = new List<DtoShopItem>();
        _LstUpgradeSkillDeathCoil = new List<DtoShopItem>();
        _LstUpgradeSkillFireBreath = new List<DtoShopItem>();
        _LstUpgradeSkillLightningShield = new List<DtoShopItem>();
        _LstUpgradeSkillLightningStorm = new List<DtoShopItem>();

        var lib = ManagerPlay.instance._LibDictionary;
        // A max level of 0 leaves the list empty. Gold-priced rows pass 0 as ruby and ruby-priced
        // rows pass 0L as gold, because the purchase code picks the currency by whether the gold
        // cost is positive.
        for (int lv = 1; lv <= lib._HERO_HP_POTION_MAX_LEVEL; lv++) {
            _LstUpgradeHeroPotion.Add(new DtoShopItem(lv, 0, lib.GetHeroHpPotionMaxGold(lv), lib.GetHeroHpPotionMaxHp(lv)));
        }
        for (int lv = 1; lv <= lib._CASTLE_HP_MAX_LEVEL; lv++) {
            _LstUpgradeCastle.Add(new DtoShopItem(lv, 0, lib.GetCastleHpMaxGold(lv), lib.GetCastleHpMaxHp(lv)));
        }
        for (int lv = 1; lv <= lib._GUARD_TOWER_MAX_LEVEL; lv++) {
            _LstUpgradeTower.Add(new DtoShopItem(lv, 0, lib.GetGuardTowerMaxGold(lv), lib.GetGuardTowerMaxAtk(lv)));
        }
        for (int lv = 1; lv <= lib._SKILL_DEATH_COIL_MAX_LEVEL; lv++) {
            _LstUpgradeSkillDeathCoil.Add(new DtoShopItem(lv, lib.GetSkillDeathCoilMaxRuby(lv), 0L, lib.GetSkillDeathCoilMissileCount(lv)));
        }
        for (int lv = 1; lv <= lib._SKILL_FIRE_BREATH_MAX_LEVEL; lv++) {
            _LstUpgradeSkillFireBreath.Add(new DtoShopItem(lv, lib.GetSkillFireBreathMaxRuby(lv), 0L, lib.GetSkillFireBreathAtkPercent(lv)));
        }
        for (int lv = 1; lv <= lib._SKILL_LIGHTNING_SHIELD_MAX_LEVEL; lv++) {
            _LstUpgradeSkillLightningShield.Add(new DtoShopItem(lv, lib.GetSkillLightningShieldMaxRuby(lv), 0L, lib.GetSkillLightningShieldTargetCnt(lv)));
        }
        for (int lv = 1; lv <= lib._SKILL_LIGHTNING_STORM_MAX_LEVEL; lv++) {
            _LstUpgradeSkillLightningStorm.Add(new DtoShopItem(lv, lib.GetSkillLightningStormMaxRuby(lv), 0L, lib.GetSkillLightningStormAtkPercent(lv)));
        }
    }
    /// <summary>
    /// Returns null for an id that matches none of the seven constants. Otherwise it returns the
    /// row at index itemStep - 1, so step 3 reads index 2, and the step must lie between 1 and the
    /// list's count.
    /// </summary>
    public DtoShopItem GetItemInfo(string itemNo, int itemStep = 0) {
        List<DtoShopItem> itemList = null;
        if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_CASTLE)) {
            itemList = _LstUpgradeCastle;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_TOWER)) {
            itemList = _LstUpgradeTower;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_POTION_HP)) {
            itemList = _LstUpgradeHeroPotion;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL)) {
            itemList = _LstUpgradeSkillDeathCoil;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH)) {
            itemList = _LstUpgradeSkillFireBreath;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD)) {
            itemList = _LstUpgradeSkillLightningShield;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM)) {
            itemList = _LstUpgradeSkillLightningStorm;
        }
        if (itemList == null) {
            return null;
        }
        // Step 0 works as "use the stored step", so an explicit step 0 cannot be requested.
        if (itemStep == 0) {
            itemStep = ManagerGame.instance.GetUpgradeItemStep(itemNo);
        }
        return itemList[itemStep - 1];
    }
    /// <summary>
    /// Returns 0 for an unknown id. Because the lists start at level 1 with no gaps, the count
    /// equals the highest level.
    /// </summary>
    public int GetItemMaxLevel(string itemNo) {
        int maxLevel = 0;
        if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_CASTLE)) {
            maxLevel = _LstUpgradeCastle.Count;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_TOWER)) {
            maxLevel = _LstUpgradeTower.Count;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_POTION_HP)) {
            maxLevel = _LstUpgradeHeroPotion.Count;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL)) {
            maxLevel = _LstUpgradeSkillDeathCoil.Count;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH)) {
            maxLevel = _LstUpgradeSkillFireBreath.Count;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD)) {
            maxLevel = _LstUpgradeSkillLightningShield.Count;
        } else if (itemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM)) {
            maxLevel = _LstUpgradeSkillLightningStorm.Count;
        }
        return maxLevel;
    }
    /// <summary>
    /// The currency is taken from the row at the player's current step: gold if that row's gold
    /// cost is above zero, otherwise ruby. A short balance shows a dialog and stops before anything
    /// is charged.
    /// </summary>
    public void UpgradeItem(ListItemType01 scriptListItem) {
        DtoShopItem item = GetItemInfo(scriptListItem._ItemNo, 0);
        if (item._CostGold > 0L) {
            long gold = ManagerGame.instance.GetGold();
            if (item._CostGold > gold) {
                ManagerScenePlayNormal.instance._UI.ShowDialogOk("DIALOG/DLG_MSG_NOT_ENOUGH_GOLD");
                return;
            }
        } else {
            long ruby = ManagerGame.instance.GetRuby();
            if (item._CostRuby > ruby) {
                ManagerScenePlayNormal.instance._UI.ShowDialogOk("DIALOG/DLG_MSG_NOT_ENOUGH_RUBY");
                return;
            }
        }
        OnUpgradeItemComplete(scriptListItem);
    }
    /// <summary>
    /// The cost is read from the row at the step before the increment, so the player pays the
    /// current row's price. Example with a max of 5: at step 2 it charges row 2, the step becomes
    /// 3, nowItem is row 3 and nextItem is row 4.
    /// </summary>
    public void OnUpgradeItemComplete(ListItemType01 scriptListItem) {
        DtoShopItem item = GetItemInfo(scriptListItem._ItemNo, 0);
        if (item._CostGold > 0L) {
            ManagerGame.instance.UseGold(item._CostGold);
        } else {
            ManagerGame.instance.UseRuby(item._CostRuby);
        }
        ManagerGame.instance.AudioPlayOneShot(ManagerGame.instance._ArrSound[1]);
        ManagerGame.instance.AddUpgradeItemStep(scriptListItem._ItemNo, 1);
        int step = ManagerGame.instance.GetUpgradeItemStep(scriptListItem._ItemNo);
        DtoShopItem nowItem = GetItemInfo(scriptListItem._ItemNo, 0);
        DtoShopItem nextItem = null;
        // At step 5 of 5, step + 1 is 6, which exceeds the count, so nextItem stays null and the
        // list row shows the maxed state.
        if (step + 1 <= GetItemMaxLevel(scriptListItem._ItemNo)) {
            nextItem = GetItemInfo(scriptListItem._ItemNo, step + 1);
        }
        scriptListItem.UpdateInfo(nowItem, nextItem);
        // This runs after AddUpgradeItemStep, so SetMaxHp is called once the stored step already
        // holds the new value.
        if (scriptListItem._ItemNo.Equals(ManagerGame.UPGRADE_ITEM_CASTLE)) {
            ManagerScenePlayNormal.instance._Castle.SetMaxHp();
        }
        // Each skill upgrade adds one step to its matching mission counter. Castle, tower and
        // potion upgrades add none.
        if (scriptListItem._ItemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL)) {
            ManagerScenePlayNormal.instance._GPGs.AddGpgpMissionStep(ManagerGpgsScript.A_SPELL_DEATH_COIL_COMPLETE, 1);
        } else if (scriptListItem._ItemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH)) {
            ManagerScenePlayNormal.instance._GPGs.AddGpgpMissionStep(ManagerGpgsScript.A_SPELL_FIRE_BREATH_COMPLETE, 1);
        } else if (scriptListItem._ItemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD)) {
            ManagerScenePlayNormal.instance._GPGs.AddGpgpMissionStep(ManagerGpgsScript.A_SPELL_LIGHTNING_SHIELD_COMPLETE, 1);
        } else if (scriptListItem._ItemNo.Equals(ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM)) {
            ManagerScenePlayNormal.instance._GPGs.AddGpgpMissionStep(ManagerGpgsScript.A_SPELL_LIGHTNING_STORM_COMPLETE, 1);
        }
    }
}
