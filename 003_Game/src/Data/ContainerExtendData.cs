/*
 * Loads the container extension table from its CSV. Each row is keyed by packing its container
 * type into the upper 16 bits of a uint and its extension step into the lower 16.
 * GetExtendTemplate finds the row for one step. The row's GetConsume sums its two cost slots into
 * currency and bound currency.
 */
using System.Collections.Generic;
using TELNERIO.Common.ContainerDef;
using TELNERIO.Common.PublicConsumeDef;

namespace Data
{
    /// <summary>
    /// Container extension steps, keyed by container type and step (ContainerExtendCount).
    /// </summary>
    public class ContainerExtendData : DataSource
    {
        /// <summary>
        /// Created on the first Instance call and shared afterwards.
        /// </summary>
        static ContainerExtendData _instance = null;
        private Dictionary<uint, ContainerExtendTemplate> _datasheet = new Dictionary<uint, ContainerExtendTemplate>();

        public static ContainerExtendData Instance()
        {
            if (_instance == null)
            {
                _instance = new ContainerExtendData();
            }
            return _instance;
        }

        override public void LoadFile()
        {
            base.LoadFile();

            LoadFileImpl("media/Data/Container_Extend.csv");
        }

        override public void LoadData()
        {
            LoadDataSheet<uint, ContainerExtendTemplate>(_datasheet);
        }

        /// <summary>
        /// A missing step logs an error and returns null.
        /// </summary>
        public ContainerExtendTemplate GetExtendTemplate(ushort containerType, ushort extendCount)
        {
            ContainerExtendTemplate template;
            // The same CalKey that builds each row's key is used here, so a lookup matches a row
            // only when both the type and the step agree.
            _datasheet.TryGetValue(ContainerExtendTemplate.CalKey(containerType, extendCount), out template);
            if (template == null)
            {
                Module.Log.Error("ContainerExtendData.GetExtendTemplate can't find the template:" + containerType + "," + extendCount);
            }
            return template;
        }
    }

    public class ContainerExtendTemplate : ContainerExtend
    {
        public static uint CalKey(ushort containerType, ushort extendCount)
        {
            // Container type 1 at step 3 gives (1 << 16) | 3 = 65539; each part fits in 16 bits,
            // so no two pairs collide.
            return ((uint)containerType << 16) | extendCount;
        }

        public uint key
        {
            get { return CalKey(ContainerType, ContainerExtendCount); }
        }

        /// <summary>
        /// What the step costs in currency (ConsumeType.SMONEY) and bound currency
        /// (ConsumeType.BIND_SMONEY); other cost kinds are not counted.
        /// </summary>
        public void GetConsume(out int smoney, out int bindSMoney)
        {
            // Both outputs start at zero, so a step whose cost slots name neither currency reports
            // 0 and 0.
            smoney = 0;
            bindSMoney = 0;
            // Both slots are added with +=, so two slots of the same kind sum up. For example,
            // slot 1 as SMONEY 100 and slot 2 as SMONEY 50 give smoney 150, while slot 2 as
            // BIND_SMONEY 50 would give 100 and 50 instead.
            AddConsume(ExtendConsumeType1, ExtendConsumeCount1, ref smoney, ref bindSMoney);
            AddConsume(ExtendConsumeType2, ExtendConsumeCount2, ref smoney, ref bindSMoney);
        }

        private static void AddConsume(ushort type, int count, ref int smoney, ref int bindSMoney)
        {
            // A type that is neither SMONEY nor BIND_SMONEY falls through both branches and adds
            // nothing.
            if (type == ConsumeType.SMONEY)
            {
                smoney += count;
            }
            else if (type == ConsumeType.BIND_SMONEY)
            {
                bindSMoney += count;
            }
        }
    }
}
