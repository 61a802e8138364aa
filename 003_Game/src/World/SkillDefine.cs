/*
 * Holds fixed slot counts for normal attacks and active skills.
 */
namespace World
{
	public class SkillDefine
	{
		public const int NORMAL_ATTACK_COUNT = 3;
		public const int ACTIVE_SKILL_COUNT = 3;
	}    
}
