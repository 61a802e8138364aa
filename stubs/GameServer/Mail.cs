// Stands in for the game's mail server: the mails world.txt gives each role (system mails with
// a title, a text, money and items); the unread count on entering, the list, reading a mail
// (it becomes read), taking its attachments (the money reaches the role) and deleting it.
using System.Collections.Generic;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.MailDef;
using C2OS_MAIL = TELNERIO.Proto.C2OS_MAIL;
using OS2C_MAIL = TELNERIO.Proto.OS2C_MAIL;

namespace GameServer
{
    /// <summary>A mail in a role's mailbox.</summary>
    public sealed class MailState
    {
        public ulong id;
        public bool read;
        public uint time;
        public string title = "", content = "";
        public int money;
        /// <summary>Item template id and count a slot, slot by slot.</summary>
        public readonly List<int[]> items = new List<int[]>();

        public bool Plain => money <= 0 && items.Count == 0;
    }

    public sealed partial class Session
    {
        private void EnterMail()
        {
            SendUnreadMails();
        }

        private void SendUnreadMails()
        {
            Send(new OS2C_MAIL.NotifyUnreadMails { unread_mails_num = (ushort)role.mails.FindAll(m => !m.read).Count, total_num = (ushort)role.mails.Count });
        }

        private void OnRequestMailProfileList(C2OS_MAIL.RequestMailProfileList msg)
        {
            var list = new List<MailDataProfile>();
            foreach (MailState m in role.mails) {
                list.Add(new MailDataProfile { mail_id = m.id, mail_type = MailType.SYSTEM_NO_TEMPLATE, is_plain = m.Plain, has_read = m.read, mail_time = m.time, title = m.title });
            }
            Send(new OS2C_MAIL.ReplyMailProfileList { mail_profile_list = list });
        }

        private void OnRequestReadMail(C2OS_MAIL.RequestReadMail msg)
        {
            MailState m = role.mails.Find(x => x.id == msg.mail_id);
            if (m == null) {
                return;
            }
            m.read = true;
            var ext = new MailExtData { money = m.money, items = new List<MailItemInstData>(), pets = new List<MailPetInstData>() };
            for (int i = 0; i < m.items.Count; i++) {
                ext.items.Add(new MailItemInstData { mail_item_slot_id = (ushort)i, item_inst_data = new ItemInstData { inst_id = m.id * 10 + (ulong)i, template_id = (ushort)m.items[i][0], stack_count = (ushort)m.items[i][1] } });
            }
            Send(new OS2C_MAIL.ReplyReadMail { mail_data = new MailDetailData { mail_id = m.id, mail_type = MailType.SYSTEM_NO_TEMPLATE, has_read = true, mail_time = m.time, title = m.title, content = m.content, ext_data = ext } });
        }

        private void OnRequestTakeAllExt(C2OS_MAIL.RequestTakeAllExt msg)
        {
            MailState m = role.mails.Find(x => x.id == msg.mail_id);
            if (m == null) {
                return;
            }
            var reply = new OS2C_MAIL.ReplyTakeAllExt { mail_id = m.id, is_success_money_and_smoney = m.money > 0, items_rlt = new List<TakeExtResult>(), pets_rlt = new List<TakeExtResult>() };
            if (m.money > 0) {
                GiveMoney(m.money, 0, 0);
                m.money = 0;
            }
            for (int i = 0; i < m.items.Count; i++) {
                reply.items_rlt.Add(new TakeExtResult { idx = (ushort)i, is_success = true });
                role.mailItems.Add(m.items[i]);
            }
            m.items.Clear();
            Send(reply);
        }

        private void OnRequestDelMail(C2OS_MAIL.RequestDelMail msg)
        {
            var gone = new List<ulong>();
            foreach (ulong id in msg.del_mail_list) {
                if (role.mails.RemoveAll(m => m.id == id && m.read && m.Plain) > 0) {
                    gone.Add(id);
                }
            }
            Send(new OS2C_MAIL.NotifyDelMail { del_mail_list = gone });
            SendUnreadMails();
        }
    }

    public sealed partial class RoleState
    {
        public readonly List<MailState> mails = new List<MailState>();
        /// <summary>Items taken from mails (template id, count), for the bag to join.</summary>
        public readonly List<int[]> mailItems = new List<int[]>();

        private void SeedMail(WorldConfig world)
        {
            foreach (string[] m in world.All("mail")) {
                var mail = new MailState { id = ulong.Parse(m[0]), money = int.Parse(m[1]), time = (uint)ServerState.Now(), title = string.Join(" ", m, 2, m.Length - 2) };
                foreach (string[] t in world.All("mail_text")) {
                    if (t[0] == m[0]) {
                        mail.content = string.Join(" ", t, 1, t.Length - 1);
                    }
                }
                foreach (string[] i in world.All("mail_item")) {
                    if (i[0] == m[0]) {
                        mail.items.Add(new[] { int.Parse(i[1]), int.Parse(i[2]) });
                    }
                }
                mails.Add(mail);
            }
        }
    }
}
