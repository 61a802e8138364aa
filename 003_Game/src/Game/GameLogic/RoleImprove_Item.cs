/*
 * Supplies equipment combat values from three sources, strengthen, gem and improve, at list
 * indices 1 to 3 in the order they are added. The object registers itself with EquipManager as the
 * listener whose callbacks mark the matching source changed. Each source walks EquipManager's
 * container: CombatValueManager fills its shared Props buffer for one item, and the source appends
 * that buffer before moving to the next item.
 */
using System.Collections.Generic;
using Data;
using World;
using World.Item;

namespace Game.GameLogic
{
    /// <summary>
    /// 人物装备提升战力逻辑
    /// </summary>
    public class RoleImprove_Item : RoleImproveCoreBase, World.Item.IItemCombatValueListener
    {
        //通过本逻辑向外发出的通知
        private const ushort COMBAT_VALUE_STRENGTHEN = 1; //力量战力变化
        private const ushort COMBAT_VALUE_GEM = 2;        //宝石战力变化
        private const ushort COMBAT_VALUE_IMPROVE = 3;    //进阶战力变化

        public RoleImprove_Item(ushort type)
            : base(type)
        {
            // Registration makes EquipManager call the three change methods below.
            EquipManager.Instance().SetCombatValueListener(this);
            // The add order fixes indices 1, 2 and 3, which the COMBAT_VALUE_* constants address.
            AddCombatValueLogic(new StrengthenCombatValue(type));
            AddCombatValueLogic(new GemCombatValue(type));
            AddCombatValueLogic(new ImproveCombatValue(type));
        }

        public void OnStrengthenChange(ItemInst equip)
        {
            // The item argument is not used; the whole strengthen total is recomputed on the next
            // read.
            NotifyChange(COMBAT_VALUE_STRENGTHEN);
        }

        public void OnGemValueChange(ItemInst equip)
        {
            NotifyChange(COMBAT_VALUE_GEM);
        }
        public void OnImporveChange(ItemInst equip)
        {
            NotifyChange(COMBAT_VALUE_IMPROVE);
        }
        class StrengthenCombatValue : CombatValueCoreBase
        {
            public StrengthenCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_STRENGTHEN)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                List<ItemInst> equipList = EquipManager.Instance().Container;
                foreach (ItemInst equip in equipList)
                {
                    if (equip == null)
                    {
                        continue;
                    }

                    // Props is shared and overwritten by each Prepare call, so it is appended
                    // right away. It must have 35 entries, or AppendProperty logs and skips it.
                    CombatValueManager.Instance().PrepareStrengthenProperty(equip.itemTemplate, equip);
                    AppendProperty(CombatValueManager.Instance().Props);
                }
            }
        }

        class GemCombatValue : CombatValueCoreBase
        {
            public GemCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_GEM)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                List<ItemInst> equipList = EquipManager.Instance().Container;
                foreach (ItemInst equip in equipList)
                {
                    if (equip == null)
                    {
                        continue;
                    }

                    CombatValueManager.Instance().PrepareGemProperty(equip.itemTemplate, equip);
                    AppendProperty(CombatValueManager.Instance().Props);
                }
            }
        }


        class ImproveCombatValue : CombatValueCoreBase
        {
            public ImproveCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_IMPROVE)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                List<ItemInst> equipList = EquipManager.Instance().Container;
                foreach (ItemInst equip in equipList)
                {
                    if (equip == null)
                    {
                        continue;
                    }
                    // Items for which IsDress() returns true add no improve value.
                    if(equip.IsDress())
                    {
                        continue;
                    }
                    CombatValueManager.Instance().PrepareImproveProperty(equip.itemTemplate, equip);
                    AppendProperty(CombatValueManager.Instance().Props);
                }
            }
        }
    }
}
