/*
 * Keeps the client's mail cache and the mail dialog in step with server mail messages and player
 * actions. The constructor registers the server message handlers and makes this object the
 * listener of the shared MailInstManager. Handlers write into that manager, and the
 * On...Add/Update/Remove listener methods either refresh the open dialog directly or set m_bDirty.
 * Update then rebuilds the sorted snapshot m_pMails with copyMail and, when its order or members
 * changed, redraws the whole list through resetAllMail. Detail slots in updateDetail and raw click
 * indexes in calcAttachmentIndex share one order: money, smoney, then the attachments.
 */
using System;
using System.Collections.Generic;
using PKit;
using Module;
using Engine;
using Engine.Utility;
using Data;
using SeltaTec;
using World;
using Data;
using World.Item;
using World.Quest;
using World.AoI;
using Game.UI;
using VFS;

namespace Game.GameLogic
{
    public class MailLogic : LogicBase, World.IMailInstListener
    {
        private static MailLogic ms_singleton = null;
        /// <summary>
        /// Each construction registers every handler and sets the listener again, so the object is
        /// normally reached through Instance, which builds it at most once.
        /// </summary>
        public MailLogic()
        {
            MessageCenter.Instance().Register<OS2C_MAIL.NotifyUnreadMails>(OnNetNotifyUnreadMails);          //未读邮件通知
            MessageCenter.Instance().Register<OS2C_MAIL.ReplyMailProfileList>(OnNetReplyMailProfileList);    //邮件列表
            MessageCenter.Instance().Register<OS2C_MAIL.ReplyReadMail>(OnNetReplyReadMail);                  //邮件信息

            MessageCenter.Instance().Register<OS2C_MAIL.NotifyDelMail>(OnNetNotifyDelMail);                //删除邮件
            MessageCenter.Instance().Register<OS2C_MAIL.ReplyTakeMoney>(OnNetReplyTakeMoney);               //提取金钱
            MessageCenter.Instance().Register<OS2C_MAIL.ReplyTakeItem>(OnNetReplyTakeItem);                 //提取物品
            MessageCenter.Instance().Register<OS2C_MAIL.ReplyTakePet>(OnNetReplyTakePet);                   //提取宠物
            MessageCenter.Instance().Register<OS2C_MAIL.ReplyTakeAllExt>(OnNetReplyTakeAllExt);             //提取全部附件 
            MessageCenter.Instance().Register<S2C_Common.NotifyPlayerMailOpt>(OnNetNotifyPlayerMailOpt);    //邮件失败原因

            //用户数据
            World.WorldSingleton<World.MailInstManager>.Instance().SetListener(this);
        }

        public static MailLogic Instance() 
	    {
		   if (ms_singleton == null)
			  ms_singleton = new MailLogic();

		   return ms_singleton;
	    }

        /// <summary>
        /// Empties both the sorted snapshot and the manager's cache. The selected mail ID and the
        /// dialog are left as they are.
        /// </summary>
        public override void Clear()
        {
            base.Clear();

            m_pMails.Clear();
            World.WorldSingleton<World.MailInstManager>.Instance().Clear();
        }

        /// <summary>
        /// Each part is removed only when the reply reports it. Money is removed when the flag is
        /// set, each item and pet is removed by its reported slot idx, and the gift is removed from
        /// slot 0. handleTakeResult then runs once for the whole reply.
        /// </summary>
        void OnNetReplyTakeAllExt(OS2C_MAIL.ReplyTakeAllExt msg)
        {
            if (msg.is_success_money_and_smoney)
            {
                World.WorldSingleton<World.MailInstManager>.Instance().RemoveMoney(msg.mail_id);
            }
            foreach (var v in msg.items_rlt)
            {
                World.WorldSingleton<World.MailInstManager>.Instance().RemoveAttachment(msg.mail_id, v.idx);
            }
            foreach (var v in msg.pets_rlt)
            {
                World.WorldSingleton<World.MailInstManager>.Instance().RemoveAttachment(msg.mail_id, v.idx);
            }
            if (msg.is_success_gift)
            {
                World.WorldSingleton<World.MailInstManager>.Instance().RemoveAttachment(msg.mail_id, 0);
            }
            handleTakeResult(msg.mail_id);
        }

        /// <summary>
        /// Code 0 is ignored. Any other code is logged as an error first; codes 10 and 14 also show
        /// a system message, and all other codes are only logged.
        /// </summary>
        void OnNetNotifyPlayerMailOpt(S2C_Common.NotifyPlayerMailOpt msg)
        {
            if (msg.result_code == 0)
            {
                return;
            }

            Log.Error("MailLogic.OnNetNotifyPlayerMailOpt unhandle errorCode:" + msg.result_code);
            switch (msg.result_code)
            {
                case 10://对方包裹已满
                    SystemInfoManager.Instance().ShowSystemInfo(6203);
                    break;
                case 14://你的背包已满
                    SystemInfoManager.Instance().ShowSystemInfo(7003);
                    break;
            }
        }

        /// <summary>
        /// Like the gift branch of OnNetReplyTakeAllExt, this treats slot 0 as the gift slot.
        /// </summary>
        void takeGift(OS2C_MAIL.ReplyTakeGift msg)
        {
            World.WorldSingleton<World.MailInstManager>.Instance().RemoveAttachment(msg.mail_id, 0);
            handleTakeResult(msg.mail_id);
        }

        void OnNetReplyTakePet(OS2C_MAIL.ReplyTakePet msg)
        {
            World.WorldSingleton<World.MailInstManager>.Instance().RemoveAttachment(msg.mail_id, msg.mail_pet_slot_id);
            handleTakeResult(msg.mail_id);
        }

        void OnNetReplyTakeItem(OS2C_MAIL.ReplyTakeItem msg)
        {
            World.WorldSingleton<World.MailInstManager>.Instance().RemoveAttachment(msg.mail_id, msg.mail_item_slot_id);
            handleTakeResult(msg.mail_id);
        }

        void OnNetReplyTakeMoney(OS2C_MAIL.ReplyTakeMoney msg)
        {
            World.WorldSingleton<World.MailInstManager>.Instance().RemoveMoney(msg.mail_id);
            handleTakeResult(msg.mail_id);
        }

        void OnNetNotifyDelMail(OS2C_MAIL.NotifyDelMail msg)
        {
            foreach (var v in msg.del_mail_list)
            {
                World.WorldSingleton<World.MailInstManager>.Instance().RemoveMail(v);
            }
        }

        void OnNetReplyReadMail(OS2C_MAIL.ReplyReadMail msg)
        {
            World.MailInst mailInst = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(msg.mail_data.mail_id);
            // The read state is checked before AddMail merges the reply, so it reflects the cached
            // state from before this read. The count is clamped, so an unread count of 0 stays at
            // 0 instead of becoming -1.
            if (mailInst != null && mailInst.IsRead() == false)
            {
                int unreadCount = World.WorldSingleton<World.MailInstManager>.Instance().GetUnreadCount();
                unreadCount--;
                if (unreadCount < 0) unreadCount = 0;
                World.WorldSingleton<World.MailInstManager>.Instance().SetUnreadCount(unreadCount);
            }

            World.WorldSingleton<World.MailInstManager>.Instance().AddMail(msg.mail_data);
        }

        //邮件列表
        void OnNetReplyMailProfileList(OS2C_MAIL.ReplyMailProfileList msg)
        {
            // Mails are only added or refreshed here; cached mails that are missing from the list
            // are not removed.
            foreach (var mail in msg.mail_profile_list)
            {
                World.WorldSingleton<World.MailInstManager>.Instance().AddMail(mail);
            }
        }

        //有新邮件 
        void OnNetNotifyUnreadMails(OS2C_MAIL.NotifyUnreadMails msg)
        {
            // The server values replace the cached counts outright and are cast to int.
            World.WorldSingleton<World.MailInstManager>.Instance().SetUnreadCount((int)msg.unread_mails_num);
            World.WorldSingleton<World.MailInstManager>.Instance().SetTotalCount((int)msg.total_num);
        }

        public void RequestMailInfo(bool bAll)
        {
            C2OS_MAIL.RequestMailProfileList req = new C2OS_MAIL.RequestMailProfileList();
            req.is_for_all = bAll;
            CommManager.Instance().Send(req);
        }

        //回应结果
        void handleTakeResult(ulong mailID)
        {
            // Runs after any take reply, once the removal has been applied. The system message
            // appears only when the mail is IsPlain at that point; an unknown mail ID does
            // nothing.
            World.MailInst mailInst = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(mailID);
            if (mailInst == null) return;
            if (mailInst.IsPlain())
            {
                SystemInfoManager.Instance().ShowSystemInfo(6201);
            }
        }

        //触发打开邮件界面
        public void OnTriggerOpenMail()
        {
            OpenMailDialog();
        }

        //触发附件点击事件
        public void OnTriggerAttachment(int index)
        {
            // index is the raw slot clicked in the dialog, counted the way updateDetail lays the
            // slots out; calcAttachmentIndex turns it into a kind and an array index.
            if (m_selMailID == 0) return;
            World.MailInst m = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(m_selMailID);
            if (m == null) return;

            int type;
            int innerIndex;
            calcAttachmentIndex(m, index, out type, out innerIndex);

            switch (type)
            {
                case 0://empty
                    break;
                case 1://铜钱
                    ItemDetailLogic.Instance().ShowItemDetail(GlobalValueData.REWARD_ITEMID[0], 0);
                    break;
                case 2://元宝
                    // The bind flag selects which REWARD_ITEMID entry is shown for the smoney
                    // slot.
                    int id = m.isBindSMoney ? 8 : 1;
                    ItemDetailLogic.Instance().ShowItemDetail(GlobalValueData.REWARD_ITEMID[id], 0);
                    break;
                case 3://附件
                    World.MailAttachment[] attachments = m.GetAllAttachment();
                    // innerIndex indexes GetAllAttachment directly, and calcAttachmentIndex
                    // returns type 3 only for a non-null entry.
                    World.MailAttachment attachment = attachments[innerIndex];
                    if (!attachment.IsEmpty())
                    {
                        if (attachment.IsItem())
                        {
                            // Only item attachments open a detail view. Gifts only log an error,
                            // and pets do nothing.
                            ItemDetailLogic.Instance().ShowItemDetail(attachment.itemInst, 1, (uint)innerIndex);
                        }
                        else if (attachment.IsStaticGift())
                        {
                            Log.Error("MailLogic.OnTriggerAttachment not implement");
                        }
                        else if (attachment.IsDynamicGift())
                        {
                            Log.Error("MailLogic.OnTriggerAttachment not implement");
                        }
                        else if (attachment.IsPet())
                        {

                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Must use the same order as updateDetail: money first if money &gt; 0, then smoney if
        /// smoney &gt; 0, then every non-null attachment, empty ones included. For example, with
        /// money and no smoney, rawIndex 1 gives the first attachment. If the index runs past the
        /// end or lands on an empty attachment, innerType stays 0, which means empty.
        /// </summary>
        void calcAttachmentIndex(World.MailInst mResult, int rawIndex, out int innerType, out int innerIndex)
        {
            innerType = 0;
            innerIndex = 0;

            if (mResult == null) return;

            if (mResult.money > 0)
            {
                rawIndex--;
                if (rawIndex < 0)
                {
                    innerType = 1;
                    return;
                }
            }

            if (mResult.smoney > 0)
            {
                rawIndex--;
                if (rawIndex < 0)
                {
                    innerType = 2;
                    return;
                }
            }

            World.MailAttachment[] attachments = mResult.GetAllAttachment();
            for (int i = 0; i < attachments.Length; ++i)
            {
                World.MailAttachment attachment = attachments[i];
                // Null entries are skipped without using up a slot, just as updateDetail skips
                // them. Example: with money and smoney both above 0, rawIndex 3 passes the two
                // money slots (3, then 2, then 1), the first non-null attachment takes it to 0,
                // and the second non-null attachment takes it to -1 and is chosen.
                if (attachment == null) continue;
                rawIndex--;
                if (rawIndex < 0)
                {
                    // An empty attachment still uses a slot, but a click on it leaves the type at
                    // 0 (empty).
                    if (attachment.IsEmpty()) return;
                    innerType = 3;
                    innerIndex = i;
                    return;
                }
            }
        }

        //点击删除发送删除请求
        public void OnTriggerDelMail(ulong nID)
        {
            // Deletion is requested only for a mail that has been read and is IsPlain. An unread
            // mail only logs; a mail that is not IsPlain shows message 6202. The local copy is
            // removed only when NotifyDelMail arrives.
            World.MailInst m = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(nID);
            if (m == null) return;
            if (!m.hasRead){
                Log.Error("MailLogic.OnTriggerDelMail no read" );
                return;
            }
            if (!m.IsPlain()){
                SystemInfoManager.Instance().ShowSystemInfo(6202);
                return;
            }

            C2OS_MAIL.RequestDelMail delReq = new C2OS_MAIL.RequestDelMail();
            delReq.del_mail_list = new List<ulong>();
            delReq.del_mail_list.Add(nID);
            CommManager.Instance().Send(delReq);
        }

        //点击提取附件
        public void OnTriggerGetAttachment(ulong nID)
        {
            World.MailInst mi = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(nID);
            if (mi == null)
            {
                return;
            }

            // Despite its name, bEmpty true means a take-all request will be sent. Money or smoney
            // alone is enough to set it.
            bool bEmpty = false;
            if (mi.money > 0 || mi.smoney > 0)
            {
                bEmpty = true;
            }
            World.MailAttachment[] attachments = mi.GetAllAttachment();
            // The scan stops after the first non-null, non-empty attachment that passes its space
            // check, so only that attachment is checked. A failed check returns without sending,
            // even when money is present.
            foreach (World.MailAttachment attachment in attachments)
            {
                if(attachment == null) continue;
                if (attachment.IsEmpty()) continue;
                if (attachment.IsItem())
                {
                    // An item attachment needs at least one free bag slot.
                    if (World.Item.BagManager.Instance().GetEmptySlotCount() == 0)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(7003);
                        return;
                    }
                }
                else if (attachment.IsPet())
                {
                    if (World.PetManager.Instance().GetRemainSlotCount() <= 0)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(9101);
                        return;
                    }
                }
                else if (attachment.IsDynamicGift())
                {
                    World.DynamicGiftInst gift = attachment.dynamicGiftInst;
                    if (gift != null)
                    {
                        // Counts the gift details that have a nonzero value and type and whose
                        // giftType is 3, and compares that count with the free bag slots. Example:
                        // 3 such details and 2 free slots show message 7003 and send nothing.
                        int emptyCount = 0;
                        foreach (World.DynamicGiftDetail detail in gift.refGiftDetail)
                        {
                            if (detail.giftValue == 0 || detail.giftType == 0) continue;
                            if (detail.giftType != 3)
                            {
                                continue;
                            }
                            emptyCount++;
                        }

                        if (emptyCount > World.Item.BagManager.Instance().GetEmptySlotCount())
                        {
                            SystemInfoManager.Instance().ShowSystemInfo(7003);
                            return;
                        }
                    }
                }

                bEmpty = true;
                break;
            }

            // A mail with no money and only null or empty attachments sends no request.
            if (bEmpty)
            {
                C2OS_MAIL.RequestTakeAllExt getReq = new C2OS_MAIL.RequestTakeAllExt();
                getReq.mail_id = nID;
                CommManager.Instance().Send(getReq);
            }
            return;
        }

        public void OpenMailDialog()
        {
            // The first open only starts the panel load; uipanelOver creates and shows the dialog
            // once progress reaches 1.
            if (m_pMailDialog == null)
            {
                UIAssets.LoadUIPanel("MailPanel.dat", uipanel_mainprogress);
                return;
            }
            uipanelOver();
        }

        void uipanel_mainprogress(float progress)
        {
            if (progress >= 1.0f)
            {
                uipanelOver();
            }
        }

        void uipanelOver()
        {
            // Created once per dialog lifetime. The handlers are hooked before AddDialog and the
            // first Show.
            if (m_pMailDialog == null)
            {
                m_pMailDialog = UIAssets.CreateDialog<MailDialog>("MailPanel.dat", "MailDialog");
                m_pMailDialog.closeDialogHandle += OnCloseDialog;
                m_pMailDialog.disposeHandle += OnDestroyDialog;
                m_pMailDialog.openDialogHandle += OnOpenDialog;
                AddDialog(m_pMailDialog);
            }
            m_pMailDialog.Show();
        }

        void OnOpenDialog()
        {
            GUIDialogManager.Instance().AddDialog(m_pMailDialog, true);
            // Asks for the full list on the dialog's first open or after it has been closed;
            // otherwise is_for_all is false.
            RequestMailInfo(m_pMailDialog.IsFirstOpen || m_pMailDialog.HasClose);
            // Rebuilds the snapshot and redraws the list right away from the current cache,
            // instead of waiting for the next Update.
            copyMail();
            resetAllMail();
        }

        void OnDestroyDialog()
        {
            m_pMailDialog = null;
        }

        void updateMailTipCount()
        {
            // The empty-list text is shown only when both the server total and the local cache are
            // zero.
            if (m_pMailDialog == null || !m_pMailDialog.IsShow()) return;

            int totalCount = World.WorldSingleton<World.MailInstManager>.Instance().GetTotalCount();
            var allMail = World.WorldSingleton<World.MailInstManager>.Instance().MailInsts;
            bool hasMail = totalCount > 0 || allMail.Count > 0;
            m_pMailDialog.SetMailStatus(hasMail ? string.Empty : GlobalStringData.MAIL_NO_LIST);
        }

        //窗口关闭
        void OnCloseDialog()
        {
            if (m_pMailDialog != null)
            {
                m_pMailDialog.ClearDetail();
            }
        }

        //选中邮件列表
        public void OnTriggerSelMail(ulong nID)
        {
            // The selection is stored before the request is sent. updateDetail shows the cached
            // data now, and the full data arrives later through OnNetReplyReadMail.
            m_selMailID = nID;
            World.MailInst m = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(m_selMailID);
            if (!m.hasDetail)
            {
                //读邮件
                C2OS_MAIL.RequestReadMail reqMailInfo = new C2OS_MAIL.RequestReadMail();
                reqMailInfo.mail_id = m.mailID;
                CommManager.Instance().Send(reqMailInfo);
            }

            updateDetail();
        }

        public void OnTriggerGotoButton()
        {
            World.MailInst m = getCurSelMail();
            if (m == null) return;
            Data.MailTemplate template = m.GetMailTemplate();
            if (template == null) return;
            // The button acts only when the mail's template has a goto panel, which is the same
            // test updateDetail uses to show it.
            if (!template.HasGotoPanel()) return;

            MainUILogic.Instance().OpenDialog(template.PanelID, true);
        }

        /// <summary>
        /// Slot order must match calcAttachmentIndex. Slot numbers advance for empty attachments
        /// here, and calcAttachmentIndex counts them the same way.
        /// </summary>
        void updateDetail()
        {
            // Clearing first means a slot that no branch writes, such as an item attachment with
            // no itemInst, is left blank instead of keeping old content.
            m_pMailDialog.ClearDetail();
            World.MailInst m = World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(m_selMailID);
            if (m == null) return;

            m_pMailDialog.SetSenderName(getSenderName(m));
            m_pMailDialog.SetSendTime(World.WorldSingleton<World.ServerTime>.Instance().FormatTime(GlobalStringData.MAIL_LONG_TIME, (int)m.sendTime));
            m_pMailDialog.SetMailContent(m.GetMailContent());

            bool showGoto = false;
            Data.MailTemplate template = m.GetMailTemplate();
            showGoto = (template != null && template.HasGotoPanel());
            m_pMailDialog.ShowGotoButton(showGoto);

            // Running slot number. Example: money 50, smoney 0 and two non-null attachments give
            // slot 0 for money and slots 1 and 2 for the attachments.
            int attachCount = 0;
            string attachValue;
            if (m.money > 0)
            {
                attachValue = string.Format("{0}", m.money);
                m_pMailDialog.SetAttachment(attachCount, UIAssets.GetItemAtlas(), GlobalStringData.MONEY_ICON, attachValue, GlobalStringData.QUEST_PRIZE_QUALITY[8], string.Empty);
                attachCount++;
            }

            if (m.smoney > 0)
            {
                attachValue = string.Format("{0}", m.smoney);
                string icon = m.isBindSMoney ? GlobalStringData.GIFT_TYPE_ICON[10] : GlobalStringData.GIFT_TYPE_ICON[1];
                m_pMailDialog.SetAttachment(attachCount, UIAssets.GetItemAtlas(), icon, attachValue, GlobalStringData.QUEST_PRIZE_QUALITY[3], string.Empty);
                attachCount++;
            }

            foreach (World.MailAttachment attachment in m.GetAllAttachment())
            {
                if (attachment == null) continue;

                updateAttachment(attachCount, attachment);
                attachCount++;
            }
            m_pMailDialog.ShowOpArea(true);
        }

        //获取选中邮件
        public World.Item.ItemInst GetMailItemInst(int buttonIndex)
        {
            // buttonIndex indexes GetAllAttachment directly, with no money or smoney offset. The
            // method returns the itemInst field whatever the attachment's type is.
            World.MailInst m = getCurSelMail();
            if (m == null) return null;

            World.MailAttachment[] attachments = m.GetAllAttachment();
            if (buttonIndex >= attachments.Length)
            {
                Log.Error("MailLogic.GetMailItemInst index out of range:" + buttonIndex);
                return null;
            }

            World.MailAttachment attachment = attachments[buttonIndex];

            if (attachment == null) return null;

            return attachment.itemInst;
        }

        /// <summary>
        /// Uses the same direct array index as GetMailItemInst, and returns null unless the
        /// attachment is a dynamic gift.
        /// </summary>
        public World.DynamicGiftInst GetMailDynamicGift(int buttonIndex)
        {
            World.MailInst m = getCurSelMail();
            if (m == null) return null;

            World.MailAttachment[] attachments = m.GetAllAttachment();
            if (buttonIndex >= attachments.Length)
            {
                Log.Error("MailLogic.GetMailItemInst index out of range:" + buttonIndex);
                return null;
            }

            World.MailAttachment attachment = attachments[buttonIndex];
            if (attachment == null) return null;

            if (!attachment.IsDynamicGift()) 
            {
                return null;
            }

            return attachment.dynamicGiftInst;
        }

        World.MailInst getCurSelMail()
        {
            // A selected ID of 0 means no mail is selected.
            if (m_selMailID == 0) return null;

            return World.WorldSingleton<World.MailInstManager>.Instance().GetMailInst(m_selMailID);
        }

        //附件显示
        void updateAttachment(int index, World.MailAttachment att)
        {
            // Item and pet entries return early when their instance, display or template is
            // missing, which leaves that slot as cleared by updateDetail. Quality values are cast
            // to int and used as indexes into the sprite and effect tables.
            switch (att.attachmentType)
            {
                case World.MailAttachment.AttachmentType.AT_EMPTY:
                    m_pMailDialog.SetAttachment(index, null, string.Empty, string.Empty, string.Empty, string.Empty);
                    break;
                case World.MailAttachment.AttachmentType.AT_ITEM:
                    if (att.itemInst == null) return;
                    string itemCount = string.Format("{0}", att.itemInst.stack_count);
                    m_pMailDialog.SetAttachment(index, 
                                                UIAssets.GetItemAtlas(att.itemInst.itemTemplate), 
                                                att.itemInst.itemTemplate.Icon,
                                                itemCount,
                                                GlobalStringData.ITEM_QUALITY_SPRITE[(int)att.itemInst.itemTemplate.Quality],
                                                GlobalStringData.ITEM_QUALITY_FX[(int)att.itemInst.itemTemplate.Quality]);
                    break;

                case World.MailAttachment.AttachmentType.AT_PET:
                    if (att.petInst == null) return;
                    string petCount = string.Empty;
                    Data.PetDisplay petDisp = att.petInst.GetPetDisplay();
                    Data.PetTemplate petTemplate = att.petInst.GetPetTemplate();
                    if (petDisp == null || petTemplate == null) return;
                    m_pMailDialog.SetAttachment(index,
                                                UIAssets.GetPetAtlas(),
                                                petDisp.Icon,
                                                petCount,
                                                GlobalStringData.PET_QUALITY_SPRITE[(int)petTemplate.PetQualityType],
                                                GlobalStringData.ITEM_QUALITY_FX[(int)petTemplate.PetQualityType]);
                    break;
                case World.MailAttachment.AttachmentType.AT_DYMANIC_GIFT:
                case World.MailAttachment.AttachmentType.AT_STATIC_GIFT:
                    m_pMailDialog.SetAttachment(index,
                                                UIAssets.GetItemAtlas(),
                                                GlobalStringData.MAIL_GIFT_ATTACHMENT,
                                                string.Empty,
                                                string.Empty,
                                                string.Empty);
                    break;
                default:
                    Log.Error("MailLogic.UpdateAttachment unknown type:" + att.attachmentType);
                    break;
            }
        }


        void resetAllMail()
        {
            if (m_pMailDialog == null || !m_pMailDialog.IsShow()) return;

            // The flag is cleared only after the visibility check. While the dialog is hidden it
            // stays set, so Update calls this again every frame until the dialog is shown.
            m_bAllMailDirty = false;

            if (m_selMailID == 0)
            {
                // With no mail selected, the operation area is hidden.
                m_pMailDialog.ShowOpArea(false);
            }

            m_pMailDialog.RemoveAllMail();

            foreach (var v in m_pMails)
            {
                // Rows are added in m_pMails order, so a row's position matches that mail's index
                // in m_pMails.
                resetOneMail(v, true);
            }

            updateMailTipCount();
            UpdateMailCount();

            if (m_selMailID != 0)
            {
                // Reselects by position in the new order; the index is -1 when the selected mail
                // is no longer in the snapshot.
                int selIndex = getMailIndexById(m_selMailID);
                m_pMailDialog.SetSelMailIndex(selIndex);
            }
        }

        void resetOneMail(World.MailInst m, bool bAdd)
        {
            // A pooled object is taken, and every field the list row uses is set below.
            MailListItemData info = Engine.Pool.SimplePool<MailListItemData>.FromPool();

            info.mailID = m.mailID;
            info.senderName = string.Format(GlobalStringData.MAIL_SENDER_FORMAT, getSenderName(m));
            info.mailTitle = getTitle(m);
            info.sendTime = World.WorldSingleton<World.ServerTime>.Instance().FormatTime(GlobalStringData.MAIL_SHORT_TIME, (int)m.sendTime);
            info.hasRead = m.hasRead;

            if (bAdd)
            {
                m_pMailDialog.AddMail(info);
            }
            else
            {
                m_pMailDialog.UpdateMail(info);
            }
        }

        string getTitle(World.MailInst inst)
        {
            // Uses the mail's own title, then the template title, then an empty string.
            if (!string.IsNullOrEmpty(inst.title)) return inst.title;

            Data.MailTemplate template = inst.GetMailTemplate();
            if (template == null) return string.Empty;

            return template.Title;
        }

        string getSenderName(World.MailInst inst)
        {
            // System mail shows a fixed sender string instead of senderName.
            if (inst.IsSystemMail()) return GlobalStringData.MAIL_SYSTEM_SENDER;

            return inst.senderName;
        }

        public void OnMailAdd(World.MailInst m)
        {
            // Only marks the snapshot as stale; the next Update runs copyMail, and copyMail
            // triggers a full redraw only if the sorted result differs.
            m_bDirty = true;

            updateMailTipCount();
        }

        public void OnMailUpdate(World.MailInst m)
        {
            // Changes only this mail's row in place, and rebuilds the detail view when this mail
            // is the selected one.
            if (m_pMailDialog != null && m_pMailDialog.IsShow())
            {
                resetOneMail(m, false);
                if (m.mailID == m_selMailID)
                {
                    //附件或者信件变化时候的更新（如果本条信息被选中）
                    updateDetail();
                }
            }
        }

        public void OnMailRemove(ulong nMailID)
        {
            if (m_pMailDialog != null && m_pMailDialog.IsShow())
            {
                // Removing the selected mail clears both the selection and the detail view.
                if (nMailID == m_selMailID)
                {
                    m_selMailID = 0;
                    m_pMailDialog.ClearDetail();
                }
                m_pMailDialog.RemoveMail(nMailID);
            }
            // Runs whether the dialog is shown or not; updateMailTipCount itself does nothing
            // while the dialog is hidden.
            updateMailTipCount();
        }

        public void OnUnreadCountChange(int cnt)
        {
            UpdateMailCount();
        }

        //更新邮件数量(未读/所有)
        public void UpdateMailCount()
        {
            // Zero unread mails give an empty count string and hide the red point. The dialog
            // shows the server total through TWO_VALUE_FORMAT.
            string unread = string.Empty;
            int unreadCount = World.WorldSingleton<World.MailInstManager>.Instance().GetUnreadCount();
            if (unreadCount > 0)
            {
                unread = string.Format("{0}", unreadCount);
            }
            SmallMapLogic.Instance().SetMailCount(unread);
            SmallMapLogic.Instance().ShowMailRedPoint(unreadCount > 0);

            string current = string.Format(GlobalStringData.TWO_VALUE_FORMAT, World.WorldSingleton<World.MailInstManager>.Instance().GetTotalCount(), (ushort)100);

            if (m_pMailDialog != null)
            {
                m_pMailDialog.SetMailCount(current);
            }
        }

        public void OnTotalCountChange(int cnt)
        {
            updateMailTipCount();
            UpdateMailCount();
        }

        public void OnAttachmentChange(World.MailInst mi)
        {
            if (m_pMailDialog != null && m_pMailDialog.IsShow())
            {
                resetOneMail(mi, false);
                if (mi.mailID == m_selMailID)
                {
                    updateDetail();
                }
            }
        }

        void removeMailFromPool(ulong nMailID)
        {
            // Removes the first match found from the end and marks the list for a full redraw.
            for (int i = m_pMails.Count - 1; i >= 0; --i)
            {
                World.MailInst m = m_pMails[i];
                if (m.mailID == nMailID)
                {
                    m_pMails.RemoveAt(i);
                    m_bAllMailDirty = true;
                    break;
                }
            }
        }

        int getMailIndexById(ulong mailID)
        {
            // Linear search; returns -1 when the ID is not in the snapshot.
            int nCount = m_pMails.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (m_pMails[i].mailID == mailID)
                {
                    return i;
                }
            }
            return -1;
        }

        public override void Update(float delta)
        {
            base.Update(delta);

            // When copyMail finds a change, resetAllMail runs in the same frame, because the
            // second check sees the flag copyMail just set.
            if (m_bDirty)
            {
                m_bDirty = false;
                copyMail();
            }

            if (m_bAllMailDirty)
            {
                resetAllMail();
            }
        }

        void copyMail()
        {
            m_tmpSort.Clear();
            // This reset drops any pending redraw flag when the new snapshot matches the old one.
            m_bAllMailDirty = false;

            Dictionary<ulong, World.MailInst> allMails = World.WorldSingleton<World.MailInstManager>.Instance().MailInsts;
            foreach (var v in allMails)
            {
                World.MailInst m = v.Value;
                m_tmpSort.Add(m);
            }
            // Puts unread mail first, then the newest sendTime first within each read state (see
            // stored_).
            m_tmpSort.Sort(stored_);

            if (m_pMails.Count != m_tmpSort.Count)
            {
                m_bAllMailDirty = true;
            }
            else
            {
                int nCount = m_tmpSort.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    // Compares references position by position, so only a change in membership or
                    // order causes a redraw; field changes go through OnMailUpdate instead.
                    if (m_tmpSort[i] != m_pMails[i])
                    {
                        m_bAllMailDirty = true;
                        break;
                    }
                }
            }

            if (m_bAllMailDirty)
            {
                m_pMails.Clear();
                m_pMails.AddRange(m_tmpSort);
            }
        }

        int stored_(World.MailInst lhs, World.MailInst rhs)
        {
            // Example: both unread, lhs sendTime 100 and rhs sendTime 200 give 100 (positive), so
            // rhs, the newer mail, sorts first. When exactly one mail is read, the read one sorts
            // after the other.
            if (lhs.IsRead() == rhs.IsRead())
            {
                return ((int)(rhs.sendTime - lhs.sendTime));
            }
            else
            {
                if (lhs.IsRead())
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }

        const int ATTACHMENT_NONE = 0;
        const int ATTACHMENT_MONEY = 1;
        const int ATTACHMENT_MONEY_BIND = 2;
        const int ATTACHMENT_ITEM = 3;

        private MailDialog m_pMailDialog = null;
        ulong m_selMailID = 0;		//当前选中邮件
        /// <summary>
        /// Set when m_pMails changes membership or order; cleared by copyMail or by resetAllMail
        /// once the dialog is visible.
        /// </summary>
        bool m_bAllMailDirty = false;
        /// <summary>
        /// Sorted snapshot of the manager's mails; its index order is the row order of the dialog
        /// list.
        /// </summary>
        List<World.MailInst> m_pMails = new List<World.MailInst>();//已排序
        /// <summary>
        /// Starts true, so the first Update builds the snapshot.
        /// </summary>
        bool m_bDirty = true;		//需要刷新
        /// <summary>
        /// Scratch list reused by copyMail on each rebuild.
        /// </summary>
        List<World.MailInst> m_tmpSort = new List<World.MailInst>();//用于排序
    }
}
