/*
 * Carries the server's tick count and an object's scene ID to the client. server_tick is a uint,
 * so it holds values up to 4294967295, and both fields are listed in __META__ in declaration
 * order.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;
	
	/*
	 * 第一视角-进入场景中-同步服务器tick生命周期发包
	 */
	public class SSPing : Message
	{
	
		public new const ushort __MSGID__ = 6139;
	
		public new const uint __VHASH__ = 243364501;
	
	
		//服务器时间tick，包括战斗
		public uint server_tick;
	
		//对象ID
		public uint scene_obj_id;
	
	
		public SSPing()
		{
		}
	
		public static readonly object[] __META__ = new object[] {
			BaseType.UI, "server_tick",
			BaseType.UI, "scene_obj_id"
		};
	
		public override ushort messageID()
		{
			return __MSGID__;
		}
	
		public override uint versionHash()
		{
			return __VHASH__;
		}
	
		public override object[] metaData()
		{
			return __META__;
		}
	}
}
