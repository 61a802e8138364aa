/*
 * Changes an object's movement speed. speed is a multiple of normal speed, index names the
 * multiplier slot it sets, and scene_obj_id picks the object. All three are listed in __META__ in
 * declaration order.
 */
namespace TELNERIO.Proto.SS2C_Common
{
	using PKit;

	/*
	 * 速度修改通知
	 */
	public class NotifySpeed : Message
	{

		public new const ushort __MSGID__ = 6138;

		public new const uint __VHASH__ = 1259747016;


		//速度普通的倍数
		public int speed;

		//乘积index，速度倍数信息的链表表号，乘法天然可交换
		public int index;

		//对象ID
		public uint scene_obj_id;


		public NotifySpeed()
		{
		}

		public static readonly object[] __META__ = new object[] {
			BaseType.SI, "speed", 
			BaseType.SI, "index", 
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
