/*
 * Defines float distance constants and two int code tables: object types numbered 0 to 17 with no
 * gaps, and combat relations numbered 0 to 3.
 */
namespace TELNERIO.Common.ObjectDef {
public class _ {
	public const float DUEL_DISTANCE = 10F;
	/// <summary>
	/// INTERACT_DISTANCE_PATHFIND (1) is half of INTERACT_DISTANCE (2), and DUEL_DISTANCE (10) is
	/// five times INTERACT_DISTANCE.
	/// </summary>
	public const float INTERACT_DISTANCE = 2F;
	public const float INTERACT_DISTANCE_PATHFIND = 1F;
}	// end of class _

/// 对象类型
public class ObjectType {
	public const int NONE = 0;
	public const int PLAYER = 1;
	public const int MAIN_PLAYER = 2;
	public const int COSTAR = 3;
	public const int LADDER_COSTAR = 4;
	public const int NPC = 5;
	public const int PET = 6;
	public const int OPMODEL = 7;
	public const int PACKAGE = 8;
	public const int AREA_TRIGGER = 9;
	public const int COLLECTOBJ = 10;
	public const int ITEM = 11;
	public const int SKILL = 12;
	public const int BUFF = 13;
	public const int SCENE_NORMAL = 14;
	public const int SCENE_INST = 15;
	public const int SCENE_ARENA = 16;
	public const int SCENE_PROXY = 17;
}	// end of class ObjectType

/// 对象战斗关系
public class ObjectCombatRelation {
	public const int NONE = 0;
	public const int FRIENDLY = 1;
	public const int NEUTRAL = 2;
	public const int HOSTILE = 3;
}	// end of class ObjectCombatRelation
}	// end of namespace
