/*
 * Declares callbacks for entity load completion, component load completion and load progress as a
 * float percent.
 */
namespace Engine
{
	public interface IEntityListener
	{
		void OnEntityLoadComplete(Entity e);

		void OnComponentLoadComplete(EntityComponent comp);

		void OnEntityLoadProgress(float percent);
	}
}
