/*
 * Add, update and count-update callbacks for DramaGameLevelInst entries.
 */
namespace World
{
    public interface IDramaGameLevelListener
    {
        void OnDramaGameLevelAdd(DramaGameLevelInst inst);

        void OnDramaGameLevelUpdate(DramaGameLevelInst inst);

        void OnDramaGameLevelCountUpdate(DramaGameLevelInst inst);
    }
}
