using System;
using PKit;
namespace TELNERIO.Common.PayRechargeDef {
/// <summary>
/// MAX is one past the last type and serves as a range bound; raise it with each new type.
/// </summary>
public class PayRechargeGoodsType {
	///     无效类型
	public const int INVALID = 0;
	///     钻石一次性购买
	public const int SMONEY_ONCE = 1;
	///     月卡
	public const int MONTHLY_CARD = 2;
	///     周卡
	public const int WEEKLY_CARD = 3;
	///     精准推送冲值
	public const int ACCURATE_PUSH = 4;
	///     永久卡
	public const int EVER_CARD = 5;
	///     1元购购买
	public const int ONE_YUAN_BUY = 6;
	///     成长基金[不区分时间段]
	public const int GROWTH_FUND = 7;
	///     最大类型
	public const int MAX = 8;
}	// end of class PayRechargeGoodsType

/// <summary>
/// Chooses which reward field applies: currency types use FirstRewardValue, while ITEM uses
/// FirstRewardID.
/// </summary>
public class PayRechargeFirstRewardType {
	///     无效类型
	public const int INVALID = 0;
	///     系统钻石
	public const int SMONEY = 1;
	///     绑定系统钻石
	public const int BIND_SMONEY = 2;
	///     道具
	public const int ITEM = 3;
}	// end of class PayRechargeFirstRewardType

/// 充值模版
public class RechargeTemplate : Struct {
	public const uint __VHASH__ = 3718380405U;
	///     商品ID(充值:1xxx),与充值业务表irecharge.gpkey对应
	public UInt16 GoodsID;
	///     商品名称
	public string Name;
	///     物品描述
	public string Disc;
	///     物品图标
	public string Icon;
	///     物品价格(元宝数)
	public UInt16 Price;
	///     物品类型
	public UInt16 GoodsType;
	///     物品价值(Smoney点数)
	public uint GoodsValue;
	///     VIP积分值
	public uint VipValue;
	///     首冲援助类型
	public UInt16 FirstRewardType;
	///     首冲奖励ID
	public UInt16 FirstRewardID;
	///     首冲奖励值
	public uint FirstRewardValue;
	///     首充描述
	public string FistDisc;

	public RechargeTemplate() {
	}
	public static readonly object[] __META__ = new object[] { (byte)OP.UI16, "GoodsID", (byte)OP.STRING, "Name", (byte)OP.STRING, "Disc", (byte)OP.STRING, "Icon", (byte)OP.UI16, "Price", (byte)OP.UI16, "GoodsType", (byte)OP.UI32, "GoodsValue", (byte)OP.UI32, "VipValue", (byte)OP.UI16, "FirstRewardType", (byte)OP.UI16, "FirstRewardID", (byte)OP.UI32, "FirstRewardValue", (byte)OP.STRING, "FistDisc" };
	public override uint versionHash() { return __VHASH__; }
	public override object[] metaData() { return __META__;}
}	// end of class RechargeTemplate

}	// end of namespace
