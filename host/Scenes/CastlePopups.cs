// ScenePlayCastle's shop, ruby shop, weapon, mission, monster book, setting and help popups.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Builds the popups under the castle scene's canvas and hands them to the UI.</summary>
    static void CastlePopups(UiScenePlayNormal ui, Transform canvas)
    {
        Sprite gold = new Sprite("ICON_GOLD"), ruby = new Sprite("ICON_RUBY");

        // Shop: the upgrade tab with an item per upgrade; the ruby tab with the two packs and the ad.
        PopupShop shop = ui._PopupShop = Popup<PopupShop>("PopupShop", canvas);
        Build.Button("BtnClose", shop.transform, shop.OnBtnCloseClick);
        shop._ArrBgMenuTab = new[] {
            Build.Button("BtnTabUpgrade", shop.transform, () => shop.OnBtnChangeTab(1)).GetComponent<Image>(),
            Build.Button("BtnTabRuby", shop.transform, () => shop.OnBtnChangeTab(2)).GetComponent<Image>() };
        shop._ArrBgTabOnOff = Build.Sprites("TAB", 2);
        shop._Container = new[] { Build.Ui("ContainerUpgrade", shop.transform), Build.Ui("ContainerRuby", shop.transform) };
        foreach (string no in new[] { ManagerGame.UPGRADE_ITEM_CASTLE, ManagerGame.UPGRADE_ITEM_POTION_HP, ManagerGame.UPGRADE_ITEM_TOWER,
            ManagerGame.UPGRADE_ITEM_SKILL_DEATH_COIL, ManagerGame.UPGRADE_ITEM_SKILL_FIRE_BREATH,
            ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_SHIELD, ManagerGame.UPGRADE_ITEM_SKILL_LIGHTNING_STORM })
        {
            ListItemType01 item = Build.Ui(no, shop._Container[0].transform).AddComponent<ListItemType01>();
            Transform t = item.transform;
            item._ItemNo = no;
            item._IconGold = gold;
            item._IconRuby = ruby;
            item._TxtItemBuff = Build.Text("TxtItemBuff", t);
            item._TxtItemNextLevelByUp = Build.Text("TxtItemNextLevelByUp", t);
            item._BtnBuy = Build.Button("BtnBuy", t, item.OnBtnListItemClick);
            item._IconCostType = Build.Image("IconCostType", item._BtnBuy.transform);
            item._TxtUpgradeCost = Build.Text("TxtUpgradeCost", item._BtnBuy.transform);
            item._TxtFullUp = Hidden(Build.Text("TxtFullUp", t, "FULL"));
        }
        Transform rubyTab = shop._Container[1].transform;
        Build.Button("BtnInappRuby300", rubyTab, shop.OnBtnInappRuby300);
        Build.Button("BtnInappRuby1000", rubyTab, shop.OnBtnInappRuby1000);
        ListItemUnityAd ad = shop._ListItemUnityAd = Build.Ui("ListItemUnityAd", rubyTab).AddComponent<ListItemUnityAd>();
        ad._BtnAdView = Build.Button("BtnAdView", ad.transform, ad.OnBtnUnityAdViewClick);
        ad._TxtReuseTime = Build.Text("TxtReuseTime", ad._BtnAdView.transform);

        // Weapons: PopupWeapon fills its content with copies of one list item, a row per weapon.
        PopupWeapon weapon = ui._PopupWeapon = Popup<PopupWeapon>("PopupWeapon", canvas);
        Build.Button("BtnClose", weapon.transform, weapon.OnBtnCloseClick);
        weapon._ContainerContent = Build.Ui("ContainerContent", weapon.transform);
        ListItemTypeWeapon row = Build.Ui("ListItemWeapon", null).AddComponent<ListItemTypeWeapon>();
        Transform r = row.transform;
        row._IconWeapon = Build.Image("IconWeapon", r);
        row._TxtName = Build.Text("TxtName", r);
        row._TxtLvStep = Build.Text("TxtLvStep", r);
        row._TxtAtk = Build.Text("TxtAtk", r);
        row._TxtItemNextLevelStep = Build.Text("TxtItemNextLevelStep", r);
        row._BtnBuyGold = Build.Button("BtnBuyGold", r, row.BuyGold);
        row._IconGold = Build.Image("IconGold", row._BtnBuyGold.transform);
        row._TxtGold = Build.Text("TxtGold", row._BtnBuyGold.transform);
        row._BtnBuyRuby = Build.Button("BtnBuyRuby", r, row.BuyRuby);
        row._IconRuby = Build.Image("IconRuby", row._BtnBuyRuby.transform);
        row._TxtRuby = Build.Text("TxtRuby", row._BtnBuyRuby.transform);
        row._TxtFullUp = Hidden(Build.Text("TxtFullUp", r, "FULL"));
        weapon._FP_LIST_ITEM = Build.Prefab(row.gameObject);

        // Missions: one list item per mission, its name a plain label.
        PopupMission mission = ui._PopupMission = Popup<PopupMission>("PopupMission", canvas);
        Build.Button("BtnClose", mission.transform, mission.OnBtnCloseClick);
        string[] missions = { ManagerGame.MISSION_NEW_MONSTER, ManagerGame.MISSION_KILL_MONSTER, ManagerGame.MISSION_SPECIAL_SKILL_COUNT, ManagerGame.MISSION_WAVE_CLEAR };
        string[] labels = { "Find new monsters", "Defeat monsters", "Use the fever skill", "Clear waves" };
        for (int i = 0; i < missions.Length; i++)
        {
            ListItemMission m = Build.Ui(missions[i], mission.transform).AddComponent<ListItemMission>();
            m._MISSION_NO = missions[i];
            m._TxtMissionName = Build.Text("TxtMissionName", m.transform, labels[i]);
            m._TxtMissionState = Build.Text("TxtMissionState", m.transform);
            m._ImgPos = Build.Image("ImgPos", m.transform).rectTransform;
            m._BtnComplete = Build.Button("BtnComplete", m.transform, m.OnBtnCompleteClick);
            m._TxtBonus = Build.Text("TxtBonus", m._BtnComplete.transform);
        }

        // Monster book: a grid cell per boss, copied from one list item.
        PopupMonsterDicGrid2 dic = ui._PopupMonsterDic = Popup<PopupMonsterDicGrid2>("PopupMonsterDic", canvas);
        Build.Button("BtnClose", dic.transform, dic.OnBtnCloseClick);
        dic._ContainerContent = Build.Ui("ContainerContent", dic.transform);
        ListeItemMonsterDicGrid2 cell = Build.Ui("ListItemMonster", null).AddComponent<ListeItemMonsterDicGrid2>();
        cell._Pic = Build.Image("Pic", cell.transform);
        cell._PicEmpty = Build.Image("PicEmpty", cell.transform);
        cell._TxtMonsterName = Build.Text("TxtMonsterName", cell.transform);
        dic._FP_LIST_ITEM = Build.Prefab(cell.gameObject);

        // Settings: each toggle button shows its "off" mark while its sound is off.
        PopupSetting setting = ui._PopupSetting = Popup<PopupSetting>("PopupSetting", canvas);
        Build.Button("BtnClose", setting.transform, setting.OnBtnCloseClick);
        setting._ImgEffectDisable = Build.Image("ImgEffectDisable", Build.Button("BtnEffect", setting.transform, setting.OnBtnEffectClick).transform);
        setting._ImgBgmDisable = Build.Image("ImgBgmDisable", Build.Button("BtnBgm", setting.transform, setting.OnBtnBgmClick).transform);

        // Help: two pages (blank art) and a page number.
        PopupHelp help = ui._PopupHelp = Popup<PopupHelp>("PopupHelp", canvas);
        Build.Button("BtnClose", help.transform, help.OnBtnCloseClick);
        Build.Button("BtnNext", help.transform, help.OnBtnNextClick);
        help._ArrHelp = new[] { Build.Ui("Help1", help.transform), Build.Ui("Help2", help.transform) };
        help._TxtPageNumber = Build.Text("TxtPageNumber", help.transform);

        // Google Play Games: the achievements and ranking buttons of the HUD.
        ManagerGpgsScript gpgs = ui.GetComponent<ManagerGpgsScript>();
        Build.Button("BtnGPGsMission", canvas, gpgs.OnBtnMissionClick);
        Build.Button("BtnGPGsRank", canvas, gpgs.OnBtnGPGsRankClick);
    }

    static T Popup<T>(string name, Transform canvas) where T : Component
    {
        GameObject go = Build.Ui(name, canvas);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static T Hidden<T>(T c) where T : Component { c.gameObject.SetActive(false); return c; }

    // The weapon row's two buy buttons, as listeners bound to the row so that its copies call their own.
    static void BuyGold(this ListItemTypeWeapon row) { row.OnBtnListItemClick(1); }
    static void BuyRuby(this ListItemTypeWeapon row) { row.OnBtnListItemClick(2); }
}
