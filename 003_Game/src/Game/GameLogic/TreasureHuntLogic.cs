/*
 * Drives the client side of the treasure hunt feature. A lazily created singleton registers, when
 * it is constructed, as the listener of TreasureHuntManager, as the handler of six server messages
 * and as a texture-use listener of SceneManager. Server replies are stored in the manager, which
 * calls back through the listener methods; those callbacks refresh the TreasureHuntDialog one part
 * at a time. Player clicks on start, refresh and dig check level, bag space and cost, show a
 * confirmation when something must be paid, then send requests through CommManager. The dialog is
 * loaded on demand and its reference is dropped when it is disposed, so every refresh helper must
 * cope with the panel being null.
 */
using System.Collections.Generic;
using UnityEngine;
using PKit;
using Module;
using World;
using World.AoI;
using Data;
using Game.UI;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.OS2C_Common;
using TELNERIO.Proto.C2SS_Common;

namespace Game.GameLogic
{
	/// <summary>
    /// 寻宝逻辑类
	/// </summary>
    public class TreasureHuntLogic : LogicBase, Engine.UI.IUsingTextureListener, ITreasureHuntListener
    {
        /// <summary>
        /// Created on the first call to Instance(); the constructor's registrations only begin at
        /// that point.
        /// </summary>
        private static TreasureHuntLogic s_Instance;
        /// <summary>
        /// Last value pushed to ActivityNoticeLogic, kept so the notice button is only updated when
        /// the value actually changes.
        /// </summary>
        private bool m_bShowRedPoint;
        private TreasureHuntDialog m_TreasureHuntPanel;
        /// <summary>
        /// Remembers which start button was pressed, because the confirmation callback
        /// RequestStartTreasureHunt takes no arguments.
        /// </summary>
        private bool m_bSpecialRes;
        private bool m_bShowActivityOpen;
        /// <summary>
        /// Holds the scale and size of the current map and converts scene coordinates to panel
        /// coordinates; RefreshTreasurePos must fill it before RefreshTreasures reads from it.
        /// </summary>
        private MapHelper m_MapHelper = new MapHelper();
        /// <summary>
        /// Kept after the activity start notice so the tip can be applied again when the panel is
        /// created or reset later.
        /// </summary>
        private string m_strActivityTip = string.Empty;
        /// <summary>
        /// Used as a shared output buffer: CalUIPosFromScenePos writes the converted UI position
        /// into it by ref.
        /// </summary>
        private static Vector3 m_v3DefaultScale = Vector3.one;

        public TreasureHuntLogic()
        {
            TreasureHuntManager.Instance().SetListener(this);

            MessageCenter.Instance().Register<ReplyTreasureHuntData>(OnNetReplyTreasureHuntData);
            MessageCenter.Instance().Register<ReplyStartTreasureHunt>(OnNetReplyStartTreasureHunt);
            MessageCenter.Instance().Register<ReplyRefreshTreasure>(OnNetReplyRefreshTreasure);
            MessageCenter.Instance().Register<ReplyHuntTreasure>(OnNetReplyHuntTreasure);
            MessageCenter.Instance().Register<NotifyStartTreasureHuntActivity>(OnNetNotifyStartTreasureActivity);
            MessageCenter.Instance().Register<NotifyCloseTreasureHuntActivity>(OnNetNotifyCloseTreasureActivity);

            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);
        }

        /// <summary>
        /// Creating the instance is what registers the network handlers, so this has to be called
        /// before treasure hunt messages can be handled.
        /// </summary>
        public static TreasureHuntLogic Instance()
        {
            if (s_Instance == null)
            {
                s_Instance = new TreasureHuntLogic();
            }
            return s_Instance;
        }

        public override void Clear()
        {
            base.Clear();
            TreasureHuntManager.Instance().Clear();
        }

        private void OnNetReplyTreasureHuntData(ReplyTreasureHuntData data)
        {
            // Stores the data first; if no digs remain on the map, the finished map is cleared and
            // the panel redrawn empty.
            TreasureHuntManager.Instance().SetTreasureHuntData(data.data);
            if (TreasureHuntManager.Instance().GetRemainDigCount() == 0)
            {
                TreasureHuntManager.Instance().ClearTreasureData();
                RefreshTreasureHunt();
            }
        }

        private void OnNetReplyStartTreasureHunt(ReplyStartTreasureHunt data)
        {
            // A result of 1 is treated as success; any other value is only logged, and the stored
            // data is left as it was.
            if (data.result == 1)
            {
                TreasureHuntManager.Instance().SetTreasureHuntData(data.data);
            }
            else
            {
                Log.Error("TreasureHuntLogic.OnNetReplyStartTreasureHunt errorCode:" + data.result);
            }
		}

        private void OnNetReplyRefreshTreasure(ReplyRefreshTreasure data)
		{
            if (data.result == 1)
            {
                TreasureHuntManager.Instance().SetTreasureHuntData(data.data);
            }
            else
            {
                Log.Error("TreasureHuntLogic.OnNetReplyRefreshTreasure errorCode:" + data.result);
            }
		}
        private void OnNetReplyHuntTreasure(ReplyHuntTreasure data)
		{
            // The server reply carries both the reward array index and the client slot index that
            // were sent in RequestHuntTreasure.
            TreasureHuntManager.Instance().DigTreasure(data.array_idx, data.cli_hunt_idx);
		}

        public bool IsShowRedPoint()
        {
            return m_bShowRedPoint;
        }
        /// <summary>
        /// ActivityNoticeLogic is only called when the value changes, so repeated count updates do
        /// not rebuild the notice button.
        /// </summary>
        private void RefreshNoticeRedPoint()
        {
            bool bNewValue = CheckIfShowRedPoint();
            if (m_bShowRedPoint == bNewValue)
            {
                return;
            }
            m_bShowRedPoint = bNewValue;
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton(4);
        }

        /// <summary>
        /// Returns true when either the normal or the special hunt still has free uses left.
        /// </summary>
        private bool CheckIfShowRedPoint()
        {
            int nRemainHuntCount = TreasureHuntManager.Instance().GetRemainHuntCount(false);
            if (nRemainHuntCount > 0)
            {
                return true;
            }
            nRemainHuntCount = TreasureHuntManager.Instance().GetRemainHuntCount(true);
            if (nRemainHuntCount > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Manager callback: the red point and the start cost both depend on the remaining free
        /// hunt counts.
        /// </summary>
        public void OnDigRemainCountChange()
        {
            RefreshNoticeRedPoint();
            RefreshStartConsume();
        }

        /// <summary>
        /// The first open loads the panel asset asynchronously, and the dialog is built in the
        /// progress callback once loading reaches 1.
        /// </summary>
        public void OpenTreasureHuntDialog()
        {
            if (m_TreasureHuntPanel == null)
            {
                UIAssets.LoadUIPanel("TreasureHuntPanel.dat", OnTreasureHuntPanelLoadProgress);
            }
            else
            {
                ShowTreasureHuntDialog();
            }
        }

        public void CloseTreasureHuntDialog()
        {
            if (m_TreasureHuntPanel != null)
            {
                m_TreasureHuntPanel.Close();
            }
        }

        private void OnTreasureHuntPanelLoadProgress(float progress) 
        {
            if (progress >= 1.0f)
            {
                ShowTreasureHuntDialog();
            }
        }

        /// <summary>
        /// A new panel gets its close and dispose hooks exactly once. A panel that was closed and
        /// is shown again is redrawn, because manager data may have changed while it was hidden.
        /// </summary>
        private void ShowTreasureHuntDialog()
        {
            bool bFirstShow = false;
            bool bReset = false;
            if (m_TreasureHuntPanel == null)
            {
                m_TreasureHuntPanel = UIAssets.CreateDialog<TreasureHuntDialog>("TreasureHuntPanel.dat", "TreasureHuntDialog");
                AddDialog(m_TreasureHuntPanel);
                bFirstShow = true;

                m_TreasureHuntPanel.closeDialogHandle += OnCloseTreasureHunt;
                m_TreasureHuntPanel.disposeHandle += OnTreasurePanelDispose;
            }
            else
            {
                bReset = m_TreasureHuntPanel.HasClose;
            }
            m_TreasureHuntPanel.Show();
            GUIDialogManager.Instance().AddDialog(m_TreasureHuntPanel, true);
            m_TreasureHuntPanel.RestartEquipQualityFX();

            if (bFirstShow || bReset) // 界面重置时也要刷新一下ui
            {
                RefreshTreasureHunt();
            }

            // The manager's request flag makes the initial data request (type 1) go out only once,
            // not on every open.
            if (!TreasureHuntManager.Instance().HasRequest())
            {
                TreasureHuntManager.Instance().SetHasRequest(true);
                // 请求寻宝数据
                RequestTreasureHunt(1);
            }
        }

        /// <summary>
        /// Dropping the reference makes the next OpenTreasureHuntDialog load the asset again
        /// instead of using a disposed dialog.
        /// </summary>
        private void OnTreasurePanelDispose()
        {
            m_TreasureHuntPanel = null;
        }

        /// <summary>
        /// When the panel closes after the last dig, the finished map is cleared so the next open
        /// starts from an empty board.
        /// </summary>
        private void OnCloseTreasureHunt()
        {
            if (TreasureHuntManager.Instance().GetRemainDigCount() == 0)
            {
                TreasureHuntManager.Instance().ClearTreasureData();
                RefreshTreasureHunt();
            }
        }

        /// <summary>
        /// Redraws every part of the panel from manager state. RefershTreasureMap runs first
        /// because it sets up m_MapHelper and the scale values that the treasure positions rely on.
        /// </summary>
        private void RefreshTreasureHunt()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }

            RefershTreasureMap();
            RefreshStartConsume();
            RefreshRemainDigCount();
            RefreshTreasureLevel();
            RefreshRefreshConsume();
            RefreshSpecialTreasureConsume();
            RefreshRewards();
            RefreshRefreshButton();
            RefreshBackground();
            RefreshActivityTip(m_strActivityTip);
        }

        /// <summary>
        /// 刷新寻宝刷新按钮
        /// </summary>
        private void RefreshRefreshButton()
        {
            // The refresh button is enabled only with an active map (ID not 0), digs still
            // remaining and none used yet. For example, once one dig has been made (GetDigCount
            // 1), refreshing is locked until the map ends.
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            bool bEnable = true;
            if (TreasureHuntManager.Instance().GetTreasureMapID() == 0)
            {
                bEnable = false;
            }
            else if (TreasureHuntManager.Instance().GetRemainDigCount() == 0)
            {
                bEnable = false;
            }
            else if (TreasureHuntManager.Instance().GetDigCount() > 0)
            {
                bEnable = false;
            }
            m_TreasureHuntPanel.EnableRefreshButton(bEnable);
        }
        /// <summary>
        /// 刷新寻宝等级
        /// </summary>
        private void RefreshTreasureLevel()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            m_TreasureHuntPanel.SetTreasureLevel(TreasureHuntManager.Instance().GetLevel());
        }
        /// <summary>
        /// 刷新是否寻找高级宝藏
        /// </summary>
        private void RefreshBackground()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            bool bSpecial = false;
            bSpecial = TreasureHuntManager.Instance().IsSpecialTreasure();

            // The background sprite depends only on whether the current hunt is the special kind.
            m_TreasureHuntPanel.SetBackground(bSpecial ? GlobalStringData.TREASURE_HUNT_SPECIAL_BG : GlobalStringData.TREASURE_HUNT_NORMAL_BG);
        }
        /// <summary>
        /// 刷新寻宝图
        /// </summary>
        private void RefershTreasureMap()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            // A map ID of 0 means no hunt is active, so all treasures are removed and nothing is
            // positioned.
            ushort nMapID = TreasureHuntManager.Instance().GetTreasureMapID();
            if (nMapID == 0)
            {
                m_TreasureHuntPanel.ClearTreasure();
            }
            else
            {
                RefreshTreasurePos(nMapID); // 先刷新宝藏位置，刷新地图

                RefreshTreasures();
            }
        }

        private void RefreshTreasurePos(ushort mapId)
        {
            // When the map has no display data, the configured default map is written back into
            // the manager and used instead. If that map has no data either, the method returns and
            // m_MapHelper keeps its previous values.
            MapDisplay map = MapDisplayData.Instance().GetMapDisplay(mapId);
            if (map == null)
            {
                // 如果没有数据就使用默认地图
                ushort defaultMap = (ushort)GlobalValueData.TREASUREHUNT_DEFAULT_MAP;
                TreasureHuntManager.Instance().SetTreasureHuntMap(defaultMap);
                map = MapDisplayData.Instance().GetMapDisplay(defaultMap);
                if (map == null)
                {
                    return;
                }
            }

            // Each scale is the panel's map size divided by the map's full size, and it is used
            // later to place treasures on the panel.
            float fScaleX = m_TreasureHuntPanel.GetMapWidth() / map.BigMapWidth;
            float fScaleY = m_TreasureHuntPanel.GetMapHeight() / map.BigMapHeight;
            // The ID is read again from the manager so that a fallback to the default map set
            // above is picked up.
            m_MapHelper.mSceneID = TreasureHuntManager.Instance().GetTreasureMapID();
            m_MapHelper.mCenterWidth = m_TreasureHuntPanel.GetMapWidth();
            m_MapHelper.mCenterHeight = m_TreasureHuntPanel.GetMapHeight();
            m_MapHelper.mRightClipScale = fScaleX;
            m_MapHelper.mBottomClipScale = fScaleY;
            TreasureHuntManager.Instance().SetScaleX(fScaleX);
            TreasureHuntManager.Instance().SetScaleY(fScaleY);

            m_TreasureHuntPanel.SetTreasureMap(m_MapHelper.GetMapPath());
        }

        /// <summary>
        /// 刷新宝藏，在最新数据下刷新宝藏的icon
        /// 只在初次打开界面时，以及点击寻宝后调用
        /// 其它时候使用DigTreasure
        /// </summary>
        private void RefreshTreasures()
        {
            // Does nothing while the panel is hidden; ShowTreasureHuntDialog triggers a full
            // refresh when it is shown again.
            if (m_TreasureHuntPanel == null || !m_TreasureHuntPanel.IsShow())
            {
                return;
            }

            // 清除所有宝藏
            m_TreasureHuntPanel.RemoveAllTreasure();

            // 需要显示的宝藏
            TreasureHuntManager.Instance().RefreshTreasurePos();

            // Each list position is used as the treasure's client index. A null layout is skipped
            // but still uses up its index, so slot numbers stay in line with the manager's
            // positions.
            List<Data.Layout> treasureList = TreasureHuntManager.Instance().NormalTreasurePos;
            int nCount = treasureList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                Data.Layout layout = treasureList[i];
                if (layout == null)
                {
                    continue;
                }
                TreasureHuntInst instance = TreasureHuntManager.Instance().GetTreasureHuntInstByClientIndex(i);
                // Item data comes from SimplePool rather than being created with new.
                TreasureHuntItemData data = Engine.Pool.SimplePool<TreasureHuntItemData>.FromPool();
                RefreshOneTreasure(i, data, instance, layout);
                
                m_TreasureHuntPanel.AddTreasure(data);
            }
        }

        private void RefreshOneTreasure(int nIndex, TreasureHuntItemData data, TreasureHuntInst instance, Data.Layout layout)
        {
            if (data == null || layout == null)
            {
                return;
            }
            
            // Converts the layout's scene X/Z into a panel position, which is then rounded to
            // whole pixels.
            m_MapHelper.CalUIPosFromScenePos(ref m_v3DefaultScale, layout.PosX, layout.PosZ, 0f, 0f);
            // 宝藏索引
            data.treasureIndex = (ushort)nIndex;
            // 坐标
            data.posX = Mathf.RoundToInt(m_v3DefaultScale.x);
            data.posY = Mathf.RoundToInt(m_v3DefaultScale.y);

            // With no instance for this slot these defaults hold: the dig flag is shown, the atlas
            // is null and the icon strings are empty.
            bool bShowDigFlag = true; 
            bool bQualityVisible = false;
            string strIcon = string.Empty;
            string strQuality = string.Empty;
            string strCount = string.Empty;
            string strQualityEffect = string.Empty;
            UIAtlas atlas = null;

            if (instance != null)
            {
                // 是否有挖过的痕迹，或者是否已经被挖走
                GetTreasureIconBgName(instance, out bShowDigFlag, out atlas, out strIcon, out strQuality, out strCount, out bQualityVisible, out strQualityEffect);
            }

            data.atlas = atlas;
            data.showDig = bShowDigFlag;
            data.treasureIcon = strIcon;
            data.treasureQuality = strQuality;
            data.treasureCount = strCount;
            data.treasureQualityFX = strQualityEffect;
            data.normalSprite = TreasureHuntManager.Instance().IsSpecialTreasure() ? GlobalStringData.TREASURE_HUNT_SPECIAL_BOX : GlobalStringData.TREASURE_HUNT_NORMAL_BOX;
        }
        /// <summary>
        /// 刷新剩余寻宝次数
        /// </summary>
        private void RefreshRemainDigCount()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            // The count is turned into plain text with no formatting, so 3 is shown as "3".
            int nRemainDigCount = TreasureHuntManager.Instance().GetRemainDigCount();
            string strRemainDigCount = string.Format("{0}", nRemainDigCount);
            m_TreasureHuntPanel.SetRemainDigCount(strRemainDigCount);

        }
        /// <summary>
        /// 刷新开始寻宝所需的代币消耗
        /// </summary>
        private void RefreshStartConsume()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            // Free normal hunts left are shown as a remaining count with no cost; at zero, the
            // price of the next paid hunt is shown instead.
            int nRemainHuntCount = TreasureHuntManager.Instance().GetRemainHuntCount(false);
            string strConsume = string.Empty;
            if (nRemainHuntCount > 0)
            {
                strConsume = string.Format(GlobalStringData.TREASURE_REMAIN_COUNT, nRemainHuntCount);
                m_TreasureHuntPanel.SetStartNoConsume(strConsume);
            }
            else
            {
                strConsume = string.Format(GlobalStringData.TREASURE_START_CONSUME, GetLukyDrawConsume(false));
                m_TreasureHuntPanel.SetStartConsume(strConsume);
            }
        }
        /// <summary>
        /// 刷新刷新寻宝所需的代币消耗
        /// </summary>
        private void RefreshRefreshConsume()
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            bool bSpecial = TreasureHuntManager.Instance().IsSpecialTreasure();
            string strConsume = string.Format(GlobalStringData.TREASURE_REFRESH_CONSUME, GetRefreshConsume(bSpecial));
            m_TreasureHuntPanel.SetRefreshConsume(strConsume);
        }
        /// <summary>
        /// 刷新寻找高级宝藏的代币消耗
        /// </summary>
        private void RefreshSpecialTreasureConsume()
        {
            // Same choice as RefreshStartConsume but for the special hunt; it has no panel null
            // check of its own and depends on RefreshTreasureHunt checking first.
            int nRemainHuntCount = TreasureHuntManager.Instance().GetRemainHuntCount(true);
            string strConsume = string.Empty;
            if (nRemainHuntCount > 0)
            {
                strConsume = string.Format(GlobalStringData.TREASURE_REMAIN_COUNT, nRemainHuntCount);
            }
            else
            {
                strConsume = string.Format(GlobalStringData.TREASURE_START_CONSUME, GetLukyDrawConsume(true));
            }
            m_TreasureHuntPanel.SetSpecialTreasureConsume(strConsume);
        }
        /// <summary>
        /// 刷新奖励列表
        /// </summary>
        private void RefreshRewards()
        {
            // The whole reward list is rebuilt, with the index in TreasureList as the reward slot.
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            m_TreasureHuntPanel.RemoveAllReward();
            List<TreasureHuntInst> rewardList = TreasureHuntManager.Instance().TreasureList;
            int nCount = rewardList.Count;
            for (int i = 0; i < nCount; ++i)
            {
                TreasureHuntInst instance = rewardList[i];
                RefreshOneReward(i, instance);
            }
        }

        /// <summary>
        /// 触发查看寻宝奖励物品详细信息
        /// </summary>
        public void OnTriggerTreasureReward(int nIndex)
        {
            TreasureHuntInst instance = TreasureHuntManager.Instance().GetTreasureHuntInst(nIndex);
            if (instance == null)
            {
                return;
            }
            ShowTreasureRewardItemInfo(instance);
        }

        /// <summary>
        /// 显示奖励物品信息，点击奖励物品是显示物品信息也调用这个
        /// </summary>
        private void ShowTreasureRewardItemInfo(TreasureHuntInst reward)
        {
            if (reward == null)
            {
                return;
            }
            // Type 0 is an item template ID. Any other type is first mapped to an item ID by
            // RewardItemHelper, and that item's details are shown.
            switch (reward.type)
            {
                // 道具
                case 0:
                    ItemDetailLogic.Instance().ShowItemDetail(reward.templateID, 0);
                    break;
                default:
                    uint nItemId = World.Item.RewardItemHelper.GetLootItemID(reward.type);
                    ItemDetailLogic.Instance().ShowItemDetail(nItemId, 0);
                    break;
            }
        }
        

        /// <summary>
        /// Fills one reward slot with icon, quality frame and effect; it does not use the position
        /// data.
        /// </summary>
        private void RefreshOneReward(int nIndex, TreasureHuntInst instance)
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            string strIcon = string.Empty;
            string strQuality = string.Empty;
            string strCount = string.Empty;
            string strQualityEffect = string.Empty;
            bool bCanHunted = false;
            bool bQualityVisible = false;
            bool bHunted = false;
            UIAtlas atlas = null;
            GetTreasureIconBgName(instance, out bCanHunted, out atlas, out strIcon, out strQuality, out strCount, out bQualityVisible, out strQualityEffect);
            bHunted = instance.IsHunted();
            m_TreasureHuntPanel.SetRewardItem(nIndex, atlas, strIcon, strQuality, strCount, strQualityEffect);
        }
        /// <summary>
        ///  获取寻宝品质名称等跟图片有关的信息
        /// </summary>
        private void GetTreasureIconBgName(TreasureHuntInst instance, out bool canHunted, out UIAtlas sAtlar, out string strIcon, out string strQuality, out string strCount, out bool bQualityVisible, out string strQualityEffect)
        {
            // Every out value is set before the switch, so an early return on a missing template
            // leaves the item atlas and empty strings.
            canHunted = false;
            strIcon = strCount = strQuality = string.Empty;
            bQualityVisible = false;
            strQualityEffect = string.Empty;
            sAtlar = UIAssets.GetItemAtlas();

            canHunted = !instance.IsHunted();

            // Type 0 is looked up as an item and 25 as a pet. Every other type goes through
            // GetLootItemID, keeps the generic item atlas and gets no quality effect.
            switch (instance.type)
            {
                // 道具
                case 0:
                    ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(instance.templateID, true);
                    if (itemTemplate == null)
                    {
                        return;
                    }
                    sAtlar = UIAssets.GetItemAtlas(itemTemplate);
                    strIcon = itemTemplate.Icon;
                    // Quality sprites and effects are picked by using the template's quality value
                    // as an index into GlobalStringData arrays.
                    strQuality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality];
                    strQualityEffect = GlobalStringData.ITEM_QUALITY_FX[(int)itemTemplate.Quality];
                    uint nCantUse = itemTemplate.CantUseItem();
                    // bQualityVisible is true when bit 2 of the item's CantUseItem flags is set.
                    bQualityVisible = (BitHelper.CheckBit(nCantUse, 2u) > 0);
                    break;
                // 宠物
                case 25:
                    // A pet needs both its template and its display entry; if either one is
                    // missing, the defaults stay in place.
                    PetTemplate petTemple = PetTemplateData.Instance().GetPetTemplate((ushort)instance.templateID, 0);
                    if (petTemple == null)
                    {
                        return;
                    }
                    PetDisplay petDisplay = PetDisplayData.Instance().GetPetDisplay((ushort)instance.templateID, 0);
                    if (petDisplay == null)
                    {
                        return;
                    }
                    sAtlar = UIAssets.GetPetAtlas();
                    strIcon = petDisplay.Icon;
                    strQuality = GlobalStringData.PET_QUALITY_SPRITE[(int)petTemple.PetQualityType];
                    // The effect uses the item quality effect array, indexed by the pet's quality
                    // value.
                    strQualityEffect = GlobalStringData.ITEM_QUALITY_FX[(int)petTemple.PetQualityType] ;
                    break;
                default:
                    uint nItemId = World.Item.RewardItemHelper.GetLootItemID(instance.type);
                    ItemTemplate itemTemplate2 = ItemTemplateData.Instance().GetItemTemplate(nItemId, true);
                    if (itemTemplate2 == null)
                    {
                        return;
                    }
                    strIcon = itemTemplate2.Icon;
                    strQuality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate2.Quality];
                    break;
            }
        }

        /// <summary>
        /// 寻常寻宝消耗
        /// </summary>
        /// <param name="bSpecialTresure">是否特殊寻宝</param>
        private int GetLukyDrawConsume(bool bSpecialTresure)
        {
            // The cost table and the role limit counter are chosen by the hunt kind. The price is
            // for the next use, counter plus one: a counter of 2 looks up step 3.
            ushort nTableType = (ushort)(bSpecialTresure ? 32 : 16);
            int nRoleLimit = bSpecialTresure ? 116 : 99;
            int nStepNumber = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(nRoleLimit);
            int nConsumeValue = CommercialLogic.Instance().GetActionConsumeValue(nTableType, nStepNumber + 1);
            return nConsumeValue;
        }

        /// <summary>
        /// Uses the same table and step as GetLukyDrawConsume. With bAllowBuy false it only reports
        /// whether the cost can be met; the log event is sent only when the check passes and
        /// sendLogInfo is set.
        /// </summary>
        private bool LukyDrawConsumeCheck(bool bIsSpecialDraw, bool bAllowBuy, bool sendLogInfo)
        {
            ushort nTableType = (ushort)(bIsSpecialDraw ? 32 : 16);
            int nRoleLimit = bIsSpecialDraw ? 116 : 99;
            int nStepNumber = WorldSingleton<RoleLimitManager>.Instance().GetRoleLimitData(nRoleLimit);
            bool bCheckResult = CommercialLogic.Instance().CheckActionConsume(nTableType, nStepNumber + 1, bAllowBuy);
            if (!bCheckResult)
            {
                return false;
            }

            if (sendLogInfo)
            {
                int nLogCode = bIsSpecialDraw ? 65014 : 65012;
                CommercialLogic.Instance().LogActionEvent(nLogCode, nTableType, nStepNumber + 1);
            }
            return true;
        }
        /// <summary>
        /// 刷新宝藏消费
        /// </summary>
        /// <param name="bSpecialTreasure">是否高级宝藏</param>
        private int GetRefreshConsume(bool bSpecialTreasure)
        {
            // The price steps up with the refresh count: after 0 refreshes the step is 1, after 2
            // refreshes it is 3.
            ushort nTableType = (ushort)(bSpecialTreasure ? 31 : 15);
            return CommercialLogic.Instance().GetActionConsumeValue(nTableType, TreasureHuntManager.Instance().GetRefreshCount() + 1);
        }

        /// <summary>
        /// Follows the same pattern as LukyDrawConsumeCheck, but the step comes from the manager's
        /// refresh count.
        /// </summary>
        private bool RefreshConsumeCheck(bool bSpecialTreasure, bool bAllowBuy, bool sendLogInfo)
        {
            ushort nTableType = (ushort)(bSpecialTreasure ? 31 : 15);
            bool bCheckResult = CommercialLogic.Instance().CheckActionConsume(nTableType, TreasureHuntManager.Instance().GetRefreshCount() + 1, bAllowBuy);
            if (!bCheckResult)
            {
                return false;
            }

            if (sendLogInfo)
            {
                int nLogCode = bSpecialTreasure ? 65015 : 65013;
                CommercialLogic.Instance().LogActionEvent(nLogCode, nTableType, TreasureHuntManager.Instance().GetRefreshCount() + 1);
            }
            return true;
        }

        public void OnTriggerRefresh()
        {
            bool bSpecialTreasure = TreasureHuntManager.Instance().IsSpecialTreasure();
            int nSystemInfoTipID = bSpecialTreasure ? 13 : 12;
            // This check runs without buying and without logging; its result only tells the
            // confirmation dialog whether buying is allowed.
            bool bAllowBuy = RefreshConsumeCheck(bSpecialTreasure, false, false);
            int nConsume = GetRefreshConsume(bSpecialTreasure);
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, nConsume);
            ConsumeNoticeLogic.Instance().ShowConsumeNotice(nSystemInfoTipID, bAllowBuy, 6504, args, RefreshConsumeConfirm);
        }

        /// <summary>
        /// Runs after the player confirms. With client prechecks on, the cost is checked again with
        /// buying allowed and logging on, and the request is stopped if that fails.
        /// </summary>
        private void RefreshConsumeConfirm()
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                bool bIsSpecialDraw = TreasureHuntManager.Instance().IsSpecialTreasure();
                bool bResult = RefreshConsumeCheck(bIsSpecialDraw, true, true);
                if (!bResult) { return; }
            }

            // Request type 2 asks for a new treasure layout, while type 1 is the initial data
            // request sent in ShowTreasureHuntDialog.
            RequestTreasureHunt(2);
        }

        private void RequestTreasureHunt(ushort type)
        {
            RequestTreasureHunt request = new RequestTreasureHunt();
            request.request_type = type;
            CommManager.Instance().Send(request);
        }

        public void OnTriggerStart()
        {
            OnTriggerDigTreasure(false);
        }

        public void OnTriggerSpecialTreasure()
        {
            OnTriggerDigTreasure(true);
        }

        /// <summary>
        /// Client prechecks block players below the minimum level and block starting a new hunt
        /// while digs remain on the current map.
        /// </summary>
        private void OnTriggerDigTreasure(bool bSpecial)
        {
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                int level = MainPlayer.Instance().GetRoleData().level;
                if (level < GlobalValueData.TREASURE_HUNT_MIN_LEVEL)
                {
                    SystemInfoArgs treasure_infoArgs = new SystemInfoArgs(1);
                    treasure_infoArgs.SetValue(0, RoleDataLogic.GetLevelText(GlobalValueData.TREASURE_HUNT_MIN_LEVEL));
                    SystemInfoManager.Instance().ShowSystemInfo(6501, treasure_infoArgs, null, null);
                    return;
                }

                if (TreasureHuntManager.Instance().GetRemainDigCount() > 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(6502);
                    return;
                }
            }

            // Stored for RequestStartTreasureHunt, which runs either right away or later as the
            // confirmation callback.
            m_bSpecialRes = bSpecial;
            // A confirmation with the price is shown only once free hunts have run out; while free
            // hunts remain, the request is sent at once.
            if (TreasureHuntManager.Instance().GetRemainHuntCount(bSpecial) == 0)
            {
                int nSystemInfoTipId = bSpecial ? 11 : 10;
                bool bAllowBuy = LukyDrawConsumeCheck(bSpecial, false, false);
                int nConsume = GetLukyDrawConsume(bSpecial);
                SystemInfoArgs treasure_consumeArgs = new SystemInfoArgs(1);
                treasure_consumeArgs.SetValue(0, nConsume);
                ConsumeNoticeLogic.Instance().ShowConsumeNotice(nSystemInfoTipId, bAllowBuy, 6503, treasure_consumeArgs, RequestStartTreasureHunt);
            }
            else
            {
                RequestStartTreasureHunt();
            }
        }

        private void RequestStartTreasureHunt()
        {
            bool bSpecial = m_bSpecialRes;
            // When no free hunts are left, this runs the buying, logging form of the cost check
            // before sending.
            if (TreasureHuntManager.Instance().GetRemainHuntCount(bSpecial) == 0)
            {
                LukyDrawConsumeCheck(bSpecial, true, true);
            }
            // 开始寻宝
            RequestStartTreasureHunt request = new RequestStartTreasureHunt();
            request.is_consume_smoney = true;
            request.is_special_treasure = bSpecial;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// Handles a click on one treasure slot on the map. The item info for the slot is shown
        /// first, even when the dig itself is then refused.
        /// </summary>
        public void OnTriggerDigTreasure(ushort clientIndex)
        {
            TreasureHuntInst instance = TreasureHuntManager.Instance().GetTreasureHuntInstByClientIndex(clientIndex);
            if (instance != null)
            {
                ShowTreasureRewardItemInfo(instance);
            }
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                // 背包空间不足
                if (World.Item.BagManager.Instance().GetEmptySlotCount() == 0)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(7003);
                    return;
                }

                // 剩余寻宝次数0
                if (TreasureHuntManager.Instance().GetRemainDigCount() == 0)
                {
                    return;
                }
            }

            // A slot that has already been clicked sends no further request, which stops double
            // clicks from sending duplicate requests before the server answers.
            if (TreasureHuntManager.Instance().IsClick(clientIndex))
            {
                return;
            }

            if (instance != null && instance.IsHunted())
            {
                Log.Info("TreasureHuntLogic.OnTriggerDigTreasure already hunted");
                return;
            }
            // The slot is marked as clicked before the send, so a second click made while the
            // reply is pending is ignored by the check above.
            TreasureHuntManager.Instance().SetClick(clientIndex, true);

            RequestHuntTreasure request = new RequestHuntTreasure();
            request.cli_hunt_idx = clientIndex;
            CommManager.Instance().Send(request);
        }

        /// <summary>
        /// Shows the remaining rewards on their slots once the map is used up. It uses
        /// m_TreasureHuntPanel without a null check and is only called from OnTreasureDig after
        /// that method's check.
        /// </summary>
        private void RefreshAllTreasureImage()
        {
            List<TreasureHuntInst> remainList = TreasureHuntManager.Instance().RemainRewardList;
            TreasureHuntInst treasure;
            string strIcon = string.Empty;
            string strCount = string.Empty;
            string strQuality = string.Empty;
            string strQualityEffect = string.Empty;
            bool bQualityVisible = false;
            bool bHuntVisible = false;
            UIAtlas sAtlar = UIAssets.GetItemAtlas();
            for (int i = 0; i < remainList.Count; ++i)
            {
                treasure = remainList[i];
                GetTreasureIconBgName(treasure, out bHuntVisible, out sAtlar, out strIcon, out strQuality, out strCount, out bQualityVisible, out strQualityEffect);
                m_TreasureHuntPanel.DigTreasure(treasure.clientIndex, sAtlar, strIcon, strQuality, strCount, strQualityEffect);
            }
        }

        public void OnTreasureLevelChange(ushort level)
        {
            RefreshTreasureLevel();
        }

        public void OnRefreshCountChange(int nCount)
        {
            RefreshRefreshConsume();
        }

        /// <summary>
        /// curIndex selects the entry in the manager's reward list, and clientIndex selects the map
        /// slot to open. The two can differ, so both are passed through.
        /// </summary>
        public void OnTreasureDig(int curIndex, int clientIndex)
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            TreasureHuntInst instance = TreasureHuntManager.Instance().GetTreasureHuntInst(curIndex);
            if (instance == null)
            {
                return;
            }
            string strIcon = string.Empty;
            string strCount = string.Empty;
            string strQuality = string.Empty;
            string strQualityEffect = string.Empty;
            bool bQualityVisible = false;
            bool bHuntVisible = false;
            UIAtlas sAtlar = null;
            GetTreasureIconBgName(instance, out bHuntVisible, out sAtlar, out strIcon, out strQuality, out strCount, out bQualityVisible, out strQualityEffect);
            m_TreasureHuntPanel.DigTreasure((ushort)clientIndex, sAtlar, strIcon, strQuality, strCount, strQualityEffect);
            RefreshOneReward(curIndex, instance);
            RefreshRemainDigCount();
            RefreshRefreshButton(); 
            // After the last dig, the manager works out the rewards not dug and they are all shown
            // on the map.
            if (TreasureHuntManager.Instance().GetRemainDigCount() == 0)
            {
                // 刷新剩余奖励
                TreasureHuntManager.Instance().RefreshRemainReward();
                RefreshAllTreasureImage();
            }
        }

        public void OnHuntDataChange()
        {
            RefreshTreasureHunt();
        }

        public void OnHuntMapChange(ushort mapId)
        {
        }

        /// <summary>
        /// Adds the current map texture path to the scene manager's using-texture set, but only
        /// while a panel exists and a map is active.
        /// </summary>
        public void AppendUsingTexture(HashSet<string> usingTextureList)
        {
            if (m_TreasureHuntPanel == null)
            {
                return;
            }
            ushort nMapID = TreasureHuntManager.Instance().GetTreasureMapID();
            if (nMapID == 0)
            {
                return;
            }
            string strMapPath = m_MapHelper.GetMapPath();
            usingTextureList.Add(strMapPath);
        }
        
        private void RefreshActivityTip(string lessTime)
        {
            if (null != m_TreasureHuntPanel)
            {
                m_TreasureHuntPanel.SetActivityTip(lessTime);
            }
        }

        public void SetStartButtonEnable(bool value)
        {
            if (null != m_TreasureHuntPanel)
            {
                m_TreasureHuntPanel.SetStartButtonEnable(value);
            }
        }

        public void SetSpecialTreasureEnable(bool value)
        {
            if (null != m_TreasureHuntPanel)
            {
                m_TreasureHuntPanel.SetSpecialTreasureEnable(value);
            }
        }

        public bool IsShowActivityOpen
        {
            get
            {
                return m_bShowActivityOpen;
            }
        }

        /// <summary>
        /// The tip is cleared first. Only when the finish time is still ahead of server time is the
        /// activity marked open, its start and end formatted, both start buttons enabled and notice
        /// button 4 updated. A notice that arrives after the finish time only clears the tip.
        /// </summary>
        private void OnNetNotifyStartTreasureActivity(NotifyStartTreasureHuntActivity data)
        {
            int startTime = (int)data.start_time;
            int finishTime = (int)data.finish_time;
            int remainTime = WorldSingleton<ServerTime>.Instance().GetRemainTime(finishTime);
            RefreshActivityTip(string.Empty);
            if (remainTime > 0)
            {
                m_bShowActivityOpen = true; 
                string startString = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.TREASURE_HUNT_TIME_FORMAT, startTime);
                string endString = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.TREASURE_HUNT_TIME_FORMAT, finishTime);
                m_strActivityTip = string.Format(GlobalStringData.TREASURE_HUNT_ACTIVITY_TIP, startString, endString);

                SetStartButtonEnable(true);
                SetSpecialTreasureEnable(true);
                RefreshActivityTip(m_strActivityTip);
                ActivityNoticeLogic.Instance().UpdateOneNoticeButton(4);
            }
        }

        /// <summary>
        /// Resets every piece of activity state set by the start notice and tells the player that
        /// the activity has closed.
        /// </summary>
        private void OnNetNotifyCloseTreasureActivity(NotifyCloseTreasureHuntActivity data)
        {
            RefreshActivityTip(string.Empty);
            SetStartButtonEnable(false);
            SetSpecialTreasureEnable(false);
            m_bShowActivityOpen = false;
            m_strActivityTip = string.Empty;
            ActivityNoticeLogic.Instance().SetActivityNoticeVisible(4);
            SystemInfoManager.Instance().ShowSystemInfo(6508);
        }
    }
}
