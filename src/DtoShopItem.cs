/// <summary>
/// Holds one upgrade level's row: its level number, its ruby or gold price and the buff amount it
/// grants, with level defaulting to 1.
/// </summary>
[System.Serializable]
public class DtoShopItem {
    public int _CostRuby;
    public long _CostGold;
    public long _AddBuff;
    public int _Level = 1;
    public DtoShopItem() { }
    public DtoShopItem(int lv, int cost_ruby, long cost_gold, long addBuff) {
        _Level = lv;
        _CostRuby = cost_ruby;
        _CostGold = cost_gold;
        _AddBuff = addBuff;
    }
}
