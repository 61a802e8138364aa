/*
 * Product types 1 and 2 for god weapon crafting; using them as int values needs an explicit cast.
 */
namespace World
{
    /// <summary>
    /// 神兵锻造类型（GodWeaponProductData的产品类型）
    /// </summary>
    public enum GodWeaponConstValue
    {
        GOD_WEAPON_PRODUCT_TYPE_STAR = 1,//升星
        GOD_WEAPON_PRODUCT_TYPE_SPELL = 2,//技能升级
    }
}
