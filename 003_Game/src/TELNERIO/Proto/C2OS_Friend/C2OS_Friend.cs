/*
 * Declares friend-related client requests for PKit. Each class fixes a message ID between 20100
 * and 20105, a version hash, and a static table naming its fields in declaration order. The
 * field-less AutoTransferStart and AutoTransferEnd take the first and last IDs, and the four
 * relation and seek requests sit between them.
 */
using System.Collections.Generic;
using PKit;



namespace TELNERIO.Proto.C2OS_Friend {
/// <summary>
/// Has no fields. Its version hash is the same as the AutoTransferStart classes in C2OS_MAIL and
/// C2OS_MG, while its ID, 20100, is unique to this namespace.
/// </summary>
public class AutoTransferStart : Message {
  public const ushort __MSGID__ = 20100;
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


/// <summary>
/// A ushort relation type, a bool and a ulong target, giving a six-slot table in that order.
/// </summary>
public class RequestHandlePersonalRelation : Message {
  public const ushort __MSGID__ = 20101;
  public const uint __VHASH__ = 1999448565;





  public ushort personal_relation_type;
  public bool is_add;
  public ulong target_id;



  #region PKit必要实现

  public RequestHandlePersonalRelation() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"personal_relation_type",
(byte)0x1,"is_add",
(byte)0x10,"target_id",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestViewPersonalRelation : Message {
  public const ushort __MSGID__ = 20102;
  public const uint __VHASH__ = 712138134;





  /// <summary>
  /// Sends only the relation type, using the same ushort field name and table byte as
  /// RequestHandlePersonalRelation.
  /// </summary>
  public ushort personal_relation_type;



  #region PKit必要实现

  public RequestViewPersonalRelation() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"personal_relation_type",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestViewPersonalRelationChange : Message {
  public const ushort __MSGID__ = 20103;
  public const uint __VHASH__ = 3435928328;




  // 已经找到的roleid,需要客户端在友区列表本地标记
  public ushort personal_relation_type;
/// <summary>
/// A list of ulong role IDs. Its table entry is the two-byte list prefix, with the byte used for
/// ulong fields as the second, and no typeof because the elements are not classes.
/// </summary>
public List<ulong> roles;



  #region PKit必要实现

  public RequestViewPersonalRelationChange() {}
  public static readonly object[] __META__ = new object[] {
    (byte)0xC,"personal_relation_type",
(byte)0x6F,(byte)0x10,"roles",
};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

public class RequestSeekFriend : Message {
  public const ushort __MSGID__ = 20104;
  public const uint __VHASH__ = 2160997985;






  #region PKit必要实现

  public RequestSeekFriend() {}
  public static readonly object[] __META__ = new object[] {

};
  public override ushort messageID() { return __MSGID__; }
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }

  #endregion




}

/// <summary>
/// Has no fields and takes 20105, the highest ID in this namespace.
/// </summary>
public class AutoTransferEnd : Message {
  public const ushort __MSGID__ = 20105;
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

} // TELNERIO.Proto.C2OS_Friend
