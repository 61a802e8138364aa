/*
 * Turns 35-slot combat property arrays taken from combat templates into UI list rows and display
 * strings. Entries at or above COMBAT_PERCENT_START are percentages stored with that offset added,
 * and the helpers subtract it before display. Public entry points copy template data into three
 * static 35-int buffers and, for pets, scale them in place through World.CombatValueManager. The
 * buffers then go to private row builders, which take a pooled WingPropertyListItemData for each
 * shown slot and pass it to the listener, or to a string builder that writes into the shared SB.
 * Because the buffers and SB are static, each call overwrites the results of the previous one.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.GameLogic
{
    //------------------------------------------------------------------------
    // 角色战斗属性，角色装备、物品、宠物属性都使用这里的属性计算工具
    //------------------------------------------------------------------------
    public class CombatPropertyHelper
    {
        /// <summary>
        /// Bit flags for the type argument of GetPropertyString, tested with BitHelper.CheckBit.
        /// PROPERTY_NORMAL lets flat entries through, PROPERTY_PERCENT lets percent-encoded entries
        /// through, and PROPERTY_ALL lets both through.
        /// </summary>
        public const uint PROPERTY_NORMAL = 1 << 0; // 打印普通属性
        public const uint PROPERTY_PERCENT = 1 << 1; // 打印百分比属性
        public const uint PROPERTY_ALL = PROPERTY_NORMAL | PROPERTY_PERCENT; // 打印百分比和普通属性

        /// <summary>
        /// Shared scratch buffers, each sized to the 35 property slots. Public methods clear or
        /// overwrite them on entry, so an array held from one call, such as the one GetPetProperty
        /// returns, changes on the next call into this helper.
        /// </summary>
        private static int[] m_PropertyArray = new int[35];
        private static int[] m_DeltaPropertyArray = new int[35];
        private static int[] m_TempPropertyArray = new int[35];
        /// <summary>
        /// Used by the private GetPropertyString, which empties it at the start of every call. The
        /// returned string stays valid, but the builder's contents do not.
        /// </summary>
        public static System.Text.StringBuilder SB = new System.Text.StringBuilder();

        //------------------------------------------------------------------------
        public static void AppendProperty(int[] rsultArray, Data.CombatTemplate combatTemp, bool needPer = true)
        {
            // The result array must have exactly 35 slots. The loop below reads 35 entries of
            // combatTemp.data without checking that array's length.
            if (rsultArray == null || rsultArray.Length != 35 || combatTemp == null)
            {
                Module.Log.Error("CombatPropertyHelper.AppendProperty error");
                return;
            }

            int value = 0;
            int[] dataArray = combatTemp.data;
            for (ushort i = 0; i < 35; ++i)
            {
                value = dataArray[i];
                if (value == 0)
                    continue;
                // With needPer set, a percent-encoded entry is logged and skipped rather than
                // added, so the sum holds only flat values. With needPer false it is added as it
                // is, offset included.
                if (value >= Data.GlobalValueData.COMBAT_PERCENT_START && needPer)
                {
                    Module.Log.Error("CombatPropertyHelper.AppendProperty too large:" + value);
                    continue;
                }
                // Adds rather than assigns, so calling this for several templates on one array
                // totals them. The caller must clear the array first.
                rsultArray[i] += value; 
            }
        }

        //------------------------------------------------------------------------
        public static void UpdateProperty(ushort equipType, UI.IPropertyPageListener listener, Data.CombatTemplate combatTemp)
        {
            if (listener == null || combatTemp == null)
                return;

            // The shared buffer is zeroed here because AppendProperty adds into it instead of
            // overwriting it.
            for (int i = 0; i < 35; ++i)
            {
                m_PropertyArray[i] = 0;
            }

            AppendProperty(m_PropertyArray, combatTemp);

            // Calls the int[] overload with its default needPer of true, so percent entries that
            // AppendProperty already dropped could not appear in the list anyway.
            UpdateProperty(equipType, listener, m_PropertyArray);
        }

        /// <summary>
        /// Single-column list. Each row gets the current value as text, an empty delta and isShowUp
        /// false. A slot is skipped when it is ignored for this item type, when it has no name
        /// template, when its value is zero, or, with needPer set, when its value is
        /// percent-encoded.
        /// </summary>
        public static void UpdateProperty(ushort itemType, UI.IPropertyPageListener listener, int[] array, bool needPer = true)
        {
            if (array == null || listener == null || array.Length != 35)
                return;

            Data.CombatPropertyNameTemplate nameTemp = null;
            int curValue = 0;
            for (ushort i = 0; i < 35; ++i)
            {
                if (Data.CombatTemplate.IsIgnoreProperty(itemType, i))
                    continue;

                nameTemp = Data.CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemp == null)
                    continue;

                curValue = array[i];
                if (curValue == 0)
                    continue;
                if (curValue >= Data.GlobalValueData.COMBAT_PERCENT_START && needPer)
                {
                    Module.Log.Error("CombatPropertyHelper.UpdateProperty to large");
                    continue;
                }

                // Each row object is taken from SimplePool, filled in, and handed to the listener
                // through AddProperty.
                UI.WingPropertyListItemData itemData = Engine.Pool.SimplePool<UI.WingPropertyListItemData>.FromPool();
                itemData.propertyIndex = i;
                itemData.propertyName = nameTemp.FixedName;
                itemData.curProperty = string.Format("{0}", curValue);
                itemData.deltalProperty = string.Empty;
                itemData.isShowUp = false;
                listener.AddProperty(itemData);
            }
        }

        //------------------------------------------------------------------------
        // 更新装备属性列表
        private static void UpdateProperty(ushort itemType, UI.IPropertyPageListener listener, int[] array0, int[] array1)
        {
            // Two-column list in which array0 supplies the current value and array1 the target.
            // The slot count comes from array0, or from array1 when array0 is null or empty. A row
            // appears when either side is nonzero. The delta is array1 minus array0, shown as "0"
            // when the target is lower or array1 is null. Example: array0[i]=120 and array1[i]=150
            // give a current of "120" and a delta of "30".
            Data.CombatPropertyNameTemplate nameTemp = null;
            int value0 = 0, value1 = 0;
            int propertyLength = 0;

            if (array0 != null)
                propertyLength = array0.Length;
            if (array1 != null && propertyLength == 0)
                propertyLength = array1.Length;

            for (ushort i = 0; i < propertyLength; ++i)
            {
                if (Data.CombatTemplate.IsIgnoreProperty(itemType, i))
                    continue;

                value0 = value1 = 0;
                if (array0 != null && i < array0.Length)
                    value0 = array0[i];
                if (array1 != null && i < array1.Length)
                    value1 = array1[i];

                if (value0 == 0 && value1 == 0)
                    continue;

                nameTemp = Data.CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemp == null)
                    continue;

                UI.WingPropertyListItemData itemData = Engine.Pool.SimplePool<UI.WingPropertyListItemData>.FromPool();
                itemData.propertyIndex = i;
                itemData.propertyName = nameTemp.FixedName;
                // A percent-encoded current value loses its offset and is formatted with
                // PERCENT_FORMAT. For example, COMBAT_PERCENT_START+8 is shown as 8 in that
                // format. The un-offset value0 is then reused in the delta comparison below.
                if (value0 >= Data.GlobalValueData.COMBAT_PERCENT_START)
                {
                    value0 -= Data.GlobalValueData.COMBAT_PERCENT_START;
                    itemData.curProperty = string.Format(Data.GlobalStringData.PERCENT_FORMAT, value0);
                }
                else
                {
                    itemData.curProperty = string.Format("{0}", value0);
                }

                if (array1 != null)
                {
                    if (i < array1.Length)
                    {
                        value1 = array1[i];
                        // A percent-encoded target loses its offset before it is compared with
                        // value0. If value0 was also a percent, it already lost its offset above.
                        // If value0 was flat, it is compared as it is.
                        if (value1 >= Data.GlobalValueData.COMBAT_PERCENT_START)
                        {
                            value1 -= Data.GlobalValueData.COMBAT_PERCENT_START;
                            if (value1 >= value0)
                            {
                                itemData.deltalProperty = string.Format(Data.GlobalStringData.PERCENT_FORMAT, (value1 - value0));
                            }
                            else
                            {
                                itemData.deltalProperty = "0";
                            }
                        }
                        else if (value1 >= value0)
                        {
                            itemData.deltalProperty = string.Format("{0}", (value1 - value0));
                        }
                        else
                        {
                            itemData.deltalProperty = "0";
                        }
                    }
                }
                else
                {
                    itemData.deltalProperty = "0";
                }

                listener.AddProperty(itemData);
            }
        }
        //------------------------------------------------------------------------
        public static void UpdatePropertyList(ushort itemType, UI.IPropertyPageListener listener, Data.CombatTemplate combatTemp0, Data.CombatTemplate combatTemp1)
        {
            // Either template may be null, but not both. A missing first template makes every
            // current value "0", and a missing second template makes every delta "0".
            if ((combatTemp0 == null && combatTemp1 == null) || listener == null)
                return;

            int[] array0 = null, array1 = null;
            if (combatTemp0 != null)
                array0 = combatTemp0.data;
            if (combatTemp1 != null)
                array1 = combatTemp1.data;

            UpdateProperty(itemType, listener, array0, array1);
        }

        //------------------------------------------------------------------------
        // 根据战斗增长系数和装备的属性计算总的战斗力
        public static uint GetCombatValueByCombatTemplate(Data.CombatTemplate combatTemplate)
        {
            if (combatTemplate == null)
                return 0;
            // Scoring is delegated to CombatValueManager using the template's raw data array. A
            // null template scores 0.
            return World.CombatValueManager.CalPropertyCombatValue(combatTemplate.data);
        }

        //------------------------------------------------------------------------
        public static int[] GetPetProperty(World.PetInst pet)
        {
            // Returns m_PropertyArray itself, not a copy. It is zeroed first. If the pet has no
            // template, the zeros come back unscaled. If only the combat template is missing,
            // scaling still runs over the zeros.
            for (int i = 0; i < 35; ++i)
            {
                m_PropertyArray[i] = 0;
            }

            Data.PetTemplate petTemplate = pet.GetPetTemplate();
            if (petTemplate == null)
                return m_PropertyArray;

            Data.CombatTemplate combatTemplate = Data.CombatTemplateData.Instance().GetCombatTemplate((ushort)Data.CombatType.PET_TYPE, petTemplate.CombatID, 0);
            if (combatTemplate != null)
            {
                int[] petPropertyArray = combatTemplate.data;
                for (int i = 0; i < 35; ++i)
                {
                    m_PropertyArray[i] = petPropertyArray[i];
                }
            }
            // Scales the copied base values in place through CombatValueManager, passing the pet's
            // level and growth rate.
            CalculatePetProperty(m_PropertyArray, pet.Level, pet.GetGrowthRate());
            return m_PropertyArray;
        }

        /// <summary>
        /// Shows a pet's properties before and after a change. combatTemplate is scaled with
        /// lastQuality and lastLevel to fill the current column. deltaCombatTemplate is scaled with
        /// curQuality and curLevel to fill the target column. The two-column builder then works out
        /// the deltas. Without a delta template every delta reads "0", and curQuality and curLevel
        /// go unused.
        /// </summary>
        public static void UpdatePetDetalProperty(ushort itemType, ushort lastQuality, ushort curQuality, ushort lastLevel, ushort curLevel, UI.IPropertyPageListener listener,
            Data.CombatTemplate combatTemplate, Data.CombatTemplate deltaCombatTemplate)
        {
            if ((combatTemplate == null && deltaCombatTemplate == null) || listener == null)
                return;

            // 清零
            for (int i = 0; i < 35; ++i)
            {
                m_PropertyArray[i] = 0;
                m_DeltaPropertyArray[i] = 0;
            }

            int[] array0 = null, array1 = null;
            if (combatTemplate != null)
            {
                array0 = combatTemplate.data;
                for (int i = 0; i < 35; ++i)
                {
                    m_PropertyArray[i] = array0[i];
                }
            }
            if (deltaCombatTemplate != null)
            {
                array1 = deltaCombatTemplate.data;
                for (int i = 0; i < 35; ++i)
                {
                    m_DeltaPropertyArray[i] = array1[i];
                }
            }
            CalculatePetProperty(m_PropertyArray, lastQuality, lastLevel);
            if (deltaCombatTemplate != null)
            {
                CalculatePetProperty(m_DeltaPropertyArray, curQuality, curLevel);
                UpdateProperty(itemType, listener, m_PropertyArray, m_DeltaPropertyArray);
            }
            else
            {
                UpdateProperty(itemType, listener, m_PropertyArray, null);
            }
        }

        /// <summary>
        /// Three-buffer comparison. preProperty, scaled by lastQuality, fills the current column.
        /// postProperty, scaled by curQuality, and deltaProperty, scaled by deltaQuality, feed the
        /// delta, which the private overload computes as the deltaProperty value minus the
        /// postProperty value. All three buffers use curLevel. deltaProperty may be null, which
        /// leaves its buffer at zero.
        /// </summary>
        public static void UpdateDeltaProperty(ushort itemType, ushort lastQuality, ushort curQuality, ushort deltaQuality, ushort curLevel,
            UI.IPropertyPageListener listener, Data.CombatTemplate preProperty, Data.CombatTemplate postProperty, Data.CombatTemplate deltaProperty)
        {
            if (listener == null || preProperty == null || postProperty == null)
            {
                Module.Log.Error("CombatPropertyHelper.UpdateDeltaProperty error");
                return;
            }

            // 清零
            for (int i = 0; i < 35; ++i)
            {
                m_PropertyArray[i] = 0;
                m_DeltaPropertyArray[i] = 0;
                m_TempPropertyArray[i] = 0;
            }

            AssignPropertyHelper(m_PropertyArray, preProperty);
            AssignPropertyHelper(m_DeltaPropertyArray, postProperty);
            AssignPropertyHelper(m_TempPropertyArray, deltaProperty);
            CalculatePetProperty(m_PropertyArray, lastQuality, curLevel);
            CalculatePetProperty(m_DeltaPropertyArray, curQuality, curLevel);
            CalculatePetProperty(m_TempPropertyArray, deltaQuality, curLevel);
            UpdateDeltaProperty(itemType, listener, m_PropertyArray, m_DeltaPropertyArray, m_TempPropertyArray);
        }

        /// <summary>
        /// Overwrites the first 35 slots. A null template leaves the array exactly as the caller
        /// cleared it, and nothing is logged.
        /// </summary>
        private static void AssignPropertyHelper(int[] rsultArray, Data.CombatTemplate combatTemplate)
        {
            if (combatTemplate == null)
                return;
            int[] dataArray = combatTemplate.data;
            for (int i = 0; i < 35; ++i)
            {
                rsultArray[i] = dataArray[i];
            }
        }

        /// <summary>
        /// Checks for the 35-slot length before handing the array to CombatValueManager, which
        /// changes it in place. A null array is ignored without a log.
        /// </summary>
        static private void CalculatePetProperty(int[] array, ushort quality, ushort level)
        {
            if (array == null)
                return;
            if (array.Length != 35)
            {
                Module.Log.Error("CombatPropertyHelper.CalculatePetProperty invalid length:" + array.Length);
                return;
            }

            World.CombatValueManager.CalculatePetProperty(array, quality, level);
        }

        /// <summary>
        /// array0 fills the current column. The delta column is array2's value minus array1's
        /// value, shown as "0" when array2 is smaller.
        /// </summary>
        private static void UpdateDeltaProperty(ushort itemType, UI.IPropertyPageListener listener, int[] array0, int[] array1, int[] array2)
        {
            // array2 may be null, in which case every delta reads "0". A slot still gets a row
            // when it is nonzero in any of the three arrays, so a value that exists only in the
            // post or delta buffer shows with a current value of "0".
            if (array1 == null || listener == null || array0 == null)
            {
                Module.Log.Error("CombatPropertyHelper.UpdateReincarnateProperty no pre property");
                return;
            }

            Data.CombatPropertyNameTemplate nameTemp = null;
            int preValue = 0, curValue = 0, deltaValue = 0;
            int propertyLength = 0;

            if (array0 != null)
                propertyLength = array0.Length;
            if (array1 != null && propertyLength == 0)
                propertyLength = array1.Length;
            if (array2 != null && propertyLength == 0)
                propertyLength = array2.Length;

            for (ushort i = 0; i < propertyLength; ++i)
            {
                if (Data.CombatTemplate.IsIgnoreProperty(itemType, i))
                    continue;

                preValue = curValue = deltaValue = 0;
                if (array0 != null && i < array0.Length)
                    preValue = array0[i];
                if (array1 != null && i < array1.Length)
                    curValue = array1[i];
                if (array2 != null && i < array2.Length)
                    deltaValue = array2[i];

                if (preValue == 0 && curValue == 0 && deltaValue == 0)
                    continue;

                nameTemp = Data.CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemp == null)
                    continue;

                UI.WingPropertyListItemData itemData = Engine.Pool.SimplePool<UI.WingPropertyListItemData>.FromPool();
                itemData.propertyIndex = i;
                itemData.propertyName = nameTemp.FixedName;
                if (preValue >= Data.GlobalValueData.COMBAT_PERCENT_START)
                {
                    preValue -= Data.GlobalValueData.COMBAT_PERCENT_START;
                    itemData.curProperty = string.Format(Data.GlobalStringData.PERCENT_FORMAT, preValue);
                }
                else
                {
                    itemData.curProperty = string.Format("{0}", preValue);
                }

                if (array2 != null)
                {
                    if (i < array2.Length)
                    {
                        deltaValue = array2[i];
                        // When the delta-source value is percent-encoded, the offset is removed
                        // from both sides before subtracting. With S meaning COMBAT_PERCENT_START,
                        // a delta source of S+12 against a curValue of S+5 gives 7 in
                        // PERCENT_FORMAT.
                        if (deltaValue >= Data.GlobalValueData.COMBAT_PERCENT_START)
                        {
                            deltaValue -= Data.GlobalValueData.COMBAT_PERCENT_START;
                            if (curValue >= Data.GlobalValueData.COMBAT_PERCENT_START)
                                curValue -= Data.GlobalValueData.COMBAT_PERCENT_START;
                            if (deltaValue >= curValue)
                            {
                                itemData.deltalProperty = string.Format(Data.GlobalStringData.PERCENT_FORMAT, (deltaValue - curValue));
                            }
                            else
                            {
                                itemData.deltalProperty = "0";
                            }
                        }
                        else if (deltaValue >= curValue)
                        {
                            itemData.deltalProperty = string.Format("{0}", (deltaValue - curValue));
                        }
                        else
                        {
                            itemData.deltalProperty = "0";
                        }
                    }
                }
                else
                {
                    itemData.deltalProperty = "0";
                }
                listener.AddProperty(itemData);
            }
        }

        /// <summary>
        /// Zeros the first 35 slots of the given buffer.
        /// </summary>
        private static void ClearArray(int[] tempArray)
        {
            for (int i = 0; i < 35; i++)
            {
                tempArray[i] = 0;
            }
        }

        /// <summary>
        /// Always zeros the array first. For a null template, or one whose data length differs from
        /// the array's, it logs an error and leaves the array cleared. Otherwise it copies all 35
        /// slots.
        /// </summary>
        private static void AssignProperty(Data.CombatTemplate temp, int[] array)
        {
            ClearArray(array);

            if (temp == null || array == null || temp.data == null || temp.data.Length != array.Length)
            {
                Module.Log.Error("CombatPropertyHelper.AssignPropertyHelper invalid param");
                return;
            }

            int[] dataArray = temp.data;
            for (int i = 0; i < 35; i++)
            {
                array[i] = dataArray[i];
            }
        }

        private static string GetPropertyString(ushort itemType, int[] array0, int[] array1 = null, 
            string color0 = null, string color1 = null, uint type = PROPERTY_ALL)
        {
            // Empties the shared builder. A null array0 therefore returns an empty string.
            SB.Remove(0, SB.Length);
            if (array0 == null)
                return SB.ToString();

            Data.CombatPropertyNameTemplate nameTemp;
            string str1;
            string str2;
            int combatData1;
            int combatData2;
            bool is_percent1 = false;
            bool is_percent2 = false;
            string fmt = string.Empty;
            // Writes one text line per shown slot. Each line holds the property's PerName and
            // array0's value in COMBAT_PROPERTY_FORMAT or COMBAT_PROPERTY_PERCENT, optionally
            // colored with color0. When array1's value is positive, it is appended in an APPEND
            // format and optionally colored with color1.
            for (int i = 0; i < 35; i++)
            {
                if (Data.CombatTemplate.IsIgnoreProperty(itemType, i))
                    continue;
                if (i >= array0.Length || i >= array1.Length)
                {
                    Module.Log.Error("CombatPropertyHelper.AppendProperty index out of range:" + i);
                    continue;
                }

                combatData1 = array0[i];
                combatData2 = array1[i];

                GetCombatProperty(combatData1, out is_percent1, out combatData1);
                GetCombatProperty(combatData2, out is_percent2, out combatData2);
                // The zero test comes after the offset is removed, so an entry equal to exactly
                // COMBAT_PERCENT_START, which is 0%, is skipped along with flat zeros.
                if (combatData1 == 0)
                    continue;

                nameTemp = Data.CombatPropertyNameData.Instance().GetCombatPropertyName(i);
                if (nameTemp == null)
                    continue;
                // The type mask filters on the main value's kind. A percent entry needs
                // PROPERTY_PERCENT and a flat entry needs PROPERTY_NORMAL, or the whole line is
                // dropped.
                if (is_percent1)
                {
                    if (BitHelper.CheckBit(type, PROPERTY_PERCENT) == 0)
                        continue;
                    combatData1 = Mathf.FloorToInt(combatData1);
                    str1 = string.Format("{0}", combatData1);
                    if (!string.IsNullOrEmpty(color0))
                    {
                        str1 = Data.GlobalStringData.FormatColorText(str1, color0);
                    }
                    str1 = string.Format(Data.GlobalStringData.COMBAT_PROPERTY_PERCENT, nameTemp.PerName, str1);
                }
                else
                {
                    if (BitHelper.CheckBit(type, PROPERTY_NORMAL) == 0)
                        continue;
                    str1 = string.Format("{0}", combatData1);
                    if (!string.IsNullOrEmpty(color0))
                    {
                        str1 = Data.GlobalStringData.FormatColorText(str1, color0);
                    }
                    str1 = string.Format(Data.GlobalStringData.COMBAT_PROPERTY_FORMAT, nameTemp.PerName, str1);
                }

                // The appended value appears only when it is positive after its offset is removed.
                // Its own percent flag chooses between the percent and value append formats,
                // independently of the main value's kind.
                if (combatData2 > 0)
                {
                    if (is_percent2)
                    {
                        combatData2 = Mathf.FloorToInt(combatData2);
                        fmt = Data.GlobalStringData.APPEND_PERCENT_FORMAT;
                    }
                    else
                    {
                        fmt = Data.GlobalStringData.APPEND_VALUE_FORMAT;
                    }
                    str2 = string.Format("{0}", combatData2);
                    str2 = string.Format(fmt, str2);
                    if (!string.IsNullOrEmpty(color1))
                    {
                        str2 = Data.GlobalStringData.FormatColorText(str2, color1);
                    }
                    str1 = string.Format("{0}{1}", str1, str2);
                }
                SB.AppendLine(str1);
            }
            return SB.ToString();
        }

        public static string GetPropertyString(ushort itemType, Data.CombatTemplate combatTemp0, Data.CombatTemplate combatTemp1, 
            string color0 = null, string color1 = null, uint type = PROPERTY_ALL)
        {
            // Each template is copied into a shared buffer, with a logged error and zeros for a
            // null template. The first template becomes the main value and the second the appended
            // extra.
            AssignProperty(combatTemp0, m_PropertyArray);
            AssignProperty(combatTemp1, m_DeltaPropertyArray);

            return GetPropertyString(itemType, m_PropertyArray, m_DeltaPropertyArray, color0, color1, type);
        }

        public static string GetPropertyString(ushort itemType, Data.CombatTemplate combatTemp0, Data.CombatTemplate combatTemp1, Data.CombatTemplate combatTemp2, string color0 = null, string color1 = null, uint type = PROPERTY_ALL)
        {
            // The main value is the sum of the first two templates and the extra is the third.
            // Null templates are skipped without a log, so their buffers stay zero.
            ClearArray(m_PropertyArray);
            ClearArray(m_DeltaPropertyArray);
            ClearArray(m_TempPropertyArray);

            if (combatTemp0 != null)
                AssignProperty(combatTemp0, m_PropertyArray);
            if (combatTemp1 != null)
                AssignProperty(combatTemp1, m_DeltaPropertyArray);
            if (combatTemp2 != null)
                AssignProperty(combatTemp2, m_TempPropertyArray);

            // Percent-encoded entries are summed so the sum keeps a single
            // COMBAT_PERCENT_START offset.
            for (int i = 0; i < 35; ++i)
            {
                // With S meaning COMBAT_PERCENT_START, S+5 plus S+3 gives S+8, which prints as 8%.
                // Flat 20 plus flat 30 gives 50. When one side is percent and the other flat, they
                // are added raw.
                if (m_PropertyArray[i] >= Data.GlobalValueData.COMBAT_PERCENT_START && m_DeltaPropertyArray[i] >= Data.GlobalValueData.COMBAT_PERCENT_START)
                    m_PropertyArray[i] -= Data.GlobalValueData.COMBAT_PERCENT_START;
                m_PropertyArray[i] += m_DeltaPropertyArray[i];
            }

            return GetPropertyString(itemType, m_PropertyArray, m_TempPropertyArray, color0, color1, type);
        }

        /// <summary>
        /// Decodes one stored value. At or above COMBAT_PERCENT_START it is a percentage, returned
        /// with the offset removed. Below that it is a flat value, returned unchanged.
        /// </summary>
        public static void GetCombatProperty(int value, out bool is_percent, out int proper_value)
        {
            is_percent = false;
            proper_value = value;
            if (value >= Data.GlobalValueData.COMBAT_PERCENT_START)
            {
                is_percent = true;
                proper_value = value - Data.GlobalValueData.COMBAT_PERCENT_START;
            }
        }
    }
}
