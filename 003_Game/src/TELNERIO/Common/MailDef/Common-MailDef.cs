/*
 * Defines the data shapes for mail: int constants for operation results and mail kinds, and PKit
 * Struct records for a mail's list row, the full mail, its attachments, and the slot picks used to
 * take or attach items and pets. Each Struct keeps a constant version hash and a static __META__
 * array. That array lists every declared field in declaration order, with a type tag byte before
 * each name and, for nested Structs, the Type after it. versionHash() and metaData() only hand
 * these two values back. MailDetailData nests MailExtData, which holds lists of MailItemInstData
 * and MailPetInstData, so one full mail carries money, items and pets together.
 */
using System;
using System.Collections.Generic;
using PKit;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.ItemGiftDef;
using TELNERIO.Common.PetInstDef;

namespace TELNERIO.Common.MailDef {
    /// <summary>
    /// Outcome codes for mail operations: 0 is success, and 1 to 24 each name one failure, covering
    /// text length, money, item, target and pet checks.
    /// </summary>
    public class MailOptResultCode {
        public const int SUCCESS = 0;
        public const int FAIL_MAIL_NOT_FOUND = 1;
        public const int FAIL_TITLE_LENGTH = 2;
        public const int FAIL_CONTENT_LENGTH = 3;
        public const int FAIL_NO_ENOUGH_MONEY = 4;
        public const int FAIL_NO_ENOUGH_SMONEY = 5;
        public const int FAIL_NOT_FOUND_ITEM = 6;
        public const int FAIL_TARGET_SELF = 7;
        public const int FAIL_TARGET_NOT_EXIST = 8;
        public const int FAIL_BIND_ITEM = 9;
        public const int FAIL_TARGET_FULL = 10;
        public const int FAIL_INVALID_MAIL_TYPE = 11;
        public const int FAIL_PLAIN_MAIL = 12;
        public const int FAIL_ITEM_OVER_FLOW = 13;
        public const int FAIL_FULL_BAG = 14;
        public const int FAIL_QUEST_ITEM = 15;
        public const int FAIL_INVALID_ITEM = 16;
        public const int FAIL_LOCKED_ITEM = 17;
        public const int FAIL_NO_PET = 18;
        public const int FAIL_FIGHTING_PET = 19;
        public const int FAIL_RIDE_READY_PET = 20;
        public const int FAIL_TRADING_PET = 21;
        public const int FAIL_BIND_PET = 22;
        public const int FAIL_PET_EXPIRE = 23;
        public const int FAIL_TARGET_NAME_REPEAT = 24;
    }

    /// <summary>
    /// Mail kinds as plain ints, with 0 left as INVALID and 1 to 4 as real kinds.
    /// </summary>
    public class MailType {
        public const int INVALID = 0;
        public const int PLAYER = 1;
        public const int SYSTEM = 2;
        public const int BACK = 3;
        public const int SYSTEM_NO_TEMPLATE = 4;
    }

    /// <summary>
    /// Summary row of one mail, without content or attachments. MailDetailData repeats the same
    /// header fields and adds content, ext_data and dynamic_gift_data, while is_plain and
    /// mail_template_id appear only here.
    /// </summary>
    public class MailDataProfile : Struct {
        /// <summary>
        /// Constant returned by versionHash(); each Struct in this file declares its own.
        /// </summary>
        public const UInt32 __VHASH__ = 3803522846;

        public bool is_plain;

        public UInt64 mail_id;

        public UInt16 mail_type;
        public bool has_read;

        public UInt64 sender_id;

        public string sender_name;
        public UInt32 mail_time;

        public string title;

        public UInt16 mail_template_id;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)1, "is_plain",
        (byte)16, "mail_id",
        (byte)12, "mail_type",
        (byte)1, "has_read",
        (byte)16, "sender_id",
        (byte)31, "sender_name",
        (byte)14, "mail_time",
        (byte)31, "title",
        (byte)12, "mail_template_id" };

        /// <summary>
        /// Returns the fixed constant rather than computing a hash, so changing a field leaves the
        /// result the same unless __VHASH__ is edited by hand.
        /// </summary>
        public override UInt32 versionHash() {
            return __VHASH__;
        }

        /// <summary>
        /// Returns the shared static array itself, not a copy, so a caller that writes into it
        /// changes the metadata seen by every instance.
        /// </summary>
        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailItemInstData : Struct {
        public const UInt32 __VHASH__ = 1768459315;

        /// <summary>
        /// The whole item instance travels with the mail; its __META__ entry carries
        /// typeof(ItemInstData) so the nested record's type is named.
        /// </summary>
        public ItemInstData item_inst_data;
        /// <summary>
        /// Position of this item among the mail's attachments; MailItemSlot uses the same field
        /// name and width to pair it with a bag slot.
        /// </summary>
        public UInt16 mail_item_slot_id;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)102, "item_inst_data", typeof(ItemInstData),
        (byte)12, "mail_item_slot_id" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailPetInstData : Struct {
        public const UInt32 __VHASH__ = 1808015588;

        /// <summary>
        /// Position of the pet among the mail's pet attachments, with the same name and width as
        /// MailPetSlot.mail_pet_slot_id.
        /// </summary>
        public UInt16 mail_pet_slot_id;
        public PetRawInst pet_raw_inst;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "mail_pet_slot_id",
        (byte)102, "pet_raw_inst", typeof(PetRawInst) };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailExtData : Struct {
        public const UInt32 __VHASH__ = 623946003;

        /// <summary>
        /// Bind flags are kept separately for money and smoney, so one amount can be bound while
        /// the other is not.
        /// </summary>
        public bool is_bind_money;
        public bool is_bind_smoney;

        public Int32 money;
        public Int32 smoney;

        public UInt32 gift_id;

        /// <summary>
        /// Attachment lists have no initializer, so they are null until set. In __META__ each list
        /// entry carries an extra leading tag byte ahead of the element's tag and Type.
        /// </summary>
        public List<MailItemInstData> items;

        public List<MailPetInstData> pets;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)1, "is_bind_money",
        (byte)1, "is_bind_smoney",
        (byte)13, "money",
        (byte)13, "smoney",
        (byte)14, "gift_id",
        (byte)111, (byte)102, "items", typeof(MailItemInstData),
        (byte)111, (byte)102, "pets", typeof(MailPetInstData) };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailDetailData : Struct {
        public const UInt32 __VHASH__ = 2487599780;

        public UInt64 mail_id;

        public UInt16 mail_type;
        public bool has_read;

        public UInt64 sender_id;

        public string sender_name;
        public UInt32 mail_time;

        public string title;

        public string content;
        /// <summary>
        /// Nested attachment and gift records, each listed in __META__ with its Type; both stay
        /// null until assigned.
        /// </summary>
        public MailExtData ext_data;
        public DynamicGiftData dynamic_gift_data;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)16, "mail_id",
        (byte)12, "mail_type",
        (byte)1, "has_read",
        (byte)16, "sender_id",
        (byte)31, "sender_name",
        (byte)14, "mail_time",
        (byte)31, "title",
        (byte)31, "content",
        (byte)102, "ext_data", typeof(MailExtData),
        (byte)102, "dynamic_gift_data", typeof(DynamicGiftData) };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailItemSlot : Struct {
        public const UInt32 __VHASH__ = 3327257982;

        /// <summary>
        /// Pairs a mail attachment slot with a bag slot, both held as UInt16 values.
        /// </summary>
        public UInt16 mail_item_slot_id;
        public UInt16 bag_item_slot_id;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "mail_item_slot_id",
        (byte)12, "bag_item_slot_id" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailPetSlot : Struct {
        public const UInt32 __VHASH__ = 4021314012;

        public UInt16 mail_pet_slot_id;
        /// <summary>
        /// Pets are picked by their 64-bit instance id rather than by a bag slot as MailItemSlot
        /// does.
        /// </summary>
        public UInt64 pet_inst_id;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "mail_pet_slot_id",
        (byte)16, "pet_inst_id" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class TakeExtResult : Struct {
        public const UInt32 __VHASH__ = 3686443343;

        /// <summary>
        /// idx picks one entry and is_success records whether taking it worked; one record covers
        /// one entry.
        /// </summary>
        public UInt16 idx;
        public bool is_success;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "idx",
        (byte)1, "is_success" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }

    // metadata
    public class MailTemplate : Struct {
        public const UInt32 __VHASH__ = 1672661023;

        /// <summary>
        /// TemplateID has the same UInt16 width as MailDataProfile.mail_template_id. Template
        /// fields use PascalCase names, unlike the snake_case mail records.
        /// </summary>
        public UInt16 TemplateID;

        public string SenderName;

        public string Title;

        public string Content;

        public Int32 Money;

        public Int32 SMoney;
        /// <summary>
        /// A template holds a single item id with a count, whereas MailExtData.items can hold a
        /// whole list.
        /// </summary>
        public UInt32 ItemTemplateID;
        public UInt16 ItemCount;
        public UInt16 PanelID;
        // metadata
        public static readonly object[] __META__ = new object[] {
        (byte)12, "TemplateID",
        (byte)31, "SenderName",
        (byte)31, "Title",
        (byte)31, "Content",
        (byte)13, "Money",
        (byte)13, "SMoney",
        (byte)14, "ItemTemplateID",
        (byte)12, "ItemCount",
        (byte)12, "PanelID" };

        public override UInt32 versionHash() {
            return __VHASH__;
        }

        public override object[] metaData() {
            return __META__;
        }
    }
}
