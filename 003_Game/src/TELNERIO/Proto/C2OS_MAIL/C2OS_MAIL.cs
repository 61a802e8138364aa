/*
 * Declares the mail client requests for PKit, with IDs 20950 to 20960. Each class has fixed ID and
 * version-hash constants and a static table naming its fields. Most requests identify one mail by
 * a ulong mail_id. RequestDelMail sends a list of IDs instead, and RequestTakeItem and
 * RequestTakePet add a ushort slot after the ID. As in the friend namespace, the field-less
 * AutoTransferStart and AutoTransferEnd take the first and last IDs.
 */
using System.Collections.Generic;
using PKit;



namespace TELNERIO.Proto.C2OS_MAIL {
/// <summary>
/// Same name and version hash as the AutoTransferStart classes elsewhere. Only the ID 20950 sets
/// this one apart.
/// </summary>
public class AutoTransferStart : Message {
  public const ushort __MSGID__ = 20950;
  public const uint __VHASH__ = 2589779283;






  #region PKit必要实现

  public AutoTransferStart() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}


public class RequestMailProfileList : Message {
  public const ushort __MSGID__ = 20951;
  public const uint __VHASH__ = 3057636974;





  /// <summary>
  /// The only field, so the table holds just two slots: its type byte and its name.
  /// </summary>
  public bool is_for_all;  // 为true：拉取所有邮件数据列表, 忽略update_time; 为false：拉取自update_time之后邮件数据列表



  #region PKit必要实现

  public RequestMailProfileList() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x1,"is_for_all",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestReadMail : Message {
  public const ushort __MSGID__ = 20952;
  public const uint __VHASH__ = 229015507;





  /// <summary>
  /// mail_id is the only field. RequestBackMail, RequestTakeMoney, RequestTakeGift and
  /// RequestTakeAllExt share this exact layout and table, differing only in message ID and version
  /// hash.
  /// </summary>
  public ulong mail_id;



  #region PKit必要实现

  public RequestReadMail() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestBackMail : Message {
  public const ushort __MSGID__ = 20953;
  public const uint __VHASH__ = 2158616886;





  public ulong mail_id;



  #region PKit必要实现

  public RequestBackMail() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestDelMail : Message {
  public const ushort __MSGID__ = 20954;
  public const uint __VHASH__ = 848037541;





  /// <summary>
  /// Takes a list of ulong IDs rather than one mail_id. The table uses the list prefix and the
  /// ulong element byte with no typeof, and the field stays null until it is assigned.
  /// </summary>
  public List<ulong> del_mail_list;



  #region PKit必要实现

  public RequestDelMail() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x6F,(byte)0x10,"del_mail_list",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestTakeMoney : Message {
  public const ushort __MSGID__ = 20955;
  public const uint __VHASH__ = 2989194201;





  public ulong mail_id;



  #region PKit必要实现

  public RequestTakeMoney() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestTakeItem : Message {
  public const ushort __MSGID__ = 20956;
  public const uint __VHASH__ = 163964010;





  public ulong mail_id;
  /// <summary>
  /// The ushort slot follows mail_id in both the class and the table, so a slot index above 65535
  /// cannot be sent.
  /// </summary>
  public ushort mail_item_slot_id;



  #region PKit必要实现

  public RequestTakeItem() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
(byte)0xC,"mail_item_slot_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestTakePet : Message {
  public const ushort __MSGID__ = 20957;
  public const uint __VHASH__ = 2958009878;





  public ulong mail_id;
  /// <summary>
  /// Same two-field shape as RequestTakeItem: a ulong mail_id followed by a ushort slot, under a
  /// different field name.
  /// </summary>
  public ushort mail_pet_slot_id;



  #region PKit必要实现

  public RequestTakePet() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
(byte)0xC,"mail_pet_slot_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestTakeGift : Message {
  public const ushort __MSGID__ = 20958;
  public const uint __VHASH__ = 900750408;





  public ulong mail_id;



  #region PKit必要实现

  public RequestTakeGift() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestTakeAllExt : Message {
  public const ushort __MSGID__ = 20959;
  public const uint __VHASH__ = 2850418180;





  public ulong mail_id;



  #region PKit必要实现

  public RequestTakeAllExt() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0x10,"mail_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Takes 20960, the last ID in this namespace. Its version hash is the same as the AutoTransferEnd
/// classes in C2OS_Common and C2OS_Friend.
/// </summary>
public class AutoTransferEnd : Message {
  public const ushort __MSGID__ = 20960;
  public const uint __VHASH__ = 2296468483;






  #region PKit必要实现

  public AutoTransferEnd() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

} // TELNERIO.Proto.C2OS_MAIL
