/*
 * Runs the pet soul upgrade screen. It tracks which of the selected pet's five soul slots is
 * chosen and fills a PetSoulPage with one entry per slot. When the pet or soul selection changes,
 * it refreshes the name, icon, property deltas, cost and level requirement. An upgrade sends a
 * raise-soul request to the server, and a finished auto-buy sends that same request again.
 * SetPetSoulPage should supply the page before OnEnter runs, because OnEnter builds the slot list
 * and selects slot 0 on that page.
 */
using Game.UI;
using Engine.Singleton;
using Engine.Utility;
using Data;
using Engine;
using World;

namespace Game.GameLogic
{
    public class PetRemakeSoul : PetRemakeProperty, IAutoBuyListener, ICantProductHandleListener
    {
        PetSoulPage _Page;
        bool _AddSoulList;
        /// <summary>
        /// Every constructor call overwrites this, so Instance returns the most recently
        /// constructed object and creates one only if none exists yet.
        /// </summary>
        static PetRemakeSoul _Instance;
        /// <summary>
        /// A value of -1 means no soul is selected, and GetSelectSoulInst then returns null, so
        /// every dependent refresh skips its soul-specific part.
        /// </summary>
        int _CurSoulIndex = -1;

        #region new method

        public PetRemakeSoul() 
        {
            _Instance = this;
        }

        public static PetRemakeSoul Instance()
        {
            return _Instance ?? ( _Instance = new PetRemakeSoul() );
        }

        #endregion

        public override void OnEnter()
        {
            base.OnEnter();

            SelectFirstPet();

            InitSoulList();

            UpdatePetSoulInfo();

            // 选择第一个属紫晶
            InitSelSoul();
        }

        void UpdatePetSoulInfo()
        {
            PetInst pi = GetSelectPetInst();
            if( pi == null )
            {
                return;
            }

            // A null soul at any of the five slots is skipped, so that slot's page entry keeps
            // whatever it showed before.
            for( int i = 0; i < 5; i++ )
            {
                PetSoulInst psi = pi.GetSoulInst( i );
                if( psi == null )
                {
                    continue;
                }

                UpdateOneSoul( i, psi );
            }
        }

        public void UpdateOneSoul( int index, PetSoulInst psi )
        {
            SimpleListItemData sd = Engine.Pool.SimplePool<SimpleListItemData>.FromPool();
            // The item key is the slot index, which is the same key InitSoulList gave each entry,
            // so the page can find the entry to update.
            sd.itemKey = index;
            sd.icon = GlobalStringData.PET_SOUL_ICON[index];
            // The red marker appears only when the soul reports that it can level up.
            sd.showRedPoint = psi.GetCanLevelUp();
            _Page.UpdateSoul( sd );
        }

        protected override void UpdateSelPetInfo()
        {
            base.UpdateSelPetInfo();
            UpdateSoulInfo();
        }

        void InitSoulList()
        {
            if( _AddSoulList )
            {
                return;
            }

            // The flag is set before the IsCurLogic check, so if this logic is not current the
            // list is left unbuilt until SetPetSoulPage(null) clears the flag.
            _AddSoulList = true;

            if( !IsCurLogic() )
            {
                return;
            }

            _Page.RemoveAllSoul();
            for( int i = 0; i < 5; i++ )
            {
                SimpleListItemData sd = Engine.Pool.SimplePool<SimpleListItemData>.FromPool();
                sd.itemKey = i;
                sd.icon = GlobalStringData.PET_SOUL_ICON[i];
                _Page.AddSoul( sd );
            }
        }

        void InitSelSoul()
        {
            if( _Page == null )
            {
                return;
            }

            // Slot 0 is marked both on the page and in _CurSoulIndex; SetSelectSoul then runs
            // UpdateSoulInfo for it.
            _Page.SetSelSoul( 0 );
            SetSelectSoul( 0 );
        }

        public void SetSelectSoul( int index )
        {
            _CurSoulIndex = index;

            UpdateSoulInfo();
        }

        public void SetPetSoulPage( PetSoulPage page )
        {
            _Page = page;

            SetPropertyPage( page );

            SetPage( page );

            // Clearing the page resets the flag so that the next page assigned gets its five
            // entries rebuilt.
            if( _Page == null )
            {
                _AddSoulList = false;
            }
        }

        protected override void PostUpdateSelPetInfo()
        {
            base.PostUpdateSelPetInfo();
            InitSelSoul();
        }

        /// <summary>
        /// Unlike SetSelectSoul, this only stores the index and does not refresh the page.
        /// </summary>
        public void SetSelSoulIndex( int index )
        {
            _CurSoulIndex = index;
        }

        void UpdateSoulInfo()
        {
            PetInst pi = GetSelectPetInst();

            // The property delta, cost and level requirement are updated even when no pet or soul
            // is selected; only the name and icon below need all three to be non-null.
            UpdateDeltaPetProperty( pi );

            UpdateRemakeConsume();

            UpdateRequireLevel();

            PetSoulInst psi = GetSelectSoulInst();
            if( pi != null && psi != null && _Page != null )
            {
                // The displayed name is the slot's soul name combined with its current level
                // through the shared combat-property format.
                string name = string.Format( GlobalStringData.COMBAT_PROPERTY_FORMAT, GlobalStringData.PET_SOUL_NAME[ psi.soulIndex ], psi.level );

                _Page.SetSoulName( name );
                _Page.SetSoulIcon( GlobalStringData.PET_SOUL_ICON[ psi.soulIndex ] );
            }
        }

        protected override void UpdateRequireLevel()
        {
            // 所需等级
            UpdateRequirePetLevel();
        }

        #region override interface

        protected override IProductTemplateListener GetProductTemplate()
        {
            PetSoulInst psi = GetSelectSoulInst();
            if( psi == null )
            {
                return null;
            }

            return PetRemakeHelper.GetPetSoulProductTemplate( psi );
        }

        PetSoulInst GetSelectSoulInst()
        {
            PetInst pi = GetSelectPetInst();
            if( pi == null )
            {
                return null;
            }

            if( _CurSoulIndex == -1 )
            {
                return null;
            }

            return pi.GetSoulInst( _CurSoulIndex );
        }

        protected override CombatTemplate GetCurCombatTemplate()
        {
            return InternalGetCombatTemplate( false );
        }

        CombatTemplate InternalGetCombatTemplate( bool isNext )
        {
            PetInst pi = GetSelectPetInst();
            if( pi == null )
            {
                return null;
            }

            PetSoulInst psi = GetSelectSoulInst();
            if( psi == null )
            {
                return null;
            }

            // A soul at max level has no next level, so the next-level template is null while the
            // current one is still returned.
            if( isNext && PetLogic.IsMaxSoul( psi ) )
            {
                // 满级
                return null;
            }

            // Soul types in data are 1-based: a soulIndex of 0 looks up type 1, and 4 looks up
            // type 5.
            PetSoulTemplate pst = PetSoulData.Instance().GetSoulTemplate( pi.PetTemplateID, ( ushort ) ( 1 + psi.soulIndex ), true );
            if( pst == null )
            {
                return null;
            }

            ushort level = psi.level;
            if( isNext )
            {
                // For the next-level preview the same combat ID is looked up one level higher; for
                // example, a level-3 soul previews level 4.
                level++;
            }

            return CombatTemplateData.Instance().GetCombatTemplate( TELNERIO.Common.CombatDataDef.CombatType.PET_SOUL, pst.CombatID, level, true );
        }

        protected override CombatTemplate GetNextCombatTemplate()
        {
            return InternalGetCombatTemplate( true );
        }

        public override void OnTriggerRemake()
        {
            PetInst selPetInst = GetSelectPetInst();
            PetSoulInst psi = GetSelectSoulInst();
            if( psi == null || selPetInst == null )
            {
                return;
            }

            // The local check runs only when the debug client-precheck setting is on, and this
            // object is passed as the listener for cases where the upgrade can't be made.
            if( DebugLogic.Instance().GetClientPreCheck() && !PetRemakeLogic.Instance()._CanLevelUpSoul( selPetInst, psi, true, null, this ) )
            {
                return;
            }

            TELNERIO.Proto.C2SS_Pet.RequestPetRaiseSoul notify = new TELNERIO.Proto.C2SS_Pet.RequestPetRaiseSoul();

            notify.pet_id = selPetInst.PetInstID;
            // The server expects the same 1-based soul type used for the template lookup.
            notify.pet_soul_type = ( ushort ) ( 1 + psi.soulIndex );

            CommManager.Instance().Send( notify );
        }

        public void OnBuyFinish()
        {
            OnTriggerRemake();
        }

        public override void OnPetSoulLevelChange( World.PetInst petInst, int soulIndex )
        {
            base.OnPetSoulLevelChange( petInst, soulIndex );

            // The pet info is refreshed only when the soul whose level changed is the one
            // currently selected.
            if( _CurSoulIndex == soulIndex )
            {
                UpdateSelPetInfo();
            }
        }

        public bool HandleCantProductCause( uint ret )
        {
            // Only the highest-level bit gets special handling here; it shows system info 9127
            // with the 1-based soul number and returns false, and every other cause returns true.
            if( BitHelper.CheckBit( ret, ( uint ) ErrorType.ERROR_HIGHEST_LEVEL ) > 0 )
            {
                // 满级
                PetSoulInst soulInst = GetSelectSoulInst();
                if( soulInst == null )
                {
                    return true;
                }

                SystemInfoArgs infoArgs = new SystemInfoArgs( 1 );
                infoArgs.SetValue( 0, soulInst.soulIndex + 1 );
                SystemInfoManager.Instance().ShowSystemInfo( 9127, infoArgs, null, null );
                return false;
            }

            return true;
        }
        #endregion
    }
}
