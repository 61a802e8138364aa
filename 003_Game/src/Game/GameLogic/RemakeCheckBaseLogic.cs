/*
 * Keeps per-page "can remake" and "changed" flags for a family of logic subclasses and refreshes
 * them during the frame update. Each instance adds itself to a shared static list in its
 * constructor, so the static Notify methods fan bag, level and money events out to every instance,
 * which only raise refresh flags. Subclasses must call SetPageCount before any page flag is
 * stored, mark pages changed, and use CheckRemakeChange to recompute one page. Update runs
 * RefreshRemakeImpl when any page is marked, clears every mark, then refreshes the subclass's
 * system button.
 */
using System.Collections.Generic;
using Game.UI;
using World;

namespace Game.GameLogic
{
    public abstract class RemakeCheckBaseLogic : LogicBase
    {
        /// <summary>
        /// Both delegates are passed to CheckRemakeChange: the refresh one returns whether the page
        /// can be remade, and the red-point one whether its badge shows.
        /// </summary>
        protected delegate bool RedPointDelegate();
        protected delegate bool RefreshDelegate();
        /// <summary>
        /// Shared by every subclass instance, and nothing in this class removes entries, so each
        /// constructed instance keeps receiving every notification.
        /// </summary>
        private static List<RemakeCheckBaseLogic> _impls = new List<RemakeCheckBaseLogic>();
        protected static void AddRemakeLogic(RemakeCheckBaseLogic impl)
        {
            // A repeated registration is ignored, so an instance is notified once per event.
            if (_impls.IndexOf(impl) >= 0)
            {
                return;
            }
            _impls.Add(impl);
        }
        public static void NotifyBagItemChange()
        {
            foreach (RemakeCheckBaseLogic impl in _impls)
            {
                impl.OnBagItemChange();
            }
        }

        public static void NotifyRoleLevelChange()
        {
            foreach (RemakeCheckBaseLogic impl in _impls)
            {
                impl.OnRoleLevelChange();
            }
        }

        public static void NotifyMoneyChange()
        {
            foreach (RemakeCheckBaseLogic impl in _impls)
            {
                impl.OnRoleMoneyChange();
            }
        }
        public RemakeCheckBaseLogic()
        {
            AddRemakeLogic(this);
        }
        public override void Clear()
        {
            base.Clear();
            // Resetting all three refresh flags to true makes the next check after a clear
            // recompute against material, money and level.
            _refreshByMaterial = true;
            _refreshByMoney = true;
            _refreshByRoleLevel = true;
        }
        protected void SetPageCount(int count)
        {
            _pageCount = count;
            _canRemake = new bool[count];
            _remakeChange = new bool[count];
        }
        protected bool HasRemakeChange()
        {
            for (int i = 0; i < _pageCount; ++i)
            {
                if (_remakeChange[i])
                {
                    return true;
                }
            }
            return false;
        }
        protected void ResetAllRemakeChange()
        {
            for (int i = 0; i < _pageCount; ++i)
            {
                _remakeChange[i] = false;
            }
        }
        protected void SetCanRemake(int index, bool value)
        {
            // Out-of-range indexes are ignored without error. With 3 pages, index 3 or -1 changes
            // nothing.
            if (index < 0 || index >= _pageCount)
            {
                return;
            }
            _canRemake[index] = value;
        }
        protected bool GetCanRemake(int index)
        {
            if (index < 0 || index >= _pageCount)
            {
                return false;
            }
            return _canRemake[index];
        }
        protected void SetRemakeChange(int index, bool value)
        {
            if (index < 0 || index >= _pageCount)
            {
                return;
            }
            _remakeChange[index] = value;
        }
        protected bool GetRemakeChange(int index)
        {
            if (index < 0 || index >= _pageCount)
            {
                return false;
            }
            return _remakeChange[index];
        }
        protected virtual bool GetCanRemakeReal(int index)
        {
            // A page counts as remakeable only when its cached flag is set and its tab is enabled.
            // Subclasses can narrow this by overriding IsTabEnable.
            return GetCanRemake(index) && IsTabEnable(index);
        }
        protected virtual bool IsTabEnable(int index)
        {
            return true;
        }
        protected void CheckRemakeChange(int index, RefreshDelegate refreshDel, RedPointDelegate redPointDel)
        {
            // Only a page marked changed is recomputed, and its mark is cleared first. The refresh
            // result is stored before redPointDel runs, so the red-point check can read the new
            // GetCanRemake value.
            if (GetRemakeChange(index))
            {
                SetRemakeChange(index, false);
                bool canRemake = refreshDel();
                SetCanRemake(index, canRemake);
                bool show = redPointDel();
                ShowRedPoint(index, show);
            }
        }
        protected abstract int GetSystemButtonID();
        protected abstract void ShowRedPoint(int pageIndex, bool show);
        public virtual void OnRoleLevelChange()
        {
            // These handlers only raise a flag. Nothing in this class reads the three flags, so
            // acting on them falls to overrides or subclass code.
            _refreshByRoleLevel = true;
        }
        public virtual void OnRoleMoneyChange()
        {
            _refreshByMoney = true;
        }
        public virtual void OnBagItemChange()
        {
            _refreshByMaterial = true;
        }
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            // PreUpdate runs before the change check, so a subclass can mark pages in the same
            // frame and have them refreshed at once.
            PreUpdate(deltaTime);
            bool changed = HasRemakeChange();
            if (changed)
            {
                // Marks are cleared after RefreshRemakeImpl returns, so any page it marks is
                // cleared as well without a refresh of its own.
                RefreshRemakeImpl();
                ResetAllRemakeChange();
            }
            if (changed)
            {
                // The system button is refreshed only on frames where some page was marked, then
                // PostUpdateSystemButton lets a subclass follow up.
                SystemButtonLogic.Instance().UpdateOneSystemButton(GetSystemButtonID());
                PostUpdateSystemButton();
            }
        }
        protected virtual void PostUpdateSystemButton()
        {
        }
        protected virtual void PreUpdate(float deltaTime)
        {
        }
        protected bool _refreshByMaterial = true;
        protected bool _refreshByMoney = true;
        protected bool _refreshByRoleLevel = true;
        protected int _pageCount;
        protected bool[] _canRemake; 
        protected bool[] _remakeChange;
        protected abstract void RefreshRemakeImpl();
    }
}
