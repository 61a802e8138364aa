/*
 * Mailbox callbacks; mails are added, updated and attachment-changed as MailInst and removed by
 * ID, while unread and total counts are pushed as plain ints.
 */
namespace World
{
    public interface IMailInstListener
    {
        void OnMailAdd(MailInst mailInst);

        void OnMailUpdate(MailInst mailInst);

        void OnMailRemove(ulong mailID);

        void OnUnreadCountChange(int unreadCount);

        void OnTotalCountChange(int totalCount);

        void OnAttachmentChange(MailInst mailInst);
    }
}
