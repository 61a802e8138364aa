/*
 * Caches one combat value per source. A subclass fills a shared 35-slot property array in
 * PrepareCombatProperty, and UpdateCombatValue converts that array with
 * CombatValueManager.CalPropertyCombatValue. The value is recomputed only while IsChanged is set,
 * and GetCombatValue clears the flag afterwards. Visibility and the maximum value come from a
 * RoleImproveTemplate that is looked up once and then cached until SetRoleLevelChange(true) marks
 * it stale.
 */
using Data;
using World;
using AoI = World.AoI;
namespace Game.GameLogic
{
    public abstract class CombatValueCoreBase
    {
        private bool mIsChanged = false;
        /// <summary>
        /// Protected so that subclasses which replace UpdateCombatValue can write the value
        /// directly.
        /// </summary>
        protected uint _combatValue = 0;
        private ushort _roleLevel = 0;
        private ushort _roleJob = 0;
        private RoleImproveTemplate mImproveTemplate = null;
        protected abstract void PrepareCombatProperty();

        /// <summary>
        /// Every int[] passed to AppendProperty must have exactly this length, and a
        /// CombatTemplate's data is read for this many entries.
        /// </summary>
        protected int[] _allProperty = new int[35];
        bool mBshow = true;
        bool mCheck = true;
        bool mCheckLevel = true;
        public CombatValueCoreBase(ushort roleLevel, ushort job)
        {
            _roleLevel = roleLevel;
            _roleJob = job;
        }
        public bool IsChanged
        {
            set { mIsChanged = value; }
            get { return mIsChanged; }
        }
        public uint GetCombatValue()
        {
            if (mIsChanged)
            {
                UpdateCombatValue();
                mIsChanged = false;
            }
            return _combatValue;
        }
        protected virtual void UpdateCombatValue()
        {
            // The reset runs before the fill; without it, values from the previous pass would be
            // added a second time.
            _combatValue = 0;
            ResetAllProperty();
            PrepareCombatProperty();
            _combatValue = CombatValueManager.CalPropertyCombatValue(_allProperty);
        }
        protected void ResetAllProperty()
        {
            for (int i = 0; i < _allProperty.Length; i++)
            {
                _allProperty[i] = 0;
            }
        }
        protected void AppendProperty(int[] propertyData)
        {
            // A null or wrongly sized array is logged and ignored, and the slots keep what was
            // gathered so far.
            if (null == propertyData || propertyData.Length != _allProperty.Length)
            {
                Module.Log.Error("CombatValueCoreBase.AppendProperty invalid length");
                return;
            }
            for (int i = 0; i < _allProperty.Length; i++)
            {
                _allProperty[i] += propertyData[i];
            }
        }
        /// <summary>
        /// 添加其他培养战力
        /// </summary>
        protected void AppendProperty(CombatTemplate combatTemplate)
        {
            if (null == combatTemplate)
            {
                Module.Log.Error("CombatValueCoreBase.AppendProperty null combatTemplate");
                return;
            }

            int[] data = combatTemplate.data;
            int value = 0;
            for (int i = 0; i < _allProperty.Length; i++)
            {
                value = data[i];
                // An entry at or above COMBAT_PERCENT_START multiplies the total already gathered
                // in that slot, so templates appended earlier are scaled and later ones are not.
                // For example, an entry of COMBAT_PERCENT_START + 150 turns a slot of 200 into
                // 300, and the int cast truncates the float product.
                if (value >= GlobalValueData.COMBAT_PERCENT_START)
                {
                    value -= GlobalValueData.COMBAT_PERCENT_START;
                    _allProperty[i] = (int)(_allProperty[i] * (value / (float)100));
                }
                else
                {
                    _allProperty[i] += value;
                }
            }
        }
        public bool IsShow()
        {
            // mCheck stays true until SetShowChange(false) is called, so until then visibility is
            // looked up again on each call; after that the cached mBshow is returned.
            if(mCheck)
            {
                GetRoleImproveTemplate();
                mBshow = RoleImproveLogic.CanShowTemplate(mImproveTemplate);
            }
            return mBshow;
        }
        public uint GetMaxCombatValue()
        {
            GetRoleImproveTemplate();
            if (mImproveTemplate == null)
            {
                return 0;
            }
            return mImproveTemplate.MaxCombatValue;
        }
        public RoleImproveTemplate GetRoleImproveTemplate()
        {
            if(mCheckLevel)
            {
                mCheckLevel = false;
                // The lookup combines the level and job given at construction with the main
                // player's current level. The result is cached even when it is null.
                mImproveTemplate = RoleImproveData.Instance().GetRoleImproveTemplate(_roleLevel, _roleJob, AoI.MainPlayer.Instance().GetLevel(), false);            
            }
            return mImproveTemplate;
        }
        public void SetShowChange(bool bchange)
        {
            mCheck = bchange;
        }
        public void SetRoleLevelChange(bool change)
        {
            mCheckLevel = change;
        }
    }
}
