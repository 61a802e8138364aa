/*
 * Owns the god weapon dialog and its three tab controllers, and is the client-side entry point for
 * god weapon network messages. The constructor makes it the GodWeaponManager listener and
 * subscribes each server reply and notification to a handler. Those handlers write the new state
 * into GodWeaponManager, while the On...Change methods push changes to the current tab, the main
 * player and the red points. Opening the dialog first loads the panel asset and creates the dialog
 * once; each open then binds the tab pages, picks a tab and refreshes red points. Button and list
 * events from the UI are forwarded to whichever tab is current.
 */
using UnityEngine;

namespace Game.GameLogic
{
    internal class GodWeaponLogic : LogicBase, World.IGodWeaponListener
    {
        /// <summary>
        /// Tab indices into _tabPages; the same values are passed to the dialog for tab selection
        /// and red points, and TAB_COUNT sizes the array.
        /// </summary>
        private const int TAB_INFO_PAGE = 0;
        private const int TAB_LEVEL_UP_PAGE = 1;
        private const int TAB_SPELL_PAGE = 2;
        private const int TAB_COUNT = 3; 

        /// <summary>
        /// Last aggregated red-point state, kept so the system button is refreshed only when it
        /// changes.
        /// </summary>
        private bool _bCurTabRedPoint = false;
        /// <summary>
        /// Set when the dialog opens and cleared when it closes; gates the avatar rotation in
        /// Update.
        /// </summary>
        private bool _bPanelUpdateAble = false;
        private GodWeaponCoreBase _curPage;
        private UI.GodWeaponDialog _godWeaponDialog;

        /// <summary>
        /// -1 means no tab is chosen, so the next open falls back to the info tab.
        /// </summary>
        private int _curPageId = -1;
        private GodWeaponCoreBase[] _tabPages = new GodWeaponCoreBase[TAB_COUNT];

        /// <summary>
        /// Created together with this object, so their state persists across dialog openings.
        /// </summary>
        private GodWeaponInfoLogic _infoPage = new GodWeaponInfoLogic();
        private GodWeaponLevelUpLogic _levelUpPage = new GodWeaponLevelUpLogic();
        private GodWeaponSpellLogic _spellPage = new GodWeaponSpellLogic();

        public GodWeaponLogic()
        {
            World.WorldSingleton<World.GodWeaponManager>.Instance().SetListener(this);

            // Slots follow the TAB_ constants so SetCurrentPage(int) can index the array directly.
            _tabPages[TAB_INFO_PAGE] = _infoPage;
            _tabPages[TAB_LEVEL_UP_PAGE] = _levelUpPage;
            _tabPages[TAB_SPELL_PAGE] = _spellPage;

            // Each server message type is routed to its handler below for the lifetime of the
            // singleton.
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.NotifyInitGodWeapon>(this.OnNotifyInitGodWeapon);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.ReplyActiveGodWeapon>(this.OnReplyActiveGodWeapon);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponStar>(this.OnReplyUpgradeGodWeaponStar);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.ReplyActiveGodWeaponSpell>(this.OnReplyActiveGodWeaponSpell);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponSpell>(this.OnReplyUpgradeGodWeaponSpell);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.ReplyEnableGodWeapon>(this.OnReplyEnableGodWeapon);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.ReplySetGodWeaponVisible>(this.OnReplySetGodWeaponVisible);
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_GodWeapon.BroadcastGodWeapon>(this.OnBroadcastGodWeapon);
        }

        private static GodWeaponLogic _instance = null;
        /// <summary>
        /// Lazily creates the shared instance on first call, which is also when the constructor's
        /// registrations happen.
        /// </summary>
        public static GodWeaponLogic Instance()
        {
            if (_instance == null)
            {
                _instance = new GodWeaponLogic();
            }

            return _instance;
        }

        public override void Clear()
        {
            base.Clear();
            // Also clears the shared GodWeaponManager data, so the cached weapon instances are
            // dropped along with this object's base state.
            World.WorldSingleton<World.GodWeaponManager>.Instance().Clear();
        }

        public override void Update(float deltaTime)
        {            
            // The avatar rotates only while the panel is open and a tab is active.
            if (null != _curPage && _bPanelUpdateAble)
            {
                _curPage.UpdateGodWeaponAvatarRotation();
            }
        }       

        public void OpenGodWeaponDialog()
        {        
            // The first open loads the panel asset; the dialog is then created in the progress
            // callback once loading reports completion.
            if (null == _godWeaponDialog)
            {
                UI.UIAssets.LoadUIPanel("GodWeaponPanel.dat", LoadBagPanelProgress);
            }
            else
            {
                OnOpenGodWeaponDialog();
            }
        }

        void LoadBagPanelProgress(float progress)
        {
            // Intermediate progress values are ignored; only a progress of 1 or more opens the
            // dialog.
            if (progress >= 1f)
            {
                OnOpenGodWeaponDialog();
            }
        }

        void OnOpenGodWeaponDialog()
        {
            // Creation and handler wiring happen once; later opens only call Show.
            if (null == _godWeaponDialog)
            {
                _godWeaponDialog = UI.UIAssets.CreateDialog<UI.GodWeaponDialog>("GodWeaponPanel.dat", "GodWeaponDialog");
                _godWeaponDialog.closeDialogHandle += DoGodWeaponDialogCloseDialog;
                _godWeaponDialog.openDialogHandle += DoGodWeaponDialogOpenDialog;
                _godWeaponDialog.disposeHandle += DoBagDialogDispose;
                AddDialog(_godWeaponDialog);
            }
            _godWeaponDialog.Show();
        }   

        void DoGodWeaponDialogCloseDialog()
        {
            // Leaving the tab and resetting the id makes the next open start on the info tab;
            // clearing the flag stops the avatar rotation.
            if (_curPage != null) 
            {
                _curPage.OnLeave();
            }
            _curPage = null;
            _curPageId = -1;
            _bPanelUpdateAble = false;
        }

        void DoGodWeaponDialogOpenDialog()
        {
            UI.GUIDialogManager.Instance().AddDialog(_godWeaponDialog, true);

            // Tab controllers are bound to the dialog's page widgets only on first open, before
            // any tab is entered, because the tabs skip most of their work without a page.
            if (_godWeaponDialog.IsFirstOpen)
            {
                _infoPage.SetInfoPage(_godWeaponDialog.infoPage);
                _levelUpPage.SetLevelUpPage(_godWeaponDialog.levelUpPage);
                _spellPage.SetSpellPage(_godWeaponDialog.spellPage);
            }

            // With no activated weapon, the level-up and spell tabs are made unselectable.
            if (World.WorldSingleton<World.GodWeaponManager>.Instance().GetActivateGodWeaponCount() <= 0)
            {
                SetLevelUpPageEnble(false);
                SetSpellPageEnble(false);
            }
            
            // A tab id left from an earlier open is kept; -1 (first open, or after close or
            // dispose) selects the info tab, whose OnEnter runs inside SetCurrentPage.
            if (_curPageId == -1)
            {
                SetCurrentPage(TAB_INFO_PAGE);
            }
            // Syncs the dialog's tab highlight with the logic's tab id.
            _godWeaponDialog.SetCurSelPage(_curPageId);
            _bPanelUpdateAble = true;

            UpdateShowRedPoint();
        }        

        void DoBagDialogDispose()
        {
            // Resetting the id makes the next open start on the info tab.
            _curPageId = -1;
        }      

        // 设置当前显示页面
        public void SetCurrentPage(int pageId)
        {
            // Reselecting the current tab does nothing, so OnLeave and OnEnter are not repeated.
            if (pageId == _curPageId)
            {
                return;
            }
            if ((pageId >= 0) && (pageId < _tabPages.Length)) 
            {
                _curPageId = pageId;
                SetCurrentPage(_tabPages[pageId]);
            }
            else 
            {
                // An out-of-range id leaves no active page but does not change _curPageId.
                SetCurrentPage((GodWeaponCoreBase)null);
            }
        }

        // 设置当前显示页面
        public void SetCurrentPage(GodWeaponCoreBase page) 
        {
            // OnLeave and OnEnter are called only while the dialog exists; the page reference is
            // switched in either case.
            if (_curPage != null) {
                if (null != _godWeaponDialog)
                {
                    _curPage.OnLeave();
                }
                _curPage = null;
            }

            _curPage = page;
            if ((page != null) && (null != _godWeaponDialog)) 
            {
                _curPage.OnEnter();
            }
        }

        // 设置红点显示
        public void SetShowRedPoint(bool bShow)
        {
            // An unchanged state skips the notification; only a change refreshes system button 23.
            if (bShow == _bCurTabRedPoint)
            {
                return;
            }

            _bCurTabRedPoint = bShow;
            SystemButtonLogic.Instance().UpdateOneSystemButton(23);
        }

        public void UpdateShowRedPoint()
        {            
            bool result = false;
            bool resultPage = false;
            // 激活页面红点
            resultPage = _infoPage.UpdateActivateRedPoint();
            if (null != _godWeaponDialog)
            {
                _godWeaponDialog.ShowRedPoint(TAB_INFO_PAGE, resultPage);
            }
            result = result | resultPage;

            // 升级页面红点
            resultPage = _levelUpPage.UpdateLevelUpRedPoint();
            if (null != _godWeaponDialog)
            {
                _godWeaponDialog.ShowRedPoint(TAB_LEVEL_UP_PAGE, resultPage);
            }
            result = result | resultPage;

            resultPage = _spellPage.UpdateSpellActivateRedPoint();
            if (null != _godWeaponDialog)
            {
                _godWeaponDialog.ShowRedPoint(TAB_SPELL_PAGE, resultPage);
            }
            result = result | resultPage;

            SetShowRedPoint(result);
        }

        public bool IsShowRedPoint()
        {
            // Recomputes before answering, so callers get fresh state rather than the cached flag.
            UpdateShowRedPoint();
            return _bCurTabRedPoint;
        }

        // 设置神武升级页面是否可选中
        public void SetLevelUpPageEnble(bool bEnble)
        {
            if (null != _godWeaponDialog)
            {
                _godWeaponDialog.SetLevelUpPageEnble(bEnble);
            }
        }

        // 设置神武技能觉醒页面是否可选中
        public void SetSpellPageEnble(bool bEnble)
        {
            if (null != _godWeaponDialog)
            {
                _godWeaponDialog.SetSpellPageEnble(bEnble);              
            }
        }

        
        public void OnBagItemChange()
        {
            // Only the active tab is told about bag changes.
            if (null != _curPage)
            {
                _curPage.OnBagItemChange();
            }
        }

        // 更新神武激活信息到界面
        public void UpdateGodWeaponActivateInfo()
        {
            if (null != _infoPage)
            {
                _infoPage.UpdateGodWeaponActivateInfo();
            }
        }

        public void OnTriggerActivateButton()
        {
            if (null != _curPage)
            {
                _curPage.OnTriggerActive();
            }
        }

        public void OnTriggerLevelUpButton()
        {
            if (null != _curPage)
            {
                _curPage.OnTriggerLevelUp();
            }
        }

        // 通知信息界面点击了一个神武项
        public void OnTriggerGodWeaponListItem(ushort godWeaponID)
        {
            _curPage.OnTriggerGodWeaponItem(godWeaponID);
        }

        // 通知快捷切换界面点击了一个神武项
        public void OnFastSwitchGodWepaon(ushort godWeaponID)
        {
            if (null != _infoPage)
            {
                // 激活点击的神武
                _infoPage.SendEnableGodWeapon(godWeaponID);
                // 隐藏快切列表
                MainUILogic.Instance().SetGodWeaponListVisible(false);
            }
        }

        public void OnTriggerRemakePage(int index)
        {
            // Takes the same path as switching tabs by index, including the no-op for the current
            // tab.
            SetCurrentPage(index);
        }

        public void OnShowGodWeaponChange(bool bShow)
        {
            if (null != _infoPage)
            {
                _infoPage.OnShowGodWeaponChange(bShow);
            }
        }

        public void OnTriggerConsumeItem(int buttonId)
        {
            if (null != _curPage)
            {
                _curPage.OnTriggerConsumeItem(buttonId);
            }
        }

        public void OnNotifyInitGodWeapon(TELNERIO.Proto.SS2C_GodWeapon.NotifyInitGodWeapon msgData)
        {
            TELNERIO.Common.GodWeaponDef.RoleGodWeaponData godWeaponData = msgData.role_god_weapon_data;
            // The full server state replaces the manager's weapons, enabled weapon and visibility;
            // red points and the main UI skill info are then refreshed.
            World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeapons(godWeaponData.insts);
            World.WorldSingleton<World.GodWeaponManager>.Instance().SetEnableGodWeapon(godWeaponData.enable_god_weapon_id);
            World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeaponVisible(godWeaponData.is_visible);
            this.UpdateShowRedPoint();

            MainUILogic.Instance().UpdateGodWeaponSkillInfo();
        }

        public void OnReplyActiveGodWeapon(TELNERIO.Proto.SS2C_GodWeapon.ReplyActiveGodWeapon msgData)
        {
            if (msgData.is_success)
            {
                // A newly activated weapon starts at star level 0.
                World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeaponStarLevel(msgData.god_weapon_id, 0);

                Data.GodWeaponTemplate goodWeaponTemplate = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(msgData.god_weapon_id, true);
                if (null == goodWeaponTemplate)
                {
                    return;
                }

                // The info page equips the weapon only when its job matches the main player's; a
                // failed reply or an unknown template changes nothing further.
                if (goodWeaponTemplate.Job == World.AoI.MainPlayer.Instance().GetJob())
                {
                    if (null != _infoPage)
                    {
                        _infoPage.UseGodWeapon();
                    }
                }
            }
        }

        public void OnReplyEnableGodWeapon(TELNERIO.Proto.SS2C_GodWeapon.ReplyEnableGodWeapon msgData)
        {
            // Failed replies are ignored without a message.
            if (msgData.is_success)
            {
                World.WorldSingleton<World.GodWeaponManager>.Instance().SetEnableGodWeapon(msgData.god_weapon_id);
            }
        }

        public void OnReplySetGodWeaponVisible(TELNERIO.Proto.SS2C_GodWeapon.ReplySetGodWeaponVisible msgData)
        {
            World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeaponVisible(msgData.is_visible);
        }
        
        public void OnReplyUpgradeGodWeaponStar(TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponStar msgData)
        {
            if (msgData.is_success)
            {
                // The manager is updated before the message; success and failure each show their
                // own system message.
                World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeaponStarLevel(msgData.god_weapon_id, msgData.star_level);
                SystemInfoManager.Instance().ShowSystemInfo(13308);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(13307);
            }
        }

        public void OnReplyActiveGodWeaponSpell(TELNERIO.Proto.SS2C_GodWeapon.ReplyActiveGodWeaponSpell msgData)
        {
            if (msgData.is_success)
            {
                // Only success is handled; a failed activation shows nothing.
                World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeaponSpellLevel(msgData.god_weapon_id, msgData.spell_level);
                SystemInfoManager.Instance().ShowSystemInfo(13022);
            }
        }

        public void OnReplyUpgradeGodWeaponSpell(TELNERIO.Proto.SS2C_GodWeapon.ReplyUpgradeGodWeaponSpell msgData)
        {
            if (msgData.is_success)
            {
                World.WorldSingleton<World.GodWeaponManager>.Instance().SetGodWeaponSpellLevel(msgData.god_weapon_id, msgData.spell_level);
                SystemInfoManager.Instance().ShowSystemInfo(13009);
            }
            else
            {
                SystemInfoManager.Instance().ShowSystemInfo(13008);
            }
        }

        public void OnGodWeaponIsVisibleChange(bool bValue)
        {
            if (null != World.AoI.MainPlayer.Instance())
            {
                World.AoI.MainPlayer.Instance().ShowGodWeapon(bValue);
            }
        }

        public void OnEnableGodWeaponChange(World.GodWeaponInst godWeaponInst)
        {
            // The info page is updated even for a null instance; the player's weapon id and level
            // change only when both the player and the instance exist.
            _infoPage.EnableGodWeapon(godWeaponInst);
            if (null != World.AoI.MainPlayer.Instance() && null != godWeaponInst)
            {
                World.AoI.MainPlayer.Instance().SetGodWeponID(godWeaponInst.id);
                World.AoI.MainPlayer.Instance().SetGodWeaponLevel(godWeaponInst.starLevel);
            }
        }

        public void OnGodWeaponLevelChange(World.GodWeaponInst godWeaponInst)
        {
            // The current tab redraws, the main player's shown level follows, and red points are
            // recomputed because levels and costs changed.
            if (null != _curPage)
            {
                _curPage.UpdateLevel(godWeaponInst);
            }
            if (null != World.AoI.MainPlayer.Instance())
            {
                World.AoI.MainPlayer.Instance().SetGodWeaponLevel(godWeaponInst.starLevel);
            }
            this.UpdateShowRedPoint();
        }

        public void OnBroadcastGodWeapon(TELNERIO.Proto.SS2C_GodWeapon.BroadcastGodWeapon msgData)
        {
            // Updates another player's displayed weapon. An unknown aoi id or a non-player object
            // is logged and ignored, and an object that passes IsPlayer but is not a
            // World.AoI.Player is ignored silently.
            World.AoI.AoIObject aoiObject = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetAoIObject(msgData.aoi_id);
            if (aoiObject == null)
            {
                Module.Log.Error("WingLogic.OnNetNotifyWingLvChange can't find the aoiObject:" + msgData.aoi_id);
                return;
            }
            if (!aoiObject.IsPlayer())
            {
                Module.Log.Error("WingLogic.OnNetNotifyWingLvChange not a player:" + msgData.aoi_id);
                return;
            }
            World.AoI.Player targetPlayer = aoiObject as World.AoI.Player;
            if (targetPlayer == null)
            {
                return;
            }
            
            targetPlayer.SetGodWeponID(msgData.god_weapon_id);
            targetPlayer.SetGodWeaponLevel(msgData.star_level);
        }

        public World.SkillInstEx GetCurrentWeaponSkill()
        {
            ushort curGodWeaponID = World.WorldSingleton<World.GodWeaponManager>.Instance().GetEnableGodWeapon();
            World.GodWeaponInst godWeaponInst = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(curGodWeaponID);
            Data.GodWeaponTemplate godWeaponTemplate = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(curGodWeaponID, false);                       
            // Without a template for the enabled weapon there is no skill, and null is returned.
            if (null == godWeaponTemplate)
            {
                return null;
            }
            // get weapon skill
            ushort skillID = (ushort)(godWeaponTemplate.SkillID + godWeaponInst.starLevel);
            // Uses the same SkillID plus star level formula as the level-up tab: SkillID 500 at
            // star 2 gives skill 502.
            return World.WorldSingleton<World.SkillInstManager>.Instance().GetSkillInst(skillID, true);
        }
    }
}
