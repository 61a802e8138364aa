/*
 * Holds one mail on the client. A summary or detail message from the server is copied into the
 * public fields, and money plus up to MAX_ATTACHMENT_COUNT attachments are read from the detail's
 * extra data. System mail text is built on demand from a template: content holds a '#'-separated
 * list whose first entry can give the template ID, GetMailTemplate resolves and caches the
 * template, and GetMailContent fills it in and caches the text. Removing money or an attachment by
 * index recomputes isPlain. Mails and their attachments are recycled through static free lists,
 * and Reset hands the attachments back to their pool.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.MailDef;

namespace World
{
    //单个邮件信息
    public class MailInst
    {
        /// <summary>
        /// Sets the size of the attachment array. Slot IDs from the server must be below it, and
        /// the gift paths write slot 0 directly, so it must stay at least 1.
        /// </summary>
        public const int MAX_ATTACHMENT_COUNT = 1;
        /// <summary>
        /// When the resolved template has this ID, GetMailContent reads the first argument as a
        /// type number and swaps it for a level name before filling the template.
        /// </summary>
        public const ushort TOP_UP_LIST_MAIN_ID = 2701;

        public ulong mailID;
        public int mailTemplateID;

        public ushort mailType;
        public string senderName;
        public ulong senderID;
        public string title;
        public string content; //当为系统邮件时， content ＝ mailTemplate的Content,可以用 # 对mailtemplate的param进行参数修改
        public bool hasRead;
        public float remainTime;

        /// <summary>
        /// Copied from the server by the summary Assign, and recomputed by _ChangePlainValue after
        /// money or an attachment is removed.
        /// </summary>
        public bool isPlain;
        public uint sendTime;

        /// <summary>
        /// Indexed by slot ID. Entries stay null until something is added, and are taken from the
        /// MailAttachment pool.
        /// </summary>
        MailAttachment[] _attachments = new MailAttachment[MAX_ATTACHMENT_COUNT];

        /// <summary>
        /// Filled by GetMailTemplate and cleared only by Reset.
        /// </summary>
        Data.MailTemplate _mailTemplate;
        public bool hasDetail = false;//是否已经请求过详细数据

        public int money;
        public bool isBindMoney;
        public int smoney;
        public bool isBindSMoney;

        /// <summary>
        /// One parser is shared by every mail instance.
        /// </summary>
        static TextParser _textParser = new TextParser();
        /// <summary>
        /// Filled-in system text cached by GetMailContent. An empty result does not count as
        /// cached, so it is rebuilt on the next call.
        /// </summary>
        string _textContent;

        public MailInst()
        {

        }

        public MailAttachment[] GetAllAttachment()
        {
            return _attachments;
        }

        /// <summary>
        /// Copies only the list-level summary. Content, sender name, money and attachments keep
        /// their old values and hasDetail is unchanged, so a detail Assign is still needed before
        /// they can be read.
        /// </summary>
        public void Assign(MailDataProfile data)
        {
            this.isPlain = data.is_plain;
            this.mailID = data.mail_id;
            this.mailType = data.mail_type;
            this.hasRead = data.has_read;
            this.senderID = data.sender_id;
            this.sendTime = data.mail_time;
            this.title = data.title;
            this.mailTemplateID = data.mail_template_id;
        }

        /// <summary>
        /// Copies the full detail and marks hasDetail. The extra data is parsed first, so a dynamic
        /// gift with a positive ID is set last onto the slot-0 attachment, after any plain gift ID.
        /// </summary>
        public void Assign(MailDetailData data)
        {
            this.hasDetail = true;
            this.mailID = data.mail_id;
            this.mailType = data.mail_type;
            this.hasRead = data.has_read;
            this.senderID = data.sender_id;
            this.senderName = data.sender_name;
            this.sendTime = data.mail_time;
            this.title = data.title;
            this.content = data.content;
            _ParseExtData(data.ext_data);
            
            if (data.dynamic_gift_data.dynamic_gift_id > 0)
            {
                AddAttachment(data.dynamic_gift_data);
            }
        }

        /// <summary>
        /// The money fields are overwritten. Then a nonzero gift ID, each item and each pet go
        /// through the matching AddAttachment overload, and entries that share a slot are set onto
        /// the same attachment object in this order.
        /// </summary>
        void _ParseExtData(MailExtData data)
        {
            isBindMoney = data.is_bind_money;
            isBindSMoney = data.is_bind_smoney;
            money = data.money;
            smoney = data.smoney;

            if (data.gift_id != 0)
            {
                AddAttachment(data.gift_id);
            }

            foreach (MailItemInstData itemData in data.items)
            {
                AddAttachment(itemData);
            }

            foreach (MailPetInstData petData in data.pets)
            {
                AddAttachment(petData);
            }
        }


        //逻辑轮询
        public void Update(float deltaTime)
        {
            // Empty slots are null and are skipped.
            foreach (MailAttachment att in _attachments)
            {
                if (att == null)
                {
                    continue;
                }

                att.Update(deltaTime);
            }
        }

        /// <summary>
        /// 系统邮件使用mailtemplate，玩家邮件直接读取content
        /// </summary>
        /// <returns></returns>
        public string GetMailContent()
        {
            // Mail with no template, and any non-system mail, shows its content unchanged.
            if (IsSystemNoTemplate())
            {
                return content;
            }

            if (!IsSystemMail())
            {
                return content;
            }

            if (!string.IsNullOrEmpty(_textContent))
            {
                return _textContent;
            }

            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }

            // Content such as "105#Alice#3" splits into ["105", "Alice", "3"]. The first entry is
            // skipped below, and the rest become template arguments 0 and 1.
            string[] param = content.Split('#');
            if (param.Length == 0)
            {
                Module.Log.Error("MailInst.GetMailContent parse error:" + content);
                return content;
            }

            // The template comes from mailTemplateID when that is set, otherwise from the first
            // '#' entry. With no template the raw content is shown.
            Data.MailTemplate template = GetMailTemplate();
            if (null == template)
            {
                return content;
            }
            // 冲榜奖励
            if (template.TemplateID == TOP_UP_LIST_MAIN_ID)
            {
                ushort charType = 0;
                // Reads the second '#' entry as a type number. If it is not a number, the raw
                // content is shown.
                if (!ushort.TryParse(param[1],out charType))
                {
                    return content;
                }
                Data.BillboardTemplate bt = Data.BillboardTemplateData.Instance().GetBillboardTemplateByType
                    (charType,(byte)TELNERIO.Common.RankDef.ERankCategory.ERankCategory_Level);

                if (null == bt)
                {
                    return content;
                }

                // Replaces the type number with the level name from the level-category billboard
                // template, so the template receives a name rather than a number.
                param[1] = bt.LevelName1;
            }

            // The argument count is one less than the entry count, because entry 0 is not passed
            // on.
            SystemInfoArgs systemInfoArgs = new SystemInfoArgs((ushort)(param.Length-1));
            for (int i = 0; i < param.Length - 1; i++)
            {
                systemInfoArgs.SetValue(i, param[i + 1]);
            }
            // Cached so that later calls skip splitting and parsing. Reset clears it.
            _textContent = _textParser.ParseText(template.Content, systemInfoArgs);

            return _textContent;
        }

        public bool IsSystemMail()
        {
            // SYSTEM_NO_TEMPLATE counts as system mail here. Callers that need a template check
            // IsSystemNoTemplate first, as GetMailContent and GetMailTemplate do.
            return mailType == MailType.SYSTEM_NO_TEMPLATE || mailType == MailType.SYSTEM;
        }

        public bool IsSystemNoTemplate()
        {
            return mailType == MailType.SYSTEM_NO_TEMPLATE;
        }

        // 回退邮件
        public bool IsBack()
        {
            return mailType == MailType.BACK;
        }

        public bool IsPlain()
        {
            return isPlain;
        }

        public bool IsRead()
        {
            return hasRead;
        }

        /// <summary>
        /// Matches on each attachment's own slot value, not its array position. The attachment is
        /// reset in place rather than pooled, then isPlain is recomputed.
        /// </summary>
        public void RemoveAttachmentByIndex(int index)
        {
            foreach (MailAttachment att in _attachments)
            {
                if (att == null)
                {
                    continue;
                }

                if (att.slot == index)
                {
                    att.Reset();
                }
            }

            _ChangePlainValue();
        }

        /// <summary>
        /// Unlike removal by index, this returns each attachment to the pool and nulls its slot.
        /// </summary>
        public void RemoveAllAttachment()
        {
            MailAttachment att;
            for (int i = 0; i < MAX_ATTACHMENT_COUNT; i++)
            {
                att = _attachments[i];
                if (att == null)
                {
                    continue;
                }

                MailAttachment.ToPool(att);
                _attachments[i] = null;
            }
        }

        public void RemoveMoney()
        {
            money = 0;
            isBindMoney = false;
            smoney = 0;
            isBindSMoney = false;
            _ChangePlainValue();
        }

        /// <summary>
        /// Example: money 0, smoney 0 and one attachment that reports empty give true. Any positive
        /// money or smoney, or any non-empty attachment, gives false.
        /// </summary>
        void _ChangePlainValue()
        {
            bool result = true;
            if (money > 0 || smoney >0 )
            {
                result = false;
            }
            foreach (MailAttachment att in _attachments)
            {
                if (att == null)
                {
                    continue;
                }
                if (!att.IsEmpty())
                {
                    result = false;
                }
            }

             isPlain = result;
        }

        public Data.MailTemplate GetMailTemplate()
        {
            // Only SYSTEM mail has a template; every other type returns null.
            if (IsSystemNoTemplate())
            {
                return null;
            }

            if (!IsSystemMail())
            {
                return null;
            }

            if (null != _mailTemplate)
            {
                return _mailTemplate;
            }

            // An explicit template ID takes priority over the ID written in content.
            if (mailTemplateID != 0)
            {
                _mailTemplate = Data.MailTemplateData.Instance().GetMailTemplate((ushort)mailTemplateID);
                return _mailTemplate;
            }

            if (string.IsNullOrEmpty(content))
            {
                return null;
            }

            string[] param = content.Split('#');
            if (param.Length == 0)
            {
                Module.Log.Error("MailInst.GetMailtemplate no mail");
                return null;
            }

            // If the first entry does not parse, the error is logged and the lookup still runs
            // with ID 0.
            ushort templateId = 0;
            try
            {
                templateId = ushort.Parse(param[0]);
            }
            catch (Exception e)
            {
                Module.Log.Error("MailInst.GetMailtemplate cast error:" + e.Message);
            }

            // A null lookup result is not kept, so the lookup repeats on the next call.
            _mailTemplate = Data.MailTemplateData.Instance().GetMailTemplate(templateId);

            return _mailTemplate;
        }

        //包装逻辑不会用到底层slot，方便移除
        public void AddAttachment(MailItemInstData itemData)
        {
            // A slot ID at or past the array length is logged and the item is dropped.
            if (itemData.mail_item_slot_id >= _attachments.Length)
            {
                Module.Log.Error("MailInst.AddItem index out of range:" + itemData.mail_item_slot_id);
                return;
            }

            // The slot's attachment is taken from the pool on first use and reused after that.
            MailAttachment att = _attachments[itemData.mail_item_slot_id];
            if (att == null)
            {
                att = MailAttachment.FromPool();
                _attachments[itemData.mail_item_slot_id] = att;
            }
            att.SetAttachment(itemData.item_inst_data);
        }

        public void AddAttachment(MailPetInstData petData)
        {
            // Pets follow the same slot rule as items and can share a slot object with them.
            if (petData.mail_pet_slot_id >= _attachments.Length)
            {
                Module.Log.Error("MailInst.AddAttachment index out of range:" + petData.mail_pet_slot_id);
                return;
            }

            MailAttachment att = _attachments[petData.mail_pet_slot_id];
            if (att == null)
            {
                att = MailAttachment.FromPool();
                _attachments[petData.mail_pet_slot_id] = att;
            }
            att.SetAttachment(petData.pet_raw_inst.pet_inst);
        }

        public void AddAttachment(TELNERIO.Common.ItemGiftDef.DynamicGiftData dynamicGiftData)
        {
            // Dynamic gifts always go to slot 0 without a range check, sharing that slot with any
            // item or pet placed there.
            MailAttachment att = _attachments[0];
            if (att == null)
            {
                att = MailAttachment.FromPool();
                _attachments[0] = att;
            }
            att.SetAttachment(dynamicGiftData);
        }

        public void AddAttachment(uint giftId)
        {
            // A plain gift ID also lands in slot 0, on the same attachment object as a dynamic
            // gift.
            MailAttachment att = _attachments[0];
            if (att == null)
            {
                att = MailAttachment.FromPool();
                _attachments[0] = att;
            }
            att.SetAttachment(giftId);
        }

        /// <summary>
        /// Free list shared by all mails. FromPool takes from its end.
        /// </summary>
        static List<MailInst> _frees = new List<MailInst>();

        public static MailInst FromPool()
        {
            MailInst result;

            if (_frees.Count > 0)
            {
                result = _frees[_frees.Count - 1];
                _frees.RemoveAt(_frees.Count - 1);
            }
            else
            {
                // Reset sets the string fields to empty rather than null, so a fresh instance
                // matches a pooled one.
                result = new MailInst();
                result.Reset();
            }

            return result;
        }

        public static void ToPool(MailInst mail)
        {
            if (null == mail)
            {
                return;
            }

            // Reset runs before the duplicate check, so even a mail already in the free list is
            // cleared again. The IndexOf scan keeps one entry per instance.
            mail.Reset();

            if (_frees.IndexOf(mail) != -1)
            {
                return;
            }

            _frees.Add(mail);
        }

        /// <summary>
        /// Clears every field, including the cached template and text, and hands each attachment
        /// back to the MailAttachment pool. Returns this so calls can be chained.
        /// </summary>
        public MailInst Reset()
        {
            mailID = 0;
            mailTemplateID = 0;

            mailType = 0;
            senderName = string.Empty;
            senderID = 0;
            title = string.Empty;
            content = string.Empty;
            hasRead = false;
            remainTime = 0;

            isPlain = false;
            sendTime = 0;

            _mailTemplate = null;
            hasDetail = false;

            money = 0;
            isBindMoney = false;
            smoney = 0;
            isBindSMoney = false;

            _textContent = string.Empty;

            for (int i = 0; i < MAX_ATTACHMENT_COUNT; i++)
            {
                if (_attachments[i] != null)
                {
                    MailAttachment.ToPool(_attachments[i]);
                    _attachments[i] = null;
                }
            }

            return this;
        }
    }
}
