/*
 * Defines a PKit.Struct that holds an MG ID and name. NotifyMGProfileInfo uses it as the element
 * type of its friend and enemy lists.
 */
using System;
namespace TELNERIO.Proto.OS2C_MG {
public class MGProfileForClient : PKit.Struct {
  public const uint __VHASH__ = 2579485492;

  public UInt64 mg_id;
  public string mg_name;

  public MGProfileForClient() {
  }

  public static readonly object[] __META__ = new object[] {(byte)16,"mg_id",(byte)31,"mg_name"};
  public override uint versionHash() { return __VHASH__; }
  public override object[] metaData() { return __META__; }
}
}
