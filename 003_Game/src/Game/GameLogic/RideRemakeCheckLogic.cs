/*
 * Works out, once per frame, whether each ride remake tab has something to do, and pushes the
 * results to tab red points and a system button. Event callbacks from the pet and ride-activation
 * managers only set dirty flags or mark a tab stale. Update turns the dirty flags into one
 * combined refresh call, rechecks only the stale tabs, and clears the marks. The constructor
 * registers this object as a listener with both managers, so their events reach it only after
 * Instance has been called.
 */
using World;
using World.Item;

namespace Game.GameLogic
{
    public class RideRemakeCheckLogic : LogicBase, IRideRemakeListener, IRideActivateListener
    {
        #region 单例
        // 局部属性
        private static RideRemakeCheckLogic s_dialogLogic = null;
        /// <summary>
        /// Lazy single instance. Creating it also registers the listeners in the constructor.
        /// </summary>
        public static RideRemakeCheckLogic Instance()
        {
            if (s_dialogLogic == null)
            {
                s_dialogLogic = new RideRemakeCheckLogic();
            }

            return s_dialogLogic;
        }
        #endregion

        /// <summary>
        /// Dirty flags are set by event callbacks and consumed, then cleared, in Update. Several
        /// events in one frame still produce one refresh.
        /// </summary>
        private bool _refreshRide = false;
        private bool _refreshMoney = false;
        private bool _refreshRoleLevel = false;
        private bool _refreshProperty = false;
        private bool _refreshActivate = false;
        private bool _refreshMaterial = false;

        /// <summary>
        /// Six slots, though Update checks only indices 0–4.
        /// </summary>
        private const int TAB_COUNT = 6;
        /// <summary>
        /// Last computed "has work" result per tab, read through GetTabCanEnable.
        /// </summary>
        private bool[] _tabCanShow = new bool[TAB_COUNT];
        /// <summary>
        /// Per-tab stale marks. RefreshTabCheck recomputes only the tabs marked here.
        /// </summary>
        private bool[] _tabCanUpdate = new bool[TAB_COUNT];


        public RideRemakeCheckLogic()
        {
            PetManager.Instance().SetRideRemakeListener(this);
            RideActivateManager.Instance().SetListener(this);
        }

        public override void Init()
        {
            base.Init();

            RideActivateManager.Instance().InitRideActivate();
        }
        public override void Clear()
        {
            base.Clear();

            // Marks state dirty so the first Update after clearing recomputes it. Every tab starts
            // hidden and stale.
            _refreshRide = true;
            _refreshMoney = true;
            _refreshRoleLevel = true;
            _refreshActivate = true;
            _refreshMaterial = true;
            for (int i = 0; i < TAB_COUNT; ++i)
            {
                _tabCanShow[i] = false;
                _tabCanUpdate[i] = true;
            }
        }

        /// <summary>
        /// True if any tab is stale. This gates both the per-tab pass and the system button update.
        /// </summary>
        private bool TabCanUpdate()
        {
            for (int i = 0; i < TAB_COUNT; ++i)
            {
                if (_tabCanUpdate[i])
                {
                    return true;
                }
            }
            return false;
        }
        private void ResetTabCanUpdate()
        {
            for (int i = 0; i < TAB_COUNT; ++i)
            {
                _tabCanUpdate[i] = false;
            }
        }
        /// <summary>
        /// Out-of-range indices are ignored by the setters, and the getters return false for them.
        /// </summary>
        private void SetTabCanShow(int index, bool canShow)
        {
            if (index < 0 || index >= TAB_COUNT)
            {
                return;
            }
            _tabCanShow[index] = canShow;
        }
        private bool GetTabCanShow(int index)
        {
            if (index < 0 || index >= TAB_COUNT)
            {
                return false;
            }
            return _tabCanShow[index];
        }
        private void SetTabCanUpdate(int index, bool canUpdate)
        {
            if (index < 0 || index >= TAB_COUNT)
            {
                return;
            }
            _tabCanUpdate[index] = canUpdate;
        }
        private bool GetTabCanUpdate(int index)
        {
            if (index < 0 || index >= TAB_COUNT)
            {
                return false;
            }
            return _tabCanUpdate[index];
        }
        /// <summary>
        /// A tab counts only if its cached check passed and RideRemakeLogic reports the tab
        /// enabled.
        /// </summary>
        private bool GetTabCanEnable(int index)
        {
            return GetTabCanShow(index) && RideRemakeLogic.Instance().IsTabEnable(index);
        }


        /**
         * 检测是否满足腾云激活
         */
        public bool GetCanRideActivate()
        {
            return GetTabCanEnable(0);
        }
        /**
         * 检测是否满足腾云飞升
         */
        public bool GetCanRideStrengthen()
        {
            return GetTabCanEnable(1);
        }
        /**
         * 检测是否满足腾云升星
         */
        public bool GetCanRideStar()
        {
            return GetTabCanEnable(2);
        }
        /**
         * 检测是否满足腾云培养
         */
        public bool GetCanRideTrain()
        {
            return GetTabCanEnable(3);
        }
        /**
         * 检测是否满足腾云进阶
         */
        public bool GetCanRideImprove()
        {
            // Always false, so tab 4's red point is never lit and it never contributes to
            // CanRemake.
            return false;
        }
        /**
         * 检测是否能腾云洗练
         */
        public bool CanRemake()
        {
            // True if any tab has work. This is the combined state behind the system button.
            return GetCanRideActivate() || GetCanRideStrengthen() || GetCanRideStar() || GetCanRideTrain() || GetCanRideImprove();
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            // Runs before the activation refresh in the same frame.
            if (_refreshMaterial)
            {
                _refreshMaterial = false;
                CheckRefreshMaterial();
            }

            // 刷新激活
            if (_refreshRide || _refreshMoney || _refreshRoleLevel || _refreshProperty)
            {
                // Flags are read before being cleared, so changes from several events in a frame
                // merge into one call.
                CheckRefreshActivate(_refreshRide, _refreshMoney, _refreshRoleLevel, _refreshProperty);
                _refreshRide = false;
                _refreshMoney = false;
                _refreshRoleLevel = false;
                _refreshProperty = false;
            }

            // 刷新活动中的所有腾云
            if (_refreshActivate)
            {
                // Separate activation refresh with a fixed parameter, independent of the combined
                // refresh above.
                RideActivateManager.Instance().RefreshRideCanActivate(4096u);
                _refreshActivate = false;
            }

            // 刷新当前页签
            bool isCanUpdate = TabCanUpdate();
            if (isCanUpdate)
            {
                // Tabs are processed in index order. Each call does work only if that tab is
                // marked stale.
                RefreshTabCheck(0, RefreshRideCanActivate, GetCanRideActivate);
                RefreshTabCheck(1, RefreshRideCanStrengthen, GetCanRideStrengthen);
                RefreshTabCheck(2, RefreshRideCanStar, GetCanRideStar);
                RefreshTabCheck(3, RefreshRideCanTrain, GetCanRideTrain);
                RefreshTabCheck(4, RefreshRideCanImprove, GetCanRideImprove);
                // Clears every mark, including tab 5, which has no check.
                ResetTabCanUpdate();
            }

            // 刷新主按钮红点
            if (isCanUpdate)
            {
                SystemButtonLogic.Instance().UpdateOneSystemButton(21);
            }
        }
   
        private delegate bool RefreshDelegate();
        private delegate bool RedPointDelegate();
        /// <summary>
        /// Unmarks the tab before recomputing, caches whether it has work, then sets its red point
        /// from the matching getter. That getter reads the cache through GetTabCanEnable, so the
        /// red point also requires RideRemakeLogic to report the tab enabled.
        /// </summary>
        private void RefreshTabCheck(int tabIndex, RefreshDelegate OnRefresh, RedPointDelegate GetRedPoint)
        {
            if (GetTabCanUpdate(tabIndex))
            {
                SetTabCanUpdate(tabIndex, false);
                bool canShow = OnRefresh();
                SetTabCanShow(tabIndex, canShow);
                bool canRed = GetRedPoint();
                RideRemakeLogic.Instance().ShowRedPoint(tabIndex, canRed);
            }
        }
        /// <summary>
        /// Only marks the tab stale. The enable value is not stored, because GetTabCanEnable asks
        /// RideRemakeLogic directly.
        /// </summary>
        public void OnTabEnable(int tabIndex, bool enable)
        {
            SetTabCanUpdate(tabIndex, true);
        }


        /// <summary>
        /// Returns at the first ride that can be activated.
        /// </summary>
        private bool RefreshRideCanActivate()
        {
            var rideActivateDic = RideActivateManager.Instance().rideActivatePools;
            foreach (var kv in rideActivateDic)
            {
                RideActivateInst rideInst = kv.Value;
                if (rideInst.GetCanActivate())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only rideable pets count, and null entries are skipped. The star and train scans below
        /// follow the same rule.
        /// </summary>
        private bool RefreshRideCanStrengthen()
        {
            var petList = PetManager.Instance().pet_inst_list;
            foreach (PetInst petInst in petList)
            {
                if (petInst == null)
                {
                    continue;
                }
                if (!petInst.CanRide())
                {
                    continue;
                }

                if (petInst.GetCanRideStrengthen())
                {
                    return true;
                }
            }
            return false;
        }

        private bool RefreshRideCanStar()
        {
            var petList = PetManager.Instance().pet_inst_list;
            foreach (PetInst petInst in petList)
            {
                if (petInst == null)
                {
                    continue;
                }
                if (!petInst.CanRide())
                {
                    continue;
                }
                if (petInst.GetCanRideStar())
                {
                    return true;
                }
            }
            return false;
        }

        private bool RefreshRideCanTrain()
        {
            var petList = PetManager.Instance().pet_inst_list;
            foreach (PetInst petInst in petList)
            {
                if (petInst == null)
                {
                    continue;
                }
                if (!petInst.CanRide())
                {
                    continue;
                }
                if (petInst.GetCanRideTrain())
                {
                    return true;
                }
            }
            return false;
        }

        private bool RefreshRideCanImprove()
        {
            // Returns false when the pet list itself is null.
            var petList = PetManager.Instance().pet_inst_list;
            if (petList == null)
            {
                return false;
            }
            foreach (PetInst petInst in petList)
            {
                if (petInst.CanRide() && petInst.GetCanRideImprove())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// These callbacks only raise flags. The work happens in the next Update.
        /// </summary>
        public void OnRoleLevelChange()
        {
            _refreshRoleLevel = true;
        }
        public void OnRoleMoneyChange()
        {
            _refreshMoney = true;
        }
        /// <summary>
        /// Bag changes affect both ride costs and the improve-material check.
        /// </summary>
        public void OnBagItemChange()
        {
            _refreshRide = true;
            _refreshMaterial = true;
        }

        /// <summary>
        /// Builds one parameter with a SetBit call per raised flag and passes the same value to
        /// both the pet refresh and the activation refresh. E.g. money and role level changing in
        /// one frame yields a single call with both bits set.
        /// </summary>
        private void CheckRefreshActivate(bool needRefreshRide, bool needRefreshMoney, bool needRefreshRoleLevel, bool needRefreshProperty)
        {
            uint refreshParam = 0;
            if (needRefreshRide)
            {
                BitHelper.SetBit(ref refreshParam, 2u);
            }
            if (needRefreshMoney)
            {
                BitHelper.SetBit(ref refreshParam, 1u);
            }
            if (needRefreshRoleLevel)
            {
                BitHelper.SetBit(ref refreshParam, 16u);
            }
            if (needRefreshProperty)
            {
                BitHelper.SetBit(ref refreshParam, 256u);
            }

            PetManager.Instance().RefreshAllRideRemake(refreshParam);

            RideActivateManager.Instance().RefreshRideCanActivate(refreshParam);
        }

        /// <summary>
        /// Stops at the first bag entry whose template is a ride-improve material. Entries without
        /// a template are skipped.
        /// </summary>
        private void CheckRefreshMaterial()
        {
            bool exist = false;
            var itemDic = BagManager.Instance().ItemCountInfo;
            foreach (var kv in itemDic)
            {
                var itemCountHelper = kv.Value;
                if (itemCountHelper.itemTemplate == null)
                {
                    continue;
                }
                if (!itemCountHelper.itemTemplate.IsRideImprove())
                {
                    continue;
                }

                exist = true;
                break;
            }

            // Every rideable pet gets the same value: true if any such material is in the bag.
            var petList = PetManager.Instance().pet_inst_list;
            foreach (PetInst petInst in petList)
            {
                if (petInst.CanRide())
                {
                    petInst.SetCanRideImproveByMaterial(exist);
                }
            }
        }


        /// <summary>
        /// Manager callbacks mark the matching tab stale (0 activate, 1 strengthen, 2 star, 3
        /// train, 4 improve) and forward the change to RideRemakeLogic.
        /// </summary>
        public void OnRideCanStrengthen(PetInst petInstance, bool canRideStrengthen)
        {
            SetTabCanUpdate(1, true);
            RideRemakeLogic.Instance().OnRideCanStrengthenChange(petInstance, canRideStrengthen);
        }
        public void OnRideCanStar(PetInst petInstance, bool canRideStar)
        {
            SetTabCanUpdate(2, true);
            RideRemakeLogic.Instance().OnRideCanStarChange(petInstance, canRideStar);
        }
        public void OnRideCanTrain(PetInst petInstance, bool canRideTrain)
        {
            SetTabCanUpdate(3, true);
            RideRemakeLogic.Instance().OnRideCanTrainChange(petInstance, canRideTrain);
        }
        public void OnRideCanImprove(PetInst petInstnace, bool canRideImprove)
        {
            SetTabCanUpdate(4, true);
            RideRemakeLogic.Instance().OnRideCanImproveChange(petInstnace, canRideImprove);
        }
        public void OnRideCanActivate(Data.PetTemplate petTemplate, bool canActivate)
        {
            SetTabCanUpdate(0, true);
            RideRemakeLogic.Instance().OnRideCanActivateChange(petTemplate, canActivate);
        }

        /// <summary>
        /// A new pet can change which rides are activatable and which pets take the material check.
        /// </summary>
        public void OnPetAdd(PetInst addPetInst)
        {
            _refreshActivate = true;
            _refreshMaterial = true;
        }
        /// <summary>
        /// Level, experience, star and strengthen changes are ignored here.
        /// </summary>
        public void OnPetLevelChange(PetInst petInst)
        { }
        public void OnPetExpChange(PetInst petInst)
        { }
        public void OnPetStarLevelChange(PetInst petInst)
        { }
        public void OnPetStrengthenLevelChange(PetInst petInst)
        { }
        /// <summary>
        /// Property and train changes both raise the same property flag.
        /// </summary>
        public void OnPetPropertyChange(PetInst petInst, ushort targetIndex, int targetValue)
        {
            _refreshProperty = true;
        }
        public void OnPetTrainPropertyChange(PetInst petInst, ushort trainIndex, int trainValue)
        {
            _refreshProperty = true;
        }
    }
}
