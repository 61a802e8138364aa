/*
 * Holds a scene lifetime constant and SceneID, a PKit.Struct that pairs a UInt16 map_id with a
 * uint id.
 */
using System;
using System.Runtime.InteropServices;

using PKit;
using SCL;

using TELNERIO.Common.Define;

namespace TELNERIO.Common.SceneDef {

/// <summary>
/// The class named _ only groups constants and has no instances or methods.
/// </summary>
public class _ {
	// 非分线、房间、副本场景，创建后，暂不使用的持续时长，超时后被GS销毁
	public const uint INSTANCE_DELETE_COUNT_DOWN = 60;
}

public class SceneID : PKit.Struct {
	public const uint __VHASH__= 3855115452; 
	public UInt16 map_id;
	public uint id;
	// ------ meta data versionHash: 3855115452
	public static readonly object[] __META__ = {(byte)12, "map_id", (byte)14, "id" };
	public override uint versionHash() { 
		return __VHASH__; 
	}

	public override object[] metaData() { 
		return __META__; 
	}
}

}
