/*
 * Base for faction page logic with empty enter, leave and update hooks.
 */
namespace Game.GameLogic
{
	class FactionCoreBase
	{
		public FactionCoreBase()
		{
		}

		public virtual void OnEnter()
		{
		}

		public virtual void OnLeave()
		{
		}

		public virtual void Update(float delta)
		{
		}
	}
}
