using System;
using System.Collections.Generic;
using TELNERIO.Common.MailDef;

namespace World
{
    /// <summary>
    /// 邮件模块
    /// </summary>
	public class MailInstManager : WorldSingleton<MailInstManager>
    {
        private Dictionary<UInt64, MailInst> mMailInsts = new Dictionary<UInt64, MailInst>();
		/// <summary> 邮件列表</summary>
        public Dictionary<UInt64, MailInst> MailInsts { get { return mMailInsts; } }
        private IMailInstListener mListener;

        // 邮件数量
        private int mTotalCount = 0;
        // 未读数量
        private int mUnreadCount = 0;

        public MailInstManager()
        {

        }

        public void SetListener(IMailInstListener listener)
        {
            mListener = listener;
        }

        public void Clear()
        {
            RemoveAllMail();
            mTotalCount = 0;
            mUnreadCount = 0;
        }

		/// <summary>
		/// 增加或者更新邮件摘要
		/// </summary>
		/// <param name="mailProfile"> 邮件摘要 </param> 
        public void AddMail(MailDataProfile mailProfile)
        {
            MailInst mailInst;
            mMailInsts.TryGetValue(mailProfile.mail_id, out mailInst);
            if (mailInst != null)
            {
                // Updates the existing mail in place and raises OnMailUpdate instead of adding a
                // duplicate entry.
                mailInst.Assign(mailProfile);
                if (mListener != null)
                {
                    mListener.OnMailUpdate(mailInst);
                }
                return;
            }

            mailInst = MailInst.FromPool();
            // The entry is added before Assign, so the listener sees a filled mail. The total and
            // unread counts are not changed here.
            mMailInsts.Add(mailProfile.mail_id, mailInst);
            mailInst.Assign(mailProfile);
            if (mListener != null)
            {
                mListener.OnMailAdd(mailInst);
            }
        }

		/// <summary>
		/// 增加或者更新邮件详情
		/// </summary>
		/// <param name="mailDetailData">邮件详情</param>
		public void AddMail(MailDetailData mailDetailData)
        {
            MailInst mailInst;
            mMailInsts.TryGetValue(mailDetailData.mail_id, out mailInst);
            if (mailInst != null)
            {
                mailInst.Assign(mailDetailData);
                if (mListener != null)
                {
                    mListener.OnMailUpdate(mailInst);
                }
                return;
            }

            mailInst = MailInst.FromPool();
            mMailInsts.Add(mailDetailData.mail_id, mailInst);
            mailInst.Assign(mailDetailData);
            if (mListener != null)
            {
                mListener.OnMailAdd(mailInst);
            }
        }

        /// <summary>
        /// 删除邮件
        /// </summary>
        public void RemoveMail(ulong mailID)
        {
            MailInst mailInst;
            mMailInsts.TryGetValue(mailID, out mailInst);
            if (mailInst == null)
            {
                Module.Log.Error("MailInstManager.RemoveMail can't find the mail:" + mailID);
                return;
            }
            // The mail is pooled before the listener is told. Listeners receive only the ID and
            // must not use the old instance.
            MailInst.ToPool(mailInst);
            mMailInsts.Remove(mailID);
            // The total count drops by one. It is not clamped, so it can go negative if the server
            // counts are out of sync.
            SetTotalCount(mTotalCount - 1);

            if (mListener != null)
            {
                mListener.OnMailRemove(mailID);
            }
        }

        /// <summary>
        /// 删除全部邮件
        /// </summary>
        public void RemoveAllMail()
        {
            // All mails are pooled before the dictionary is cleared. The unread count is left to
            // Clear.
            foreach (KeyValuePair<UInt64, MailInst> kvp in mMailInsts)
            {
                MailInst mailInst = kvp.Value;
                MailInst.ToPool(mailInst);
            }
            mMailInsts.Clear();
            SetTotalCount(0);
        }

        public override void Update(float elapseTime)
        {
            foreach (KeyValuePair<UInt64, MailInst> kvp in mMailInsts) 
            {
                MailInst mailInst = kvp.Value;
                mailInst.Update(elapseTime);
            }
        }

        public MailInst GetMailInst(ulong mailID)
        {
            MailInst mailInst;
            mMailInsts.TryGetValue(mailID, out mailInst);
            if (mailInst == null)
            {
                // A missing mail logs an error and returns null, and the caller must check for it.
                Module.Log.Error("MailInstManager.GetMailInst can't find the mailInst:" + mailID);
            }
            return mailInst;
        }

		/// <summary> 设置未读邮件数量 </summary>
		public void SetUnreadCount(int unreadCount)
        {
            // Listeners are notified only when the value actually changes. SetTotalCount follows
            // the same rule.
            if (mUnreadCount == unreadCount)
            {
                return;
            }
            mUnreadCount = unreadCount;

            if (mListener != null)
            {
                mListener.OnUnreadCountChange(unreadCount);
            }
        }

		/// <summary> 获取邮件列表中未读数量 </summary>
		public int GetUnreadCount() 
        {
            return mUnreadCount;
        }

		/// <summary> 设置邮件总数量 </summary>
		public void SetTotalCount(int totalCount)
        {
            if (mTotalCount == totalCount)
            {
                return;
            }
            mTotalCount = totalCount;

            if (mListener != null)
            {
                mListener.OnTotalCountChange(totalCount);
            }
        }

		/// <summary> 获取邮件列表的数量 </summary>
		public int GetTotalCount() 
        {
            return mTotalCount;
        }

        /// <summary>
        /// 领取此封邮件全部的附件
        /// </summary>
        /// <param name="mailID">邮件ID</param>
        public void RemoveAllAttachment(ulong mailID)
        {
            MailInst mailInst;
            mMailInsts.TryGetValue(mailID, out mailInst);
            if (mailInst == null)
            {
                Module.Log.Error("MailInstManager.RemoveAllAttachment can't find the mail:" + mailID);
                return;
            }

            // No listener event is raised here, unlike RemoveMoney and RemoveAttachment.
            mailInst.RemoveAllAttachment();
        }

        /// <summary>
        /// 领取此邮件的带的所有钱
        /// </summary>
        /// <param name="mailId"></param>
        public void RemoveMoney(ulong mailId)
        {
            MailInst mailInst;
            mMailInsts.TryGetValue(mailId, out mailInst);
            if (mailInst == null)
            {
                Module.Log.Error("MailInstManager.RemoveAllAttachment can't find the mail:" + mailId);
                return;
            }
            mailInst.RemoveMoney();
            if (mListener != null)
            {
                mListener.OnAttachmentChange(mailInst);
            }
        }

        /// <summary>
        /// 领取邮件附件
        /// </summary>
        /// <param name="mailID"></param>
        /// <param name="attachmentIndex"></param>
        public void RemoveAttachment(ulong mailID, int attachmentIndex)
        {
            MailInst mail = GetMailInst(mailID);
            if (mail == null)
            {
                return;
            }

            mail.RemoveAttachmentByIndex(attachmentIndex);

            if (mListener != null)
            {
                mListener.OnAttachmentChange(mail);
            }
        }
    }
}
