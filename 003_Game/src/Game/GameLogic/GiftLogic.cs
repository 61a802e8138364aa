/*
 * Builds gift display content from two sources, static gift templates looked up by ID and player
 * job and dynamic gift instances held by DynamicGiftManager, and delivers it as text, as per-entry
 * calls on UI listener interfaces, or as a merged total across several templates. One lazily
 * created instance registers itself as the manager's listener and subscribes to the use-gift
 * result and dynamic-gift-detail reply messages. To show a dynamic gift, ShowDynamicGift uses a
 * cached instance or sends a request and remembers the ID in mInstID. When the manager reports an
 * added instance through OnDynamicGiftAdd, that ID is matched and the dialog opens. The dialog's
 * panel asset is loaded on first use, and its contents are filled when it opens.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Game.UI;
using Data;

using World;
using TELNERIO.Proto;

namespace Game.GameLogic
{
    public class GiftLogic : LogicBase, IDynamicGiftListener
    {
        public const int MAX_DYNAMIC_GIFT_ITEM = 8;

        /// <summary>
        /// 最大奖励数量
        /// </summary>
        public const int MAX_GIFT_DETAIL_COUNT = 8;

        /// <summary>
        /// Fixed pool of merge slots, filled once in the constructor and reset by each MergeGift
        /// call; every slot holds one type/ID pair and the summed value of all matching entries.
        /// </summary>
        private readonly Data.ItemGiftDetail[] m_MergeGiftDetail = new Data.ItemGiftDetail[MAX_GIFT_DETAIL_COUNT];

        /// <summary>
        /// Shared by every text-building overload; each one empties it before appending, so one
        /// call's text never leaks into the next, but two builds must not overlap.
        /// </summary>
        private static StringBuilder s_StringBuilder = new StringBuilder();

        /// <summary>
        /// The single instance created by Instance().
        /// </summary>
        private static GiftLogic s_GiftLogic;

        /// <summary>
        /// Null until ShowConfirmPanel first creates the dialog; OnDialogDispose sets it back to
        /// null, so the next show loads the asset again.
        /// </summary>
        ItemGiftDetailDialog m_Dialog;

        /// <summary>
        /// The instance the dialog displays; UpdatePanel reads it when the dialog opens, not when
        /// ShowDynamicGift is called.
        /// </summary>
        DynamicGiftInst m_DynamicGiftInst;

        /// <summary>
        /// ID of a dynamic gift requested from the server and not yet arrived; 0 means nothing is
        /// pending, so a gift with ID 0 can never be waited on.
        /// </summary>
        uint mInstID = 0;

        /// <summary>
        /// Counter that gives TestDynamicGift instances IDs 1, 2, 3 and so on, one per call.
        /// </summary>
        uint mDebugDynamicGiftID = 0;

        public GiftLogic()
        {
            // Registering as listener is what routes OnDynamicGiftAdd calls here once the manager
            // gains an instance.
            DynamicGiftManager.Instance().SetListener(this);

            PKit.MessageCenter.Instance().Register<SS2C_Common.NotifyUseGift>(this.OnNetNotifyUseGift);

            PKit.MessageCenter.Instance().Register<OS2C_Common.ReplyDynamicGiftDetail>(this.OnReplyDynamicGiftDetail);

            // Slots are allocated up front so MergeGift can reset and reuse them instead of
            // creating new details on each merge.
            for (int i = 0; i < MAX_GIFT_DETAIL_COUNT; ++i)
            {
                m_MergeGiftDetail[i] = new Data.ItemGiftDetail();
            }
        }

        public static GiftLogic Instance()
        {
            // The first call constructs the object, which also performs the handler registrations;
            // later calls return the same object.
            if (s_GiftLogic == null)
            {
                s_GiftLogic = new GiftLogic();
            }

            return s_GiftLogic;
        }

        public void OnReplyDynamicGiftDetail(OS2C_Common.ReplyDynamicGiftDetail data)
        {
            // Only hands the raw data to the manager; showing the dialog happens in
            // OnDynamicGiftAdd, the listener callback.
            DynamicGiftManager.Instance().AddGiftInst(data.data);
        }

        /// <summary>
        /// Activity views are refreshed for every added instance, but the dialog opens only for the
        /// ID ShowDynamicGift is waiting on. Example: ShowDynamicGift(42) with nothing cached sets
        /// mInstID to 42; if instance 7 arrives first, it only refreshes the activities; when 42
        /// arrives, mInstID goes back to 0 and the dialog opens.
        /// </summary>
        public void OnDynamicGiftAdd(DynamicGiftInst tInst)
        {
            WebActivityLogic.Instance().OnDynamicGiftAdd();

            BillboardActivityLogic.Instance().OnDynamicGiftDetailChange(tInst.dynamicGiftID);

            if (mInstID != 0 && mInstID == tInst.dynamicGiftID)
            {
                // Cleared before showing so a second add of the same ID doesn't open the dialog
                // again.
                mInstID = 0;
                this.ShowDynamicGift(tInst);
            }
        }

        void OnNetNotifyUseGift(SS2C_Common.NotifyUseGift data)
        {
            // Success needs no feedback; only failure codes reach the switch.
            if (data.result_code == (ushort)SS2C_Common.NotifyUseGift.ResultCode.SUCCESS)
            {
                return;
            }

            switch (data.result_code)
            {
                case (ushort)SS2C_Common.NotifyUseGift.ResultCode.NEED_MORE_ITEM_SPACE:
                    {
                        // The one message argument is the number of bag slots the server reports
                        // as needed.
                        World.SystemInfoArgs tArg = new World.SystemInfoArgs(1);
                        tArg.SetValue(0, data.need_item_slot_num);
                        SystemInfoManager.Instance().ShowSystemInfo((int)XSHD_Common.SYSTEM_INFO_ENUM.NOT_ENOUGH_BAG_SPACE_USER_GIFT, tArg, null, null);
                    }
                    break;

                case (ushort)SS2C_Common.NotifyUseGift.ResultCode.ALREADY_GET_FIRST_CHARGE:
                    {
                        SystemInfoManager.Instance().ShowSystemInfo((int)XSHD_Common.SYSTEM_INFO_ENUM.ALREADY_GET_FIRST_CHARGE, null, null, null);
                    }
                    break;

                default:
                    // Codes without a case get no message for the player and are only logged.
                    Module.Log.Error("GiftLogic.OnNetNotifyUseGift unhandle error code:" + data.result_code);
                    break;
            }
        }

        /// <summary>
        /// A cached instance is shown right away; otherwise the dialog waits until the server's
        /// reply arrives.
        /// </summary>
        public void ShowDynamicGift(uint instID)
        {
            // Dropped first so a previous gift's instance isn't kept while a new one is awaited.
            m_DynamicGiftInst = null;

            DynamicGiftInst tData = DynamicGiftManager.Instance().GetGiftInst(instID);
            if (tData != null)
            {
                ShowDynamicGift(tData);
                return;
            }

            // A later call with another ID overwrites this, so only the most recent request opens
            // the dialog.
            mInstID = instID;

            this.RequestDynamicGiftContent(mInstID);
        }

        /// <summary>
        /// Sends the request and returns at once; the reply arrives in OnReplyDynamicGiftDetail.
        /// </summary>
        public void RequestDynamicGiftContent(uint gift_id)
        {
            TELNERIO.Proto.C2OS_Common.RequestDynamicGiftDetail tData = new TELNERIO.Proto.C2OS_Common.RequestDynamicGiftDetail();
            tData.gift_id = gift_id;
            World.CommManager.Instance().Send(tData);
        }

        /// <summary>
        /// Also reached from OnDynamicGiftAdd; the pending ID is reset even when tInst is null, so
        /// a failed show stops the wait.
        /// </summary>
        public void ShowDynamicGift(DynamicGiftInst tInst)
        {
            // 重置下状态
            mInstID = 0;

            if (tInst == null)
            {
                Module.Log.Error("GiftLogic.ShowDynamicGift no inst");
                return;
            }

            m_DynamicGiftInst = tInst;

            ShowDialog();
        }

        void ShowDialog()
        {
            // The first show loads the panel asset asynchronously and continues in
            // OnResourceReady; later shows reuse the existing dialog.
            if (m_Dialog == null)
            {
                UIAssets.LoadUIPanel("ItemDetailPanel.dat", this.OnResourceReady);
            }
            else
            {
                ShowConfirmPanel();
            }
        }

        void OnResourceReady(float progress)
        {
            // The progress callback can report partial values; only a completed load goes on to
            // create the dialog.
            if (progress >= 1.0f)
            {
                this.ShowConfirmPanel();
            }
        }

        void ShowConfirmPanel()
        {
            // Created, registered with AddDialog and given its open and dispose handlers only once
            // per dialog lifetime; its contents are filled in OnDialogOpen, not here.
            if (m_Dialog == null)
            {
                m_Dialog = UIAssets.CreateDialog<ItemGiftDetailDialog>("ItemDetailPanel.dat", "ItemGiftDetailDialog");
                AddDialog(m_Dialog);
                m_Dialog.openDialogHandle += this.OnDialogOpen;
                m_Dialog.disposeHandle += this.OnDialogDispose;
            }
            m_Dialog.Show();
        }

        void OnDialogOpen()
        {
            this.UpdatePanel();
        }

        void OnDialogDispose()
        {
            // Clearing the reference makes the next ShowDialog load the asset and build a new
            // dialog.
            m_Dialog = null;
        }

        void UpdatePanel()
        {
            // Cleared first so entries from a previous gift with more entries don't remain; with a
            // null instance the panel stays empty, because the static overload returns at once.
            m_Dialog.Clear();
            GetDynamicGiftContent(m_DynamicGiftInst, m_Dialog);
        }

        /// <summary>
        /// 根据配置获取文本描述
        /// </summary>
        public static string GetItemGiftContent(uint itemGiftID)
        {
            // The template depends on both the gift ID and the main player's job; an unknown pair
            // gives an empty string.
            ItemGiftTemplate tGiftTemplate = Data.ItemGiftTemplateData.Instance().GetItemGiftTemplate(itemGiftID, World.AoI.MainPlayer.Instance().GetJob());
            if (tGiftTemplate == null)
            {
                return string.Empty;
            }
            // Uses the global count format, one entry per line, and the "contains" header as the
            // first line.
            return GetItemGiftContent(tGiftTemplate, Data.GlobalStringData.GIFT_COUNT, "\n", Data.GlobalStringData.GIFT_CONAIN_DESC);
        }

        /// <summary>
        /// Formats each usable entry with count_desc and joins them with seperator. Example: an
        /// item named N with value 2 and a non-item entry whose type text is T with value 5, using
        /// the defaults, give "[q]Nx2[-],Tx5", where q is the colour for the item's quality.
        /// </summary>
        public static string GetItemGiftContent(ItemGiftTemplate tGiftTemplate, string count_desc = "{0}x{1}", string seperator = ",", string pre_desc = "")
        {
            if (tGiftTemplate == null)
            {
                return string.Empty;
            }

            s_StringBuilder.Remove(0, s_StringBuilder.Length);

            // The header is written only when pre_desc is non-empty, so the default "" gives no
            // leading line.
            if (pre_desc != string.Empty)
            {
                s_StringBuilder.AppendLine(pre_desc);
            }

            List<Data.ItemGiftDetail> tDetails = tGiftTemplate.GetGiftDetail();

            string tContent;
            bool tNeedSeperator = false;

            foreach (Data.ItemGiftDetail tDetail in tDetails)
            {
                // Entries with no value or no type are skipped and take no separator.
                if (tDetail.giftValue == 0 || tDetail.giftType == (int)GiftDefine.GIFT_TYPE.NONE)
                {
                    continue;
                }

                // 道具
                if (tDetail.giftType == (int)GiftDefine.GIFT_TYPE.ITEM_TEMPLATE)
                {
                    Data.ItemTemplate tItemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(tDetail.giftID);
                    // Item entries whose template can't be found are dropped without a message.
                    if (tItemTemplate == null)
                    {
                        continue;
                    }

                    tContent = string.Format(count_desc, tItemTemplate.Name, tDetail.giftValue);
                    // Wraps the text in colour markup, picking the colour by the item's quality as
                    // an index into ITEM_QUALITY_COLOR.
                    tContent = string.Format("[{0}]{1}[-]", Data.GlobalStringData.ITEM_QUALITY_COLOR[tItemTemplate.Quality], tContent);
                }
                // 其他类型，已经在模板中预设了
                else
                {
                    // Non-item types show their preset type text, indexed by giftType, so the type
                    // must be a valid index into GIFT_TYPE_TEXT.
                    tContent = string.Format(count_desc, Data.GlobalStringData.GIFT_TYPE_TEXT[tDetail.giftType], tDetail.giftValue);
                }

                if (!string.IsNullOrEmpty(tContent))
                {
                    // The separator goes only between two written entries, never before the first
                    // or after the last.
                    if (tNeedSeperator)
                    {
                        s_StringBuilder.Append(seperator);
                    }

                    tNeedSeperator = true;
                    
                    s_StringBuilder.Append(tContent);
                }
            }

            return s_StringBuilder.ToString();
        }

        /// <summary>
        /// Fixed-format variant: the header line, then each entry formatted with GIFT_COUNT on its
        /// own line, the last one also ending in a line break.
        /// </summary>
        public static string GetItemGiftContent(ItemGiftTemplate tGiftTemplate)
        {
            if (tGiftTemplate == null)
            {
                return string.Empty;
            }
                
            s_StringBuilder.Remove(0, s_StringBuilder.Length);
            s_StringBuilder.AppendLine(Data.GlobalStringData.GIFT_CONAIN_DESC);

            List<Data.ItemGiftDetail> tDetails = tGiftTemplate.GetGiftDetail();
            
            string tContent;
            foreach (Data.ItemGiftDetail tDetail in tDetails)
            {
                if (tDetail.giftValue == 0 || tDetail.giftType == (int)GiftDefine.GIFT_TYPE.NONE)
                {
                    continue;
                }
                    
                // 道具
                if (tDetail.giftType == (int)GiftDefine.GIFT_TYPE.ITEM_TEMPLATE)
                {
                    Data.ItemTemplate tItemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(tDetail.giftID);
                    if (tItemTemplate == null)
                    {
                        continue;
                    }
                        
                    tContent = string.Format(Data.GlobalStringData.GIFT_COUNT, tItemTemplate.Name, tDetail.giftValue);
                    tContent = string.Format("[{0}]{1}[-]", Data.GlobalStringData.ITEM_QUALITY_COLOR[tItemTemplate.Quality], tContent);
                }
                // 其他类型，已经在模板中预设了
                else
                {
                    tContent = string.Format(Data.GlobalStringData.GIFT_COUNT, Data.GlobalStringData.GIFT_TYPE_TEXT[tDetail.giftType], tDetail.giftValue);
                }

                if (!string.IsNullOrEmpty(tContent))
                {
                    s_StringBuilder.AppendLine(tContent);
                }
            }

            return s_StringBuilder.ToString();
        }

        /// <summary>
        /// Pushes each usable entry to the listener with consecutive indices, so skipped entries
        /// leave no gap. Example: entries [type 0 with value 0, item, score] give the item index 0
        /// and the score index 1.
        /// </summary>
        public static void GetItemGiftContent(Data.ItemGiftTemplate tGiftTemplate, IItemGiftUIListener listener)
        {
            if (listener == null || tGiftTemplate == null)
            {
                return;
            }

            List<Data.ItemGiftDetail> tDetails = tGiftTemplate.GetGiftDetail();

            int tIndex = 0;

            foreach (Data.ItemGiftDetail tDetail in tDetails)
            {
                if (FillGiftContent(tIndex, tDetail.giftType, tDetail.giftID, tDetail.giftValue, listener))
                {
                    ++tIndex;
                }
            }
        }

        /// <summary>
        /// Resolves one entry into atlas, icon, quality frame, effect and text. Every out value is
        /// set to a default first, so all of them are defined even on the false return, which
        /// happens only when an item template is missing.
        /// </summary>
        public static bool GetGiftContent(UInt16 giftType, UInt32 giftID, int giftValue, out UIAtlas atlas, out string icon, out string quality, out string quality_fx,  out string giftTypeName, out string typeDesc)
        {
            atlas = UIAssets.GetItemAtlas();
            icon = string.Empty;
            quality = string.Empty;
            quality_fx = string.Empty;
            giftTypeName = string.Empty;
            typeDesc = string.Empty;
            
            switch (giftType)
            {
                // 道具
                case (ushort)GiftDefine.GIFT_TYPE.ITEM_TEMPLATE:
                    string msg;
                    Data.ItemTemplate tItemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(giftID);
                    if (tItemTemplate == null)
                    {
                        return false;
                    }
                    // The type name for item entries is taken from GIFT_TYPE_TEXT, the same table
                    // the non-item cases use.
                    giftTypeName = GlobalStringData.GIFT_TYPE_TEXT[giftType];

                    msg = string.Format(GlobalStringData.GIFT_COUNT, tItemTemplate.Name, giftValue);
                    typeDesc = string.Format("[{0}]{1}[-]", GlobalStringData.ITEM_QUALITY_COLOR[tItemTemplate.Quality], msg);

                    atlas = UIAssets.GetItemAtlas(tItemTemplate);
                    icon = tItemTemplate.Icon;
                    quality = GlobalStringData.ITEM_QUALITY_SPRITE[tItemTemplate.Quality];
                    quality_fx = GlobalStringData.ITEM_QUALITY_FX[tItemTemplate.Quality];
                    break;

                // Score gifts use the money formatter inside ADD_SCORE_FORMAT, the type's own icon
                // and the gold quality frame; the atlas and effect keep their defaults.
                case (ushort)GiftDefine.GIFT_TYPE.ADD_SCORE_GIFT:
                    giftTypeName = GlobalStringData.GIFT_TYPE_TEXT[giftType];
                    msg = World.TextParser.FormatMoney(giftValue);
                    typeDesc = string.Format(GlobalStringData.ADD_SCORE_FORMAT, msg);

                    icon = GlobalStringData.GIFT_TYPE_ICON[giftType];
                    quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)ITEM_QUALITY.GOLD];
                    break;

               // Any other type puts the raw value into ADD_SCORE_FORMAT and shows the gold frame;
               // quality_fx stays empty.
               default:
                    giftTypeName = GlobalStringData.GIFT_TYPE_TEXT[giftType];
                    typeDesc = string.Format(GlobalStringData.ADD_SCORE_FORMAT, giftValue);

                    icon = GlobalStringData.GIFT_TYPE_ICON[giftType];
                    quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)ITEM_QUALITY.GOLD];
                    break;
            }

            return true;
        }
        
        static bool FillGiftContent(int index, UInt16 giftType, UInt32 giftID, int giftValue, IItemGiftUIListener listener)
        {
            // Skipped only when both type and value are 0; a zero type with a non-zero value is
            // still resolved.
            if (giftType == 0 && giftValue == 0)
            {
                return false;
            }

            UIAtlas atlas;
            string icon, quality, quality_fx, giftTypeName, typeDesc;

            if (!GetGiftContent(giftType, giftID, giftValue, out atlas, out icon, out quality, out quality_fx, out giftTypeName, out typeDesc))
            {
                return false;
            }

            if (listener != null)
            {
                listener.SetItemGiftContent(index, atlas, icon, quality, quality_fx, giftTypeName, typeDesc);
            }

            return true;
        }

        public static void GetItemGiftContent(UInt16 itemGiftID, IItemGiftIconListener listener)
        {
            // The template is chosen by gift ID and the main player's job; a null result is
            // ignored by the next overload.
            ItemGiftTemplate tGiftTemplate = Data.ItemGiftTemplateData.Instance().GetItemGiftTemplate(itemGiftID, World.AoI.MainPlayer.Instance().GetJob());

            GetItemGiftContent(tGiftTemplate, listener);
        }

        /// <summary>
        /// Same index compaction as the UI-listener overload, but each entry is resolved through
        /// GetGiftItemDetail and delivered to an icon listener.
        /// </summary>
        public static void GetItemGiftContent(ItemGiftTemplate tGiftTemplate, IItemGiftIconListener listener)
        {
            if (listener == null || tGiftTemplate == null)
            {
                return;
            }

            List<Data.ItemGiftDetail> tDetails = tGiftTemplate.GetGiftDetail();

            int tIndex = 0;

            foreach (Data.ItemGiftDetail tDetail in tDetails)
            {
                if (FillGiftContent(tIndex, tDetail.giftType, tDetail.giftID, tDetail.giftValue, listener))
                {
                    ++tIndex;
                }
            }
        }

        public static void GetDynamicGiftContent(uint dymanicID, IItemGiftIconListener listener)
        {
            // ID 0 means no gift and is ignored.
            if (dymanicID == 0)
            {
                return;
            }

            DynamicGiftInst tInst = DynamicGiftManager.Instance().GetGiftInst(dymanicID);
            if (tInst == null)
            {
                // A missing instance is requested through WebActivityLogic, and nothing is filled;
                // the listener isn't kept, so content appears only if the caller asks again after
                // the instance arrives.
                WebActivityLogic.Instance().RequestDynamicGiftDetail(dymanicID);
                return;
            }

            GetDynamicGiftContent(tInst, listener);
        }

        public static void GetDynamicGiftContent(DynamicGiftInst giftInst, IItemGiftIconListener listener)
        {
            if (giftInst== null || giftInst == null)
            {
                return;
            }

            // Dynamic entries use the same index compaction as the template overloads.
            List<DynamicGiftDetail> tDetails = giftInst.refGiftDetail;

            int tIndex = 0;

            foreach (DynamicGiftDetail tDetail in tDetails)
            {
                // The instance's value is cast to int because FillGiftContent takes an int.
                if (FillGiftContent(tIndex, tDetail.giftType, tDetail.giftID, (int)tDetail.giftValue, listener))
                {
                    ++tIndex;
                }
            }
        }

        /// <summary>
        /// Looks only at the first detail, even if it has no type or value, and returns whether
        /// GetGiftItemDetail could resolve it; only the icon and the item ID are passed back to the
        /// caller.
        /// </summary>
        public static bool GetFirstGiftInfo(Data.ItemGiftTemplate tTemplate, out string icon, out uint giftItemID)
        {
            icon = string.Empty;
            giftItemID = 0;

            if (tTemplate == null)
            {
                return false;
            }

            List<Data.ItemGiftDetail> tDetails = tTemplate.GetGiftDetail();
            if (tDetails == null || tDetails.Count == 0)
            {
                return false;
            }

            Data.ItemGiftDetail tFirstGiftDetail = tDetails[0];
            if(tFirstGiftDetail == null)
            {
                return false;
            }

            UIAtlas atlas;
            string tQuality, tName, tTypeDesc, tquality_fx;
            uint retItemID;

            return GetGiftItemDetail(tFirstGiftDetail.giftType,
                                     tFirstGiftDetail.giftID,
                                     tFirstGiftDetail.giftValue,
                                     out giftItemID, out atlas, out icon, out tTypeDesc, out tName, out tQuality, out tquality_fx, out retItemID);
        }
        /// <summary>
        /// 当类型为 道具 或 金币等系统物品时 GiftItemID为itemTemplateID
        /// </summary>
        public static bool GetGiftItemDetail(
                                      UInt16 giftType, 
                                      UInt32 giftID, 
                                      int giftValue, 
                                      out uint giftItemID,
                                      out UIAtlas atlas, 
                                      out string itemIcon, out string typeDesc, out string itemName, out string itemQuality, out string quality_fx, out uint ItemUtilityID)
        { 
            // Every out value gets a default so the false returns leave them all defined.
            giftItemID = 0;
            atlas = UIAssets.GetItemAtlas();
            itemIcon = string.Empty;
            itemName = string.Empty;
            itemQuality = string.Empty;
            typeDesc = string.Empty;
            quality_fx = string.Empty;
            ItemUtilityID = 0;

            // Score gifts use the money formatter; other types show the plain number, so a value
            // of 1500 becomes "1500".
            if (giftType == (int)GiftDefine.GIFT_TYPE.ADD_SCORE_GIFT)
            {
                typeDesc = World.TextParser.FormatMoney(giftValue);
            }
            else
            {
                typeDesc = String.Format("{0}", giftValue);
            }

            atlas = UIAssets.GetItemAtlas();
            switch (giftType)
            {
                // 道具
                case (ushort)GiftDefine.GIFT_TYPE.SMALL_RIDE:
                    {
                        // Small ride entries keep every default and still return true with
                        // giftItemID 0.
                        break;
                    }
                // Items and fragments both read their own item template, and giftItemID is the
                // gift ID itself.
                case (ushort)GiftDefine.GIFT_TYPE.ITEM_TEMPLATE:
                case (ushort)GiftDefine.GIFT_TYPE.FRAGMENT_TEMPLATE:
                    Data.ItemTemplate tItemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(giftID);
                    if (tItemTemplate == null)
                    {
                        return false;
                    }
                    atlas = UIAssets.GetItemAtlas(tItemTemplate);
                    itemIcon = tItemTemplate.Icon;
                    itemName = string.Format("[{0}]{1}[-]", GlobalStringData.ITEM_QUALITY_COLOR[tItemTemplate.Quality], tItemTemplate.Name);
                    itemQuality = GlobalStringData.ITEM_QUALITY_SPRITE[tItemTemplate.Quality];
                    quality_fx = GlobalStringData.ITEM_QUALITY_FX[tItemTemplate.Quality];

                    giftItemID = giftID;
                    break;

                default:
                    // Other types are shown through the item template that RewardItemHelper maps
                    // the type to; the atlas stays the default and quality_fx stays empty.
                    uint tItemID = World.Item.RewardItemHelper.GetGiftItemID(giftType);
                    Data.ItemTemplate tTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(tItemID);
                    if (tTemplate == null)
                    {
                        return false;
                    }

                    itemName = string.Format("[{0}]{1}[-]", GlobalStringData.ITEM_QUALITY_COLOR[tTemplate.Quality], tTemplate.Name);
                    itemIcon = tTemplate.Icon;
                    itemQuality = GlobalStringData.ITEM_QUALITY_SPRITE[tTemplate.Quality];

                    giftItemID = tItemID;

                    // For item utility gifts, the gift's own ID is returned as ItemUtilityID,
                    // while giftItemID holds the mapped display item.
                    if (giftType == (ushort)GiftDefine.GIFT_TYPE.ADD_ITEM_UTILITY)
                    {
                        ItemUtilityID = giftID;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Overload for icon listeners: the same zero check as the UI-listener version, then
        /// forwards the resolved fields along with the display item ID and the utility ID.
        /// </summary>
        static bool FillGiftContent(int index, UInt16 giftType, UInt32 iD, int giftValue, IItemGiftIconListener listener)
        {
            if (giftType == 0 && giftValue == 0)
            {
                return false;
            }

            string itemIcon, itemName, itemQuality, typeDesc, quality_fx;
            uint giftItemID = 0;
            uint tRetItemID = 0;
            UIAtlas atlas = null;
            if (!GetGiftItemDetail(giftType, iD, giftValue,
                                         out giftItemID, out atlas,
                                          out itemIcon, out typeDesc, out itemQuality,  out itemName, out quality_fx, out tRetItemID))
            {
                return false;
            }

            if (listener != null)
            {
                listener.SetItemGiftContent(index, atlas, itemIcon, itemQuality, typeDesc, itemName, quality_fx, giftItemID, tRetItemID);
            }

            return true;
        }

        /// <summary>
        /// 合并奖励
        /// </summary>
        public bool MergeGift(List<uint> giftIDList, IItemGiftIconListener listener)
        {
            // All slots are reset so totals from the previous merge don't carry over.
            for (int i = 0; i < MAX_GIFT_DETAIL_COUNT; ++i)
            {
                m_MergeGiftDetail[i].Reset();
            }

            // Each ID resolves to a template for the player's job; IDs without a template add
            // nothing.
            foreach (UInt32 tGiftID in giftIDList)
            {
                Data.ItemGiftTemplate tItemGiftTemplate = Data.ItemGiftTemplateData.Instance().GetItemGiftTemplate(tGiftID, World.AoI.MainPlayer.Instance().GetJob());
                if (tItemGiftTemplate == null)
                {
                    continue;
                }

                AppendMergeGiftDetail(tItemGiftTemplate);
            }

            Data.ItemGiftDetail tGiftDetail = null;

            // Slot i is sent as listener index i, so indices aren't compacted as in the template
            // overloads. Example: templates {item 5 ×2, score ×100} and {item 5 ×3} give slot 0
            // item 5 with value 5 and slot 1 the score with value 100. The method returns true
            // whatever was filled.
            for (int i = 0; i < MAX_GIFT_DETAIL_COUNT; ++i)
            {
                tGiftDetail = m_MergeGiftDetail[i];
                if (tGiftDetail == null)
                {
                    continue;
                }

                FillGiftContent(i, tGiftDetail.giftType, tGiftDetail.giftID, tGiftDetail.giftValue, listener);
            }

            return true;
        }

        /// <summary>
        /// 追加奖励内容
        /// </summary>
        void AppendMergeGiftDetail(Data.ItemGiftTemplate tItemTemplate)
        {
            if (tItemTemplate == null)
            {
                return;
            }

            List<Data.ItemGiftDetail> tDetails = tItemTemplate.GetGiftDetail();
            Data.ItemGiftDetail tMergeDetail = null;

            // Every detail, zero-valued ones included, is routed to a slot with the same type and
            // ID or else to the first empty slot; once all slots hold other pairs, the detail is
            // logged and dropped.
            foreach (Data.ItemGiftDetail tDetail in tDetails)
            {
                tMergeDetail = this.GetValidMergeDetail(tDetail);

                if (tMergeDetail == null)
                {
                    Module.Log.Error("GiftLogic.AppendMergeGiftDetail fatal error");
                    continue;
                }

                ProcessAppendItemGiftDetail(tDetail, tMergeDetail);
            }
        }
        /// <summary>
        /// 获取可用礼包，需要获取相应的
        /// </summary>
        Data.ItemGiftDetail GetValidMergeDetail(Data.ItemGiftDetail tDetail)
        {
            Data.ItemGiftDetail tMergeDetail = null;
            // Slots are claimed from the front and aren't emptied during a merge, so a matching
            // slot can only come before the first empty one; returning that empty slot doesn't
            // miss a match.
            for (int i = 0; i < MAX_GIFT_DETAIL_COUNT; ++i)
            {
                tMergeDetail = m_MergeGiftDetail[i];
                if (tMergeDetail == null)
                {
                    continue;
                }

                if (tMergeDetail.IsEmpty())
                {
                    return tMergeDetail;
                }

                // 必须要求类型、ID一致
                if (tMergeDetail.giftType == tDetail.giftType && 
                    tMergeDetail.giftID == tDetail.giftID)
                {
                    return tMergeDetail;
                }
            }

            return null;
        }

        /// <summary>
        /// 处理礼包数值
        /// </summary>
        void ProcessAppendItemGiftDetail(Data.ItemGiftDetail tDetail, Data.ItemGiftDetail tMergeDetail)
        {
            if (tDetail == null || tMergeDetail == null)
            {
                return;
            }

            // For an empty slot this gives it the detail's type and ID; for a matching slot the
            // two are already equal, and only the value accumulates.
            tMergeDetail.giftType = tDetail.giftType;
            tMergeDetail.giftID = tDetail.giftID;
            tMergeDetail.giftValue += tDetail.giftValue;
        }

        /// <summary>
        /// 获取动态礼品的文本描述
        /// </summary>
        public string GetDynamicGiftContent(DynamicGiftInst tInst)
        {
            // Same layout as the fixed-format template text: the header, then one line per usable
            // dynamic entry, with items coloured by quality.
            s_StringBuilder.Remove(0, s_StringBuilder.Length);
            s_StringBuilder.AppendLine(Data.GlobalStringData.GIFT_CONAIN_DESC);

            List<DynamicGiftDetail> tDetails = tInst.refGiftDetail;

            string tContent;

            foreach (DynamicGiftDetail tDetail in tDetails)
            {
                if (tDetail.giftValue == 0 || tDetail.giftType == (int)GiftDefine.GIFT_TYPE.NONE)
                {
                    continue;
                }

                // 道具
                if (tDetail.giftType == (int)GiftDefine.GIFT_TYPE.ITEM_TEMPLATE)
                {
                    Data.ItemTemplate tItemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(tDetail.giftID);
                    if (tItemTemplate == null)
                    {
                        continue;
                    }

                    tContent = string.Format(Data.GlobalStringData.GIFT_COUNT, tItemTemplate.Name, tDetail.giftValue);
                    tContent = string.Format("[{0}]{1}[-]", Data.GlobalStringData.ITEM_QUALITY_COLOR[tItemTemplate.Quality], tContent);
                }
                // 其他类型，已经在模板中预设了
                else
                {
                    tContent = string.Format(Data.GlobalStringData.GIFT_COUNT, Data.GlobalStringData.GIFT_TYPE_TEXT[tDetail.giftType], tDetail.giftValue);
                }

                if (!string.IsNullOrEmpty(tContent))
                {
                    s_StringBuilder.AppendLine(tContent);
                }
            }

            return s_StringBuilder.ToString();
        }

        /// <summary>
        /// Local test path: builds a dynamic gift from a template for the player's job under the
        /// next debug ID, adds it to the manager, then shows it; the instance is then found in the
        /// cache, so no request is sent.
        /// </summary>
        public void TestDynamicGift(UInt16 itemGiftID)
        {
            Data.ItemGiftTemplate tGiftTemplate = Data.ItemGiftTemplateData.Instance().GetItemGiftTemplate(itemGiftID, World.AoI.MainPlayer.Instance().GetJob());
            if (tGiftTemplate == null)
            {
                return;
            }

           ++mDebugDynamicGiftID;

            TELNERIO.Common.ItemGiftDef.DynamicGiftData tGiftData = new TELNERIO.Common.ItemGiftDef.DynamicGiftData();
            tGiftData.dynamic_gift_id = mDebugDynamicGiftID;
            tGiftData.gift_list = new List<TELNERIO.Common.ItemGiftDef.DynamicGiftDetailData>();

            List<Data.ItemGiftDetail> tDetails = tGiftTemplate.GetGiftDetail();
            foreach (Data.ItemGiftDetail tDetail in tDetails)
            {
                TELNERIO.Common.ItemGiftDef.DynamicGiftDetailData tData = new TELNERIO.Common.ItemGiftDef.DynamicGiftDetailData();
                // Template values are cast to the types the dynamic gift data uses, and the type,
                // value and ID are copied for each entry.
                tData.gift_type = (ushort)tDetail.giftType;
                tData.val = (uint)tDetail.giftValue;
                tData.id = tDetail.giftID;

                tGiftData.gift_list.Add(tData);
            }

            DynamicGiftManager.Instance().AddGiftInst(tGiftData);

            ShowDynamicGift(mDebugDynamicGiftID);
        }
    }

}
