/*
 * Computes combat power scores for equipment and pets from stat templates. The stats live in two
 * 35-slot working arrays owned by the shared instance. A calculation zeroes them, adds flat
 * template values and applies percentage bonuses. It then sums the counted slots, each multiplied
 * by the factor of its category. Template values at or above GlobalValueData.COMBAT_PERCENT_START
 * encode percentages and are handled apart from flat values, and the Prepare methods leave their
 * results in Props and TempProps until the next calculation.
 */
using System;
using System.Collections.Generic;
using Data;
using Engine;
using Module;
using Engine.Utility;
using World.Item;
using UnityEngine;
using TELNERIO.Common;
using CombatType = TELNERIO.Common.CombatDataDef.CombatType;

namespace World
{
    /// <summary>
    /// 战力计算管理类
    /// </summary>
    public class CombatValueManager
    {
        /// <summary>
        /// 装备强化属性
        /// </summary>
        private const int CATEGORY_STRENGTH_EQUIP = 0;
        /// <summary>
        /// 进阶属性
        /// </summary>
        private const int CATEGORY_STRENGTH_ADVANCE = 1;
        /// <summary>
        /// 阵法
        /// </summary>
        private const int CATEGORY_FORMATION_GROUP = 2;
        /// <summary>
        /// 神通
        /// </summary>
        private const int CATEGORY_SHENTONG = 3;
        /// <summary>
        /// 宝石
        /// </summary>
        private const int CATEGORY_STRENGTH_GEM = 4;
        /// <summary>
        /// 经脉
        /// </summary>
        private const int CATEGORY_STRENGTH_MAP = 5;
        /// <summary>
        /// 法宝唯一属性
        /// </summary>
        private const int CATEGORY_TREASURY_EQUIP_UNIQUE = 6;
        /// <summary>
        /// 装备神物
        /// </summary>
        private const int CATEGORY_EQUIP_TURN_CULTURE = 7;
        /// <summary>
        /// 图纹大转
        /// </summary>
        private const int CATEGORY_MAP_TURN = 8;
        /// <summary>
        /// 宠物身上的buff
        /// </summary>
        private const int CATEGORY_PET_BUFF = 9;
        /// <summary>
        /// 宠物魂魄
        /// </summary>
        private const int CATEGORY_PET_SOUL = 10;
        /// <summary>
        /// 忽略宝石属性
        /// </summary>
        public const uint FLAG_IGNORE_GEM = 1;
        /// <summary>
        /// 宠物属性公式2的系统ID
        /// </summary>
        private const int SYSTEM_ID_PET_FORMULA2 = 26;
        /// <summary>
        /// 单例
        /// </summary>
        private static CombatValueManager ms_instance;
        /// <summary>
        /// 属数据slot 大小
        /// </summary>
        private const int SLOT_SIZE = 35;
        /// <summary>
        /// 当前属性属性结果
        /// </summary>
        private int[] m_props = new int[SLOT_SIZE];
        /// <summary>
        /// 临时的属性结果
        /// </summary>
        private int[] m_tempProps = new int[SLOT_SIZE];

        public CombatValueManager()
        {
            // Each construction registers the slot-to-category table again. The table is static,
            // so repeated writes just set the same entries.
            Init();
        }
	
        /// <summary>
        /// 基于类型的索引
        /// </summary>
        private static Dictionary<int, int> s_categoryIndex = new Dictionary<int, int>();

        /// <summary>
        /// 单例方法
        /// </summary>
        public static CombatValueManager Instance()
        {
            // Created on the first call and reused after that.
            if (ms_instance == null)
            {
                ms_instance = new CombatValueManager();
            }
            return ms_instance;
        }
	
        /// <summary>
        /// 初始化
        /// </summary>  
        public void Init()
        {
            // Each pair maps a property slot to an index into GlobalValueData.COMBAT_VALUE_FACTOR,
            // and several slots can share one factor. CalPropertyCombatValue skips every slot not
            // registered here, even when it holds a value.
            InitCategoryIndex(13, CATEGORY_STRENGTH_EQUIP);
            InitCategoryIndex(14, CATEGORY_STRENGTH_EQUIP);
            InitCategoryIndex(19, CATEGORY_STRENGTH_ADVANCE);
            InitCategoryIndex(20, CATEGORY_STRENGTH_ADVANCE);
            InitCategoryIndex(22, CATEGORY_FORMATION_GROUP);
            InitCategoryIndex(23, CATEGORY_FORMATION_GROUP);
            InitCategoryIndex(6, CATEGORY_SHENTONG);
            InitCategoryIndex(10, CATEGORY_STRENGTH_GEM);
            InitCategoryIndex(11, CATEGORY_STRENGTH_MAP);
            InitCategoryIndex(17, CATEGORY_TREASURY_EQUIP_UNIQUE);
            InitCategoryIndex(18, CATEGORY_EQUIP_TURN_CULTURE);
            InitCategoryIndex(21, CATEGORY_MAP_TURN);
            InitCategoryIndex(24, CATEGORY_PET_BUFF);
        }
	
        private void InitCategoryIndex(int combatIndex, int index)
        {
            s_categoryIndex[combatIndex] = index;
        }

        /// <summary>
        /// 预计算装备强化的战斗属性
        /// </summary>
        public void PrepareStrengthenProperty(ItemTemplate template, ItemInst inst)
        {
            // Validation comes after the reset, so a rejected item leaves Props all zero.
            ResetCalculate();
            if (!CheckItem(template))
            {
                return;
            }
            AppendItemStrengthenProperty(template, inst);	
        }


        /// <summary>
        /// 预计算装备强化的战斗属性
        /// </summary>
        public void PrepareStrengthenProperty(ItemTemplate template, ushort level)
        {
            ResetCalculate();
            if (!CheckItem(template))
            {
                return;
            }
            AppendItemStrengthenProperty(template, level);
        }

        private void AppendItemStrengthenProperty(ItemTemplate template,ushort level)
        {
            if(template == null)
            {
                return;
            }
            //根据模板属性处理
            CombatTemplate combatBaseData, combatData;
            // When formula 2 is off, both outputs are the same template, and the inequality test
            // keeps it from being added twice.
            if (GetItemCombatProperty(template, level, out combatBaseData, out combatData))
            {
                if (combatBaseData != null)
                {
                    AppendCombatData(combatBaseData);
                }
                if (combatData != combatBaseData && combatData != null)
                {
                    AppendCombatData(combatData);
                }
            }
        }

        private void AppendItemStrengthenProperty(ItemTemplate template, ItemInst instData)
        {
            if (template == null)
            {
                return;
            }            
            //根据模板属性处理
            CombatTemplate combatBaseData, combatData;
            // Works like the level overload, except that the level comes from the instance or,
            // failing that, from the template default.
            if (GetItemCombatProperty(template, instData, out combatBaseData, out combatData))
            {
                if (combatBaseData != null)
                {
                    AppendCombatData(combatBaseData);
                }
                if (combatData != combatBaseData && combatData != null)
                {
                    AppendCombatData(combatData);
                }
            }
        }

        private bool CheckItem(ItemTemplate item)
        {
            if(item == null)
            {
                return false;
            }
            // Non-equipment is logged and refused. A null template is refused silently.
            if (!item.IsEquip())
            {
                Log.Error("CombatValueManager.CheckItem not a equip:" +item.Name);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 重置计算结果
        /// </summary>
        public void ResetCalculate()
        {
            // Clears both the result array and the temporary array.
            for (int i = 0; i < SLOT_SIZE; i ++)
            {
                m_props[i] = 0;
                m_tempProps[i] = 0;
            }
        }

        /// <summary>
        /// 重置计算结果
        /// </summary>
        private void ResetCalculate(int[] props)
        {
            for (int i = 0; i < props.Length; i++)
            {
                props[i] = 0;
            }           
        }

        /// <summary>
        /// 增加属性数据
        /// </summary>        
        private bool AppendProperty(int[] toProps,int[] fromProps)
        {
            // Both arrays must be exactly SLOT_SIZE long. Anything else is logged and leaves the
            // target unchanged.
            if (toProps == null || fromProps == null || toProps.Length != fromProps.Length || toProps.Length != SLOT_SIZE)
            {
                Log.Error("CombatValueManager.AppendProperty invalid params");
                return false;
            }
            for (int i = 0; i < SLOT_SIZE; i ++)
            {
                toProps[i] += fromProps[i];
            }
            return true;
        }
        
        /// <summary>
        /// 拷贝属性数据
        /// </summary>        
        private bool CopyProperty(int[] toProps, int[] fromProps)
        {
            // Overwrites the target instead of adding to it, under the same size rule as
            // AppendProperty.
            if (toProps == null || fromProps == null || toProps.Length != fromProps.Length || toProps.Length != SLOT_SIZE)
            {
                Log.Error("CombatValueManager.CopyProperty invalid params");
                return false;
            }
            for (int i = 0; i < SLOT_SIZE; i++)
            {
                toProps[i] = fromProps[i];
            }
            return true;
        }

        /// <summary>
        /// 预计算宝石战斗属性
        /// </summary>        
        public void PrepareGemProperty(ItemTemplate template,ItemInst inst)
        {
            ResetCalculate();
            if (!CheckItem(template))
            {
                return;
            }
            //根据宝石模板属性处理
            CombatTemplate combatData = null;
            uint gemItemID;
            // Hole numbers run from 1 to MAX_EQUIP_HOLE_COUNT inclusive, and a hole reporting
            // template ID 0 counts as empty. Each gem's flat stats come from its ITEM combat
            // template at the gem's own item level.
            for (int i = 1; i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; i++)
            {
                gemItemID = inst.GetHoleGemTemplateID(i);
                if (gemItemID != 0)
                {
                    ItemTemplate gemTemplate = ItemTemplateData.Instance().GetItemTemplate(gemItemID);
                    if (gemTemplate != null)
                    {
                        combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.ITEM, gemTemplate.CombatID, gemTemplate.ItemLevel);
                        AppendCombatData(combatData);
                    }
                }
            }                          
        }

        /// <summary>
        /// 获取物品战斗属性
        /// </summary> 
        public static bool GetItemCombatProperty(ItemTemplate template, ItemInst instData, out CombatTemplate combatBaseData, out CombatTemplate combatData)
        {
            combatBaseData = null;
            combatData = null;
            if (template == null)
            {
                return false;
            }
            // The strength level comes from the instance when there is one, otherwise from the
            // template default, so an item nobody owns can still be previewed.
            ushort level = 0;
            if (instData != null)
            {
                level = instData.GetStrengthenLevel();
            }
            else
            {
                level = template.GetDefaultStrengthenLevel();
            }
            return GetItemCombatProperty(template, level, out combatBaseData, out combatData);
        }

        /// <summary>
        /// 获取物品战斗属性
        /// </summary> 
        public static bool GetItemCombatProperty(ItemTemplate template, ushort level, out CombatTemplate combatBaseData, out CombatTemplate combatData)
        {
            combatBaseData = null;
            combatData = null;
            // With formula 2 off, one ITEM template at the strength level serves as both outputs.
            // With it on, combatBaseData is the EQUIP_STRENGTHEN template keyed by CommonField1 at
            // the strength level, and combatData is the ITEM template at level 0.
            if (!SystemParamData.Instance().IsItemCombatFormula2())
            {
                combatBaseData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.ITEM, template.CombatID, level, false);
                combatData = combatBaseData;
            }
            else
            {
                combatBaseData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.EQUIP_STRENGTHEN, (int)template.CommonField1, level, false);
                combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.ITEM, template.CombatID, 0, false);
            }
            // This overload returns true even when both lookups come back empty, so callers check
            // the outputs for null.
            return true;
        }

        /// <summary>
        /// 计算进阶属性
        /// </summary>       
        public void PrepareImproveProperty(ItemTemplate template, ItemInst instData)
        {
            ResetCalculate();
            if (!CheckItem(template))
            {
                return;
            }
            ushort level;
            if(instData != null)
            {
                level = instData.GetStrengthenLevel();
            }
            else
            {
                level = 0;
            }
            CombatTemplate combatData = null;
            //强化的升品前属性
            AppendItemStrengthenProperty(template, instData);

            //非飞升品阶，按照进阶品阶处理
            if (instData != null)
            {
                // The improvement template is chosen by item subclass and improve level. Its
                // combat template holds percent-encoded values.
                ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(template.ItemSubclass, instData.GetImproveLevel());
                if (improveTemplate != null)
                {
                    combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.IMPROVE, improveTemplate.CombatID, instData.GetImproveLevel());
                    if (combatData != null)
                    {
                        int[] props = PrepareAppendPercentCombatProperty(combatData);
                        // Props ends up holding only the improvement increase for each slot, not
                        // the stats plus the increase. Example: a flat 200 in a slot with a
                        // template value of COMBAT_PERCENT_START + 15 leaves 30 in both TempProps
                        // and Props.
                        CopyProperty(m_props,props);
                    }
                }								
            }
        }

        /// <summary>
        /// 属性结果
        /// </summary>
        public int[] Props
        {
            get
            {
                return m_props;
            }
        }
          
        /// <summary>
        /// 临时属性结果
        /// </summary>
        public int[] TempProps
        {
            get
            {
                return m_tempProps;
            }
        }	
	
        /// <summary>
        /// 计算物品战斗属性
        /// </summary>        
        public uint GetItemCombatValue(ItemTemplate template, ItemInst itemInst,uint flag = 0)
        {            
            // Unlike the Prepare methods, validation comes before the reset, so a rejected item
            // leaves the previous results in place.
            if (!CheckItem(template))
            {
                return 0;
            }
            ResetCalculate();
            //使用上下文
            ushort job = AoI.MainPlayer.Instance().GetJob();
            ushort level;
            if(itemInst != null)
            {
                level = itemInst.GetStrengthenLevel();
            }
            else
            {
                level = 0;
            }

            CombatTemplate combatData = null;
            //强化的升品前属性
            AppendItemStrengthenProperty(template, itemInst);
            //非飞升品阶，按照进阶品阶处理
            if (itemInst != null)
            {
                ItemImproveTemplate improveTemplate = ItemImproveData.Instance().GetImproveTemplate(template.ItemSubclass, itemInst.GetImproveLevel());
                if (improveTemplate != null)
                {
                    combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.IMPROVE, improveTemplate.CombatID, itemInst.GetImproveLevel());
                    if (combatData != null)
                    {
                        // The percentage scales the flat strength stats in place. Gems are added
                        // afterwards and are not scaled. Example: 200 with +15% becomes 230, and a
                        // gem adding 40 then gives 270.
                        AppendPercentCombatProperty(combatData);
                    }
                } 
                //回避宝石
                if (BitHelper.CheckBit(flag,FLAG_IGNORE_GEM) == 0)
                {
                    //宝石属性
                    uint gemItemID;
                    // Gems are added only for an owned instance, and only when the FLAG_IGNORE_GEM
                    // check on flag yields 0.
                    for (int i = 1; i <= ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; i++)
                    {
                        gemItemID = itemInst.GetHoleGemTemplateID(i);
                        if (gemItemID != 0)
                        {
                            ItemTemplate gemTemplate = ItemTemplateData.Instance().GetItemTemplate(gemItemID);
                            if (gemTemplate != null)
                            {
                                combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.ITEM, gemTemplate.CombatID, gemTemplate.ItemLevel);
                                AppendCombatData(combatData);
                            }
                        }
                    }
                }                
            }
            return CalCurPropertyCombatValue();
        }

        /// <summary>
        /// 计算当前属性值计算对应战力
        /// </summary>
        private uint CalCurPropertyCombatValue()
        {
            return CalPropertyCombatValue(m_props);
        }

        /// <summary>
        ///  根据属性值数组计算战斗力
        /// </summary>       
        public static uint CalPropertyCombatValue(int[] props)
        {
            // A null or wrongly sized array is logged and scores 0.
            if(props == null || props.Length != SLOT_SIZE)
            {
                Log.Error("CombatValueManager.CalPropertyCombatValue null or invalid size");
                return 0; 
            }
            uint result = 0;           
            int categoryIndex = 0;
            float factor = 0;
            int value = 0;
            // The main player's job is read once and passed to IsIgnoreProperty for each slot.
            ushort job = AoI.MainPlayer.Instance().GetJob();
            for (int i = 0; i < SLOT_SIZE; i ++)
            {
                value = props[i];
                // Slots are skipped in this order: zero values, unregistered slots, then slots
                // ignored for the job.
                if(value == 0)
                {
                    continue;
                }
                //获取所在分类索引
                if(!s_categoryIndex.TryGetValue(i,out categoryIndex))
                {
                    continue;
                }
                //计算忽略属性          
                if(CombatTemplate.IsIgnoreProperty(job,i))
                {
                    continue;
                }
                factor = GlobalValueData.COMBAT_VALUE_FACTOR[categoryIndex];
                // Each slot is scaled and truncated to a whole number before it is summed.
                // Example: 270 with a factor of 1.5 adds 405.
                result += (uint)(value * factor);
            }
            return result;
        }

        /// <summary>
        ///  附加战力数据计算结果
        /// </summary>        
        private void AppendCombatData(CombatTemplate combatData)
        {
            if(combatData == null)
            {
                return;
            }
            int[] data = combatData.data;
            int value;            
            for (int i = 0; i < SLOT_SIZE; i++)
            {
                // Values at or above COMBAT_PERCENT_START are percentages handled elsewhere, so
                // only flat values below it are added here.
                value = data[i];
                //百分比属性作为附加属性
                if (value >= GlobalValueData.COMBAT_PERCENT_START)
                {
                    continue;
                }                                
                m_props[i] += value;
            }            
        }

        /// <summary>
        ///  附加百分比战力数据
        /// </summary>        
        private void AppendPercentCombatProperty(CombatTemplate combatData)
        {
            if (combatData == null)
            {
                return;
            }
            int[] data = combatData.data;
            int value;          
            for (int i = 0; i < SLOT_SIZE; i++)
            {
                value = data[i];
                if (value == 0)
                {
                    continue;
                }
                if (value < GlobalValueData.COMBAT_PERCENT_START)
                {
                    Log.Error("CombatValueManager.AppendPercentCombatProperty not support value:" + value);
                    continue;
                }
                // The percentage is the amount above the threshold, and the slot is multiplied by
                // (1 + p/100) and truncated. A value exactly at the threshold means 0% and is
                // skipped.
                value -= GlobalValueData.COMBAT_PERCENT_START;
                if (value == 0)
                {
                    continue;
                }
                m_props[i] = (int)(m_props[i] * (1 +(value / 100.0f)));
            }
        }

        /// <summary>
        /// 准备百分比属性计算结果        
        /// </summary>
        private int[] PrepareAppendPercentCombatProperty(CombatTemplate combatData)
        {
            // Writes only TempProps and reads Props without changing it. Slots without a
            // percentage stay 0, and each result is only the increase. Example: 80 with p = 50
            // gives 40.
            ResetCalculate(m_tempProps);
            if (combatData == null)
            {
                return m_tempProps;
            }
            int[] data = combatData.data;
            int value;
            for (int i = 0; i < SLOT_SIZE; i++)
            {
                value = data[i];
                if (value == 0)
                {
                    continue;
                }
                if (value < GlobalValueData.COMBAT_PERCENT_START)
                {
                    Log.Error("CombatValueManager.AppendPercentCombatProperty not support value:" + value);
                    continue;
                }
                value -= GlobalValueData.COMBAT_PERCENT_START;
                if (value == 0)
                {
                    continue;
                }
                m_tempProps[i] = (int)(m_props[i] * (value /100.0f));
            }
            return m_tempProps;           
        }
        
        /// <summary>
        /// 获取宠物攻击力战力
        /// </summary>       
        public uint GetPetAttackCombatValue(PetTemplate template,PetInst inst)
        {
            // Without an instance, the pet is valued at level 1 with growth rate 0.
            ushort level = 1;//默认1级
            ushort rate = 0;//默认1级，成长率0
            if(inst != null)
            {
                level = inst.Level;
                rate = inst.GetGrowthRate();
            }
            uint attack = GetPetAttack(template, level, rate);
            // Attack is weighted by entry 0 of COMBAT_VALUE_FACTOR, the factor also used for slots
            // registered to category 0.
            uint result = (uint)(attack * GlobalValueData.COMBAT_VALUE_FACTOR[0]);
            return result;
        }

        /// <summary>
        /// 获取宠物战力
        /// </summary>        
        public uint GetPetCombatValue(PetTemplate template,PetInst inst)
        {
            if(template == null)
            {
                return 0;
            }
            ushort level = 1;//默认1级
            ushort rate = 0;//默认1级，成长率0
            if (inst != null)
            {
                level = inst.Level;
                rate = inst.GetGrowthRate();
            }            
            // Attack is scored on its own through GetPetAttackCombatValue. The slot score and the
            // skill bonuses are added to it.
            uint result = 0;
            //攻击力单独处理
            result += GetPetAttackCombatValue(template, inst);
            //属性计算
            for (int i = 0; i < SLOT_SIZE; i++)
            {
                // Only Props is cleared here, and TempProps keeps whatever it held.
                m_props[i] = 0;
            }          
            //基础数据
            CombatTemplate combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.PET, template.CombatID, 0);
            // The PET template at level 0 supplies the base stats, which are then scaled by level
            // and growth rate.
            AppendCombatData(combatData);
            CalculatePetProperty(m_props, level, rate);                      
            //魂魄属性
            if(inst != null)
            {
                // Soul stats are added after the scaling, so level does not multiply them. Five
                // soul slots are checked, each soul template is looked up by soulIndex + 1, and
                // its combat stats are taken at the soul's level.
                for(int i = 0;i < 5;i ++)
                {
                    PetSoulInst soulInst = inst.GetSoulInst(i);
                    if(soulInst != null)
                    {
                        PetSoulTemplate soulTemplate = PetSoulData.Instance().GetSoulTemplate(inst.PetTemplateID, (ushort)(soulInst.soulIndex + 1), false);
                        if(soulTemplate != null)
                        {
                            combatData = CombatTemplateData.Instance().GetCombatTemplate((int)CombatType.PET_SOUL, soulTemplate.CombatID, soulInst.level);
                            if (combatData != null)
                            {
                                AppendCombatData(combatData);
                            }
                        }
                    }
                }
            }

            // The total is the attack score, then the slot score of base and soul stats, then each
            // skill's SkillFighting added unchanged.
            result += CalCurPropertyCombatValue();
            //战技的战力加成
            if(inst != null)
            {
                List<ushort> skills = inst.Skills;
                int count = skills.Count;
                SkillTemplate skillTemplate;
                for (int i = 0; i < count; i++)
                {                   
                    skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skills[i]);
                    if (skillTemplate != null)
                    {
                        result += skillTemplate.SkillFighting;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 宠物属性公式2
        /// </summary>        
        public static bool IsPetFormula2()
        {
            // The formula choice follows whether the SYSTEM_ID_PET_FORMULA2 system is open in the
            // system parameters.
            return SystemParamData.Instance().IsSystemOpen(SYSTEM_ID_PET_FORMULA2);
        }

        /// <summary>
        /// 宠物属性计算
        /// </summary>
        public static void CalculatePetProperty(int[] props,ushort level,ushort rate)
        {
            if(props == null)
            {
                return;
            }
            // A null array is ignored silently and an array of the wrong length is logged. Neither
            // is changed.
            if(props.Length != SLOT_SIZE)
            {
                Log.Error("CombatValueManager.CalculatePetProperty invalid length:"+props.Length);
                return;
            }
            for (int i = 0; i < SLOT_SIZE; i++)
            {
                if (IsPetFormula2()) 
                {
                    // Formula 2 is value × FACTOR1^level × FACTOR2^((level − 1) / 100), with
                    // integer division. The second factor therefore steps once per 100 levels:
                    // levels 1–100 use exponent 0, and 101–200 use 1.
                    props[i] = (int)(props[i] * Math.Pow(GlobalValueData.PET_PROPERTY_FACTOR1, level) * Math.Pow(GlobalValueData.PET_PROPERTY_FACTOR2,(level - 1)/100));            
                }
                else
                {
                    // Formula 1 is value × ((level − 1) / 100 + 1) + rate ×
                    // PET_COMBAT_PROPERTY_RATE[i] / 10000 × level, also with integer division.
                    // Example: 100 at level 150, rate 20, with a rate entry of 500, gives 100 × 2
                    // + 20 × 0.05 × 150 = 350.
                    props[i] = (int)(props[i] * ((level - 1) / 100 + 1) + rate * (GlobalValueData.PET_COMBAT_PROPERTY_RATE[i] / 10000f) * level);
                }
            }
        }

        /// <summary>
        /// 获取宠物攻击力
        /// </summary>      
        public uint GetPetAttack(PetTemplate template,ushort level,ushort rate)
        {
            // Uses the same two formulas as CalculatePetProperty, applied to the template's
            // PetAttack with PET_ATTACK_FACTOR in place of the per-slot rate.
            if (IsPetFormula2())
            {
                return (uint)(template.PetAttack * Math.Pow(GlobalValueData.PET_PROPERTY_FACTOR1, level) * Math.Pow(GlobalValueData.PET_PROPERTY_FACTOR2, (level - 1) / 100));
            }
            else
            {
                return (uint)(template.PetAttack * ((level - 1) / 100 + 1) + rate * (GlobalValueData.PET_ATTACK_FACTOR / 10000f) * level);
            }
        }
    }
}
