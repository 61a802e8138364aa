/*
 * Builds NGUI dialog and page components. Each Awake finds child widgets by path and hooks up
 * button or list events, and public setters let game-logic singletons push text and state into the
 * view. User actions go the other way: handlers pass them to MailLogic, ChatLogic, BagLogic or
 * OfficialLoginLogic instead of acting locally. The mail and buff dialogs keep their rows in a
 * UIListCtrl, keyed by an ID stored as each row's user data. Each of those dialogs pairs a
 * list-item view with a pooled data object that the view draws through Assign. Most setters check
 * their widget for null, so a prefab without that child makes the setter do nothing.
 */
#region using

using System;
using System.Collections.Generic;

using UnityEngine;

using Data;
using Engine.UI;
using Engine.Pool;
using Game.GameLogic;


#endregion

namespace Game.UI
{
    /// <summary>
    /// Staff list view that shows a title text and replays a scroll-bar tween on request.
    /// </summary>
    public class StaffListDialog : Dialog
    {
        private UILabel mTextLabel;
        private TweenProgressBar mTweenProgressBar;

        public StaffListDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mTextLabel = GetChild<UILabel>("StaffListTitlePanel/TextContent");
            mTweenProgressBar = GetChild<TweenProgressBar>("StaffScrollBar");
        }

        public void SetText(string text)
        {
            if (mTextLabel != null)
            {
                mTextLabel.text = text;
            }
        }

        /// <summary>
        /// Rewinds the tween before playing it, so a repeated call restarts the animation from the
        /// start instead of going on from where it stopped.
        /// </summary>
        public void SetTweenProgressBarToBegin()
        {
            if (mTweenProgressBar != null)
            {
                mTweenProgressBar.ResetToBeginning();
                mTweenProgressBar.PlayForward();
            }
            // 非常奇怪的ngui bug，UILabel刷新text不正确，*enabled刷新,*setactive刷新
            if (mTextLabel != null)
            {
                // Deactivating first and reactivating second leaves the label visible while
                // forcing its text to redraw; the opposite order would leave it hidden.
                mTextLabel.gameObject.SetActive(false);
                mTextLabel.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Page whose Close button calls the login logic instead of closing itself, so the logic side
    /// decides how the treaty page is torn down.
    /// </summary>
    public class TreatyPage : UIPage
    {
        private UIButton mButton0;

        public TreatyPage()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mButton0 = GetChild<UIButton>("Close");
            if (mButton0 != null)
            {
                EventDelegate.Add(mButton0.onClick, OnTriggerClosePage);
            }
        }

        public void OnTriggerClosePage()
        {
            OfficialLoginLogic.Instance().CloseTreatyPage();
        }
    }

    // 邮件对话框
    public class MailDialog : Dialog
    {
        // 邮件列表
        private ListCtrlListener<MailListItem, MailListItemData> mMailList;
        /// <summary>
        /// List control whose rows carry the mail ID as boxed UInt64 user data. GetSelMailID and
        /// IsUserDataEqual both unbox it back to that type.
        /// </summary>
        private UIListCtrl mComList;

        // 邮件内容
        private UILabel mSenderNameLabel;
        private UILabel mSendTimeLabel;
        private UILabel mMailContentLabel;
        /// <summary>
        /// Holds only the attachment slots found contiguously from Attachment1. A slot's position
        /// in this list is the index sent to MailLogic.
        /// </summary>
        private List<UIItemSlot> mAttachments;

        // 操作按钮
        private UIButton mDelMail; // 删除邮件
        private UIButton mGetButton; // 领取按钮
        private UIWidget mOpArea;

        private UILabel mMailStatus; // 邮件状态
        private UILabel mMailCountLabel;

        private UILabel mAutoDeleteLabel;
        private UIButton mGotoButton;

        public MailDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            // The row template is taken from inside the list's own hierarchy, and the listener is
            // attached before any mail is added.
            mComList = AddComponentToChild<UIListCtrl>("MailListPanel/ItemList");
            GameObject item = GetChildObject("MailListPanel/ItemList/ListItem");
            mMailList = new ListCtrlListener<MailListItem, MailListItemData>(item, mComList.gameObject);
            mComList.SetListener(mMailList);

            // 发件人
            mSenderNameLabel = GetChild<UILabel>("SenderName");
            // 发件时间
            mSendTimeLabel = GetChild<UILabel>("SendTime");
            // 邮件内容
            mMailContentLabel = GetChild<UILabel>("Content");

            mAttachments = new List<UIItemSlot>();
            // Stops at the first missing slot. For example, if Attachment3 is absent, only slots 1
            // and 2 are kept and Attachment4 and Attachment5 are ignored even if they exist, which
            // keeps list indices equal to slot numbers minus one.
            for (int i = 0; i < 5; ++i)
            {
                UIItemSlot attachment = AddComponentToChild<UIItemSlot>("OpArea/Attachment" + (i + 1), false);
                if (attachment == null)
                {
                    break;
                }
                EventDelegate.Add(attachment.onClick, OnAttachmentClick);

                mAttachments.Add(attachment);
            }

            mOpArea = GetChild<UIWidget>("OpArea");
            mMailStatus = GetChild<UILabel>("MailStatus");
            mMailCountLabel = GetChild<UILabel>("MailCount");

            EventDelegate.Add(mComList.onChange, OnSelMail);
            // Has to run after mOpArea is fetched on the line above; called earlier it would do
            // nothing, and the operation area would stay visible before any mail is chosen.
            ShowOpArea(false);
            mDelMail = GetChild<UIButton>("OpArea/DelMail");
            mGetButton = GetChild<UIButton>("OpArea/GetButton");
            mGotoButton = GetChild<UIButton>("OpArea/GotoButton");
            if (mDelMail != null)
            {
                EventDelegate.Add(mDelMail.onClick, OnTriggerDelMail);
            }
            if (mGetButton != null)
            {
                EventDelegate.Add(mGetButton.onClick, OnTriggerGetAttttachment);
            }
            mAutoDeleteLabel = GetChild<UILabel>("AutoDelTips");
            if (mAutoDeleteLabel != null)
            {
                mAutoDeleteLabel.text = GlobalStringData.MAIL_AUTO_DEL;
            }
            if (mGotoButton != null)
            {
                EventDelegate.Add(mGotoButton.onClick, OnTriggerGotoButton);
            }
        }

        // 显示前往按钮
        public void ShowGotoButton(bool show)
        {
            if (mGotoButton != null)
            {
                mGotoButton.isVisible = show;
            }
        }

        private void OnTriggerGotoButton()
        {
            MailLogic.Instance().OnTriggerGotoButton();
        }

        public void SetMailCount(String countStr)
        {
            if (mMailCountLabel != null)
            {
                mMailCountLabel.text = countStr;
            }
        }

        // 显示操作按钮区域
        public void ShowOpArea(bool show)
        {
            if (mOpArea != null)
            {
                mOpArea.isVisible = show;
            }
        }

        public void SetMailStatus(String statusStr)
        {
            if (mMailStatus != null)
            {
                mMailStatus.text = statusStr;
            }
        }

        /// <summary>
        /// Works out which slot raised the click from the static UIItemSlot.current and turns it
        /// into its position in mAttachments. A slot outside the list returns silently.
        /// </summary>
        private void OnAttachmentClick()
        {
            UIItemSlot uiItemSlot = UIItemSlot.current;
            if (uiItemSlot == null)
            {
                return;
            }

            int index = mAttachments.IndexOf(uiItemSlot);
            if (index == -1)
            {
                return;
            }

            MailLogic.Instance().OnTriggerAttachment(index);
        }

        /// <summary>
        /// A mail ID of 0 means nothing is selected, so delete does nothing without a selection.
        /// </summary>
        private void OnTriggerDelMail()
        {
            UInt64 mailID = GetSelMailID();
            if (mailID == 0)
            {
                return;
            }

            MailLogic.Instance().OnTriggerDelMail(mailID);
        }

        /// <summary>
        /// Uses the same zero-means-no-selection guard as delete before asking MailLogic to claim
        /// attachments.
        /// </summary>
        private void OnTriggerGetAttttachment()
        {
            UInt64 mailID = GetSelMailID();
            if (mailID == 0)
            {
                return;
            }

            MailLogic.Instance().OnTriggerGetAttachment(mailID);
        }

        public void SetSenderName(String senderName)
        {
            if (mSenderNameLabel != null)
            {
                mSenderNameLabel.text = senderName;
            }
        }

        public void SetSendTime(String sendTime)
        {
            if (mSendTimeLabel != null)
            {
                mSendTimeLabel.text = sendTime;
            }
        }

        public void SetMailContent(String content)
        {
            if (mMailContentLabel != null)
            {
                mMailContentLabel.text = content;
            }
        }

        public void SetAttachment(int index, UIAtlas atlas, string icon, string count, string quality, string qualityFX)
        {
            UIItemSlot attachment = GetAttachment(index);
            if (attachment == null)
            {
                return;
            }

            attachment.SetAtlas(atlas);
            attachment.SetIcon(icon);
            attachment.SetCount(count);
            attachment.SetQuality(quality);
            attachment.SetQualityFX(qualityFX);
        }

        /// <summary>
        /// Checks only the upper bound; an index equal to or above the slot count logs an error and
        /// returns null, which SetAttachment treats as a silent skip.
        /// </summary>
        private UIItemSlot GetAttachment(int index)
        {
            if (index >= mAttachments.Count)
            {
                Module.Log.Error("MailDialog.GetAttachment index out of range:" + index);
                return null;
            }

            return mAttachments[index];
        }

        /// <summary>
        /// Unlike delete and claim, this passes 0 on to MailLogic when the selection is cleared, so
        /// the logic side gets deselection too.
        /// </summary>
        private void OnSelMail()
        {
            MailLogic.Instance().OnTriggerSelMail(GetSelMailID());
        }

        /// <summary>
        /// Returns 0 when the selected row has no user data. Unboxing with (UInt64) only succeeds
        /// for a boxed UInt64, which AddMail and UpdateMail store.
        /// </summary>
        private UInt64 GetSelMailID()
        {
            object userData = mComList.GetSelItemUserData();
            if (userData == null)
            {
                return 0;
            }

            return (UInt64)userData;
        }

        public void SetSelMailIndex(int index)
        {
            if (mComList != null)
            {
                mComList.SetSelItem(index);
            }
        }

        public void RemoveAllMail()
        {
            if (mComList != null)
            {
                mComList.RemoveAllItem();
            }
        }

        public void AddMail(MailListItemData data)
        {
            if (mComList != null)
            {
                // Stores data.mailID as the row's user data, which later lookups, removal and
                // selection reads depend on.
                mComList.AddItem(data, data.mailID);
            }
        }

        public void RemoveMail(UInt64 mailID)
        {
            if (mComList != null)
            {
                mComList.RemoveItemByUserData(mailID, true);
            }
        }

        /// <summary>
        /// Acts as an upsert. If a row with this mail ID exists it is redrawn in place; if not, the
        /// mail is appended to the end of the list.
        /// </summary>
        public void UpdateMail(MailListItemData data)
        {
            int index = mComList.GetItemIndexByUserData(data.mailID);
            if (index != -1)
            {
                mComList.UpdateItemAt(index, data);
            }
            else
            {
                mComList.AddItem(data, data.mailID);
            }
        }

        /// <summary>
        /// Clears the sender, time, content and every kept attachment slot, then hides the
        /// operation area, so no details from the previous mail remain after it is deselected or
        /// deleted.
        /// </summary>
        public void ClearDetail()
        {
            SetSenderName(string.Empty);
            SetSendTime(string.Empty);
            SetMailContent(string.Empty);
            foreach (UIItemSlot attachment in mAttachments)
            {
                if (attachment != null)
                {
                    attachment.DeleteItem();
                }
            }

            ShowOpArea(false);
        }
    }

    /// <summary>
    /// One row of the mail list, drawn from a MailListItemData through Assign.
    /// </summary>
    class MailListItem : UIListItem , IListItemListener<MailListItemData>
    {
        private UILabel mMailTitleLabel;
        private UILabel mMailSendTimeLabel;
        private UILabel mMailSenderLabel;
        private UISprite mMailHasReadFlag; // 标记是否阅读的

        public MailListItem()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mMailTitleLabel = GetChild<UILabel>("MailTitle");
            mMailSendTimeLabel = GetChild<UILabel>("SendTime");
            mMailSenderLabel = GetChild<UILabel>("SenderName");
            mMailHasReadFlag = GetChild<UISprite>("Unread");
        }

        public void Assign(MailListItemData data)
        {
            if (mMailTitleLabel != null)
            {
                mMailTitleLabel.text = data.mailTitle;
            }
            if (mMailSendTimeLabel != null)
            {
                mMailSendTimeLabel.text = data.sendTime;
            }
            if (mMailSenderLabel != null)
            {
                mMailSenderLabel.text = data.senderName;
            }
            if (mMailHasReadFlag != null)
            {
                // The unread marker is shown only while hasRead is false.
                mMailHasReadFlag.isVisible = !data.hasRead;
            }
        }
    }

    /// <summary>
    /// Pooled data for one mail row; the pool comes from SimplePool and reuse is made possible by
    /// Reset.
    /// </summary>
    public class MailListItemData : SimplePool<MailListItemData>, IListItemDataListener, IPool<MailListItemData>
    {
        public UInt64 mailID;
        public String mailTitle;
        public String senderName;
        public String sendTime;
        public bool hasRead;

        public MailListItemData()
        {
        }

        /// <summary>
        /// Unboxes the argument directly, so it must be a boxed UInt64; any other numeric type
        /// throws InvalidCastException.
        /// </summary>
        public bool IsUserDataEqual(object userData)
        {
            return this.mailID == (UInt64)userData;
        }

        /// <summary>
        /// Sets every field back to its default and returns this, so a reused instance carries
        /// nothing from an earlier mail and the call can be chained.
        /// </summary>
        public MailListItemData Reset()
        {
            mailID = 0;
            mailTitle = string.Empty;
            senderName = string.Empty;
            sendTime = string.Empty;
            hasRead = false;

            return this;
        }

        public void ToPool()
        {
            ToPool(this);
        }
    }

    /// <summary>
    /// Bottom bar whose chat and bag buttons each open their dialog through the matching logic
    /// singleton.
    /// </summary>
    public class BottomFunctionDialog : Dialog
    {
        private UIButton mChatButton;
        private UIButton mBagButton;
        public BottomFunctionDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();

            mChatButton = GetChild<UIButton>("ChatButton");
            mBagButton = GetChild<UIButton>("BagButton");
            EventDelegate.Add(mChatButton.onClick, OnChatButtonClick);
            EventDelegate.Add(mBagButton.onClick, OnBagButtonClick);
        }

        private void OnChatButtonClick()
        {
            ChatLogic.Instance().OpenChatDialog();
        }

        private void OnBagButtonClick()
        {
            BagLogic.Instance().OpenBagDialog();
        }
    }
    /// <summary>
    /// Buff list view keyed by buff ID; it has no list control when the BuffItem template child is
    /// missing.
    /// </summary>
    public class BuffListDialog : Dialog
    {
        private UIListCtrl mBuffListCtrl;
        public BuffListDialog()
        {
        }
        protected override void Awake()
        {
            base.Awake();
            GameObject BuffItemGameObject = GetChildObject("BuffListPanel/BuffList/BuffItem", false);
            // Without the template row the list control is never created, and every buff method
            // below then does nothing.
            if (null != BuffItemGameObject)
            {
                mBuffListCtrl = AddComponentToChild<UIListCtrl>("BuffListPanel/BuffList", false);
                mBuffListCtrl.SetListener(
                    new ListCtrlListener<BuffItem, BuffItemData>(
                        BuffItemGameObject, mBuffListCtrl.gameObject));
            }
        }

        public void AddBuff(BuffItemData data)
        {
            if (null != mBuffListCtrl)
            {
                mBuffListCtrl.AddItem(data, data.buffId);
            }
        }
        /// <summary>
        /// Only redraws an existing row. An unknown ID is ignored, unlike MailDialog.UpdateMail,
        /// which appends it.
        /// </summary>
        public void UpdateBuff(BuffItemData data)
        {
            if (null != mBuffListCtrl)
            {
                int index = mBuffListCtrl.GetItemIndexByUserData(data.buffId);
                if (-1 != index)
                {
                    mBuffListCtrl.UpdateItemAt(index, data);
                }
            }
        }
        /// <summary>
        /// Passes the UInt16 ID as user data, which BuffItemData.IsUserDataEqual compares through
        /// Convert.ToUInt16.
        /// </summary>
        public void RemoveBuff(UInt16 id)
        {
            if (null != mBuffListCtrl)
            {
                mBuffListCtrl.RemoveItemByUserData(id, true);
            }
        }
        public void ClearBuff()
        {
            if (null != mBuffListCtrl)
            {
                mBuffListCtrl.RemoveAllItem();
            }
        }
    }

    /// <summary>
    /// One buff row: an icon, a name with a stack count, a description and a countdown.
    /// </summary>
    public class BuffItem : UIListItem, IListItemListener<BuffItemData>
    {
        private UISprite mBuffIcon;
        private UILabel mBuffName;
        private UIDigitCountDown mBuffTime;
        private UILabel mBuffDesc;
        
        public BuffItem()
        {
        }
        protected override void Awake()
        {
            base.Awake();
            mBuffIcon = GetChild<UISprite>("Icon");
            mBuffName = GetChild<UILabel>("BuffName");
            mBuffDesc = GetChild<UILabel>("BuffDesc");
            mBuffTime = AddComponentToChild<UIDigitCountDown>("BuffTime", true);

            if(null != mBuffTime)
            {
                // Sets the countdown to its SecondFixed display mode once, at creation, instead of
                // on every Assign.
                mBuffTime.SetShowType((int)DigitCountDownShowType.SecondFixed);
            }
        }
        public void Assign(BuffItemData data)
        {
            SetIcon(data.buffIcon);

            string nameStr;
            // A stack count of exactly 1 shows the bare name. Any other count, 0 included, is
            // formatted with GIFT_COUNT as name and count; for example a count of 3 passes the
            // name and 3 as the two format arguments.
            if (data.overlieCount == 1)
            {
                nameStr = data.buffName;
            }
            else
            {
                nameStr = string.Format(GlobalStringData.GIFT_COUNT, data.buffName, data.overlieCount);
            }
            SetName(nameStr);
            SetDesc(data.buffDesc);
            SetTime(data.permanent, data.overTime);
        }
        public void SetIcon(string func)
        {
            if (null != mBuffIcon)
            {
                mBuffIcon.spriteName = func;
            }
        }
        public void SetName(string text)
        {
            if (null != mBuffName)
            {
                mBuffName.text = text;
            }
        }
        public void SetDesc(string text)
        {
            if(null != mBuffDesc)
            {
                mBuffDesc.text = text;
            }
        }
        /// <summary>
        /// Permanent buffs stop the countdown and show fixed text; others restart it from
        /// timeSecond.
        /// </summary>
        public void SetTime(bool permanent, float timeSecond)
        {
            if (null != mBuffTime)
            {
                if (permanent)
                {
                    mBuffTime.Stop();
                    mBuffTime.SetText(GlobalStringData.PERMANENT);
                }
                else
                {
                    // The float is truncated toward zero, so 12.9 seconds shows as 12.
                    mBuffTime.SetRemainTime((int)timeSecond);
                }
            }
        }
    }

    /// <summary>
    /// Pooled data for one buff row, matched to list rows by buffId.
    /// </summary>
    public class BuffItemData : SimplePool<BuffItemData>, IListItemDataListener, IPool<BuffItemData>
    {
        public UInt16 buffId;
        public string buffIcon;
        public string buffDesc;
        public string buffName;
        public float overTime;
        public UInt32 overlieCount;
        public bool permanent;

        public BuffItemData()
        {
        }
        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToUInt16 accepts any convertible numeric user data, but throws
            // OverflowException for values outside 0 to 65535, for example 70000.
            return buffId == Convert.ToUInt16(userData);
        }

        public void ToPool()
        {
            ToPool(this);
        }

        /// <summary>
        /// Sets every field back to its default and returns this, so a pooled instance reused for
        /// another buff keeps no old name, time or stack count.
        /// </summary>
        public BuffItemData Reset()
        {
            buffId = 0;
            buffIcon = string.Empty;
            overTime = 0;
            overlieCount = 0;
            buffDesc = string.Empty;
            buffName = string.Empty;
            permanent = false;
            return this;
        }
    }

    /// <summary>
    /// Shows combat text through a random-area animation and removes all running texts when cleared
    /// or closed.
    /// </summary>
    public class CombatNoticeDialog : Dialog
    {
        private UIRandomAreaAnimation mRandomArea;

        public CombatNoticeDialog()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            mRandomArea = AddComponentToChild<UIRandomAreaAnimation>("AnimationArea");
        }

        public void PlayText(string text)
        {
            if (mRandomArea != null)
            {
                mRandomArea.PlayText(text);
            }
        }
        public override void Clear()
        {
            base.Clear();
            if(null != mRandomArea)
            {
                mRandomArea.RemoveAll();
            }
        }
        /// <summary>
        /// Closing also clears, so the base close runs first and then every running text animation
        /// is removed; reopening therefore starts empty.
        /// </summary>
        public override void Close()
        {
            base.Close();
            Clear();
        }
    }
}
