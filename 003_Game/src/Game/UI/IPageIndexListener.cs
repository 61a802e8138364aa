/*
 * Maps between a page index and a logic index in both directions.
 */
namespace Game.UI
{
    public interface IPageIndexListener
    {
        int GetLogicIndexByPageIndex(int pageIndex);

        int GetPageIndexByLogicIndex(int logicIndex);
    }
}
