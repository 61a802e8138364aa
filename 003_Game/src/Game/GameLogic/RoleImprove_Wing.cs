/*
 * Supplies the wing combat value from four sources and receives wing events through IWingListener.
 * Each source gets CombatTemplates from WingRemakeLogic or the combat data tables and appends
 * them, so percent entries scale what was added earlier. NotifyChange addresses the sources by
 * list index, which follows the add order in the constructor and not the order of the constants.
 */
using Data;
using World;
using AoI = World.AoI;
namespace Game.GameLogic
{
    /// <summary>
    /// 主角翅膀战力
    /// </summary>
    class RoleImprove_Wing : RoleImproveCoreBase, IWingListener
    {
        //通过本逻辑向外发出的通知
        private const ushort COMBAT_VALUE_STRENGTHEN = 1; //翅膀
        private const ushort COMBAT_VALUE_STONE = 2;      //3颗宝石
        private const ushort COMBAT_VALUE_SOUL = 3;       //双翅元神
        private const ushort COMBAT_VALUE_GHOST = 4;     //幽灵
        static private RoleImprove_Wing mInstance;
        public RoleImprove_Wing(ushort roletype)
            : base(roletype)
        {
            mInstance = this;
            // List indices follow this add order: 1 strengthen, 2 stone, 3 ghost, 4 soul.
            // COMBAT_VALUE_SOUL (3) therefore selects GhostCombatValue, and COMBAT_VALUE_GHOST (4)
            // selects SoulCombatValue.
            AddCombatValueLogic(new StrengthenCombatValue(roletype));
            AddCombatValueLogic(new StoneCombatValue(roletype));
            AddCombatValueLogic(new GhostCombatValue(roletype));
            AddCombatValueLogic(new SoulCombatValue(roletype));
        }

        static public RoleImprove_Wing Instance()
        {
            return mInstance;
        }

        public void OnWingStrengthenLevelChange(ushort level)
        {
            // Strengthen-level and wing-level changes both mark index 1.
            NotifyChange(COMBAT_VALUE_STRENGTHEN);
        }
        public void OnWingLevelChange(ushort level)
        {
            NotifyChange(COMBAT_VALUE_STRENGTHEN);
        }
        public void OnWingGhostLevelChange(ushort value)
        {
            NotifyChange(COMBAT_VALUE_GHOST);
        }

        public void OnWingSoulLevelChange(ushort value)
        {
            NotifyChange(COMBAT_VALUE_SOUL);
        }

        //当宝石强化等级变化
        public void OnStoneStrengthenLevelChange(int index, WingStoneInst stone)
        {
            NotifyChange(COMBAT_VALUE_STONE);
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
                // A null template from WingRemakeLogic is logged and skipped by AppendProperty.
                CombatTemplate template = WingRemakeLogic.Instance().GetCombatTemplate((ushort)WING_COMBAT_TYPE.WING_COMBAT_WING);
                AppendProperty(template);
            }
        }


        class StoneCombatValue : CombatValueCoreBase
        {
            public StoneCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_STONE)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                // Null stones are skipped. Each stone's slot is WING_COMBAT_STONE_1 plus its
                // stoneIndex, so stoneIndex 2 gives STONE_1 + 2.
                WingStoneInst[] stone = WingManager.Instance().wingStoneInsts;

                CombatTemplate template = null;
                foreach (WingStoneInst wingstone in stone)
                {
                    if(wingstone == null)
                    {
                        continue;
                    }

                    //区位置索引
                    ushort strengthenPosIndex = (ushort)((int)WING_COMBAT_TYPE.WING_COMBAT_STONE_1 + wingstone.stoneIndex);

                    WingCombatTemplate combattemplate = null;
                    // The position template is found by the main player's job and the slot at
                    // level 0. Its CombatID and the stone's strengthen level then select the
                    // WING_STONE combat template.
                    combattemplate =
                       WingCombatData.Instance().GetWingCombatTemplate(AoI.MainPlayer.Instance().GetJob(), strengthenPosIndex
                                                                        , 0, false);
                    if (combattemplate == null)
                    {
                        continue;
                    }

                    template = CombatTemplateData.Instance().GetCombatTemplate(
                                                                    (ushort)(TELNERIO.Common.CombatDataDef.CombatType.WING_STONE),
                                                                    combattemplate.CombatID,
                                                                    wingstone.strengthenLevel,
                                                                    false);
                    AppendProperty(template);
                }
            }
        }

        class SoulCombatValue : CombatValueCoreBase
        {
            public SoulCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_SOUL)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                CombatTemplate template = WingRemakeLogic.Instance().GetCombatTemplate((ushort)WING_COMBAT_TYPE.WING_COMBAT_SOUL);
                AppendProperty(template);
            }
        }

        class GhostCombatValue : CombatValueCoreBase
        {
            public GhostCombatValue(ushort roletype)
                : base(roletype, COMBAT_VALUE_GHOST)
            {
                //无需任何操作
            }

            protected override void PrepareCombatProperty()
            {
                // The wing template is added first so that percent entries in the ghost template
                // scale it. For example, a wing slot of 400 with a ghost entry of
                // COMBAT_PERCENT_START + 110 becomes 440.
                CombatTemplate template = WingRemakeLogic.Instance().GetCombatTemplate((ushort)WING_COMBAT_TYPE.WING_COMBAT_WING);
                AppendProperty(template);
                template = WingRemakeLogic.Instance().GetCombatTemplate((ushort)WING_COMBAT_TYPE.WING_COMBAT_GHOST);
                AppendProperty(template);
            }
        }
    }
}
