/*
 * Quest callbacks: quests arrive and change as QuestDataEx, while removal, completion, trace
 * removal and finished-count changes identify quests by ushort ID.
 */
namespace World
{
    public interface IQuestListener
    {

        void OnQuestAdd(QuestDataEx questData);

        void OnQuestUpdate(QuestDataEx questData);

        void OnQuestRemove(ushort questData);

        void OnQuestComplete(ushort questID);

        void OnQuestCanSubmit(QuestDataEx questData);

        /// <summary>
        /// Passes an entry index and a ushort value along with the quest.
        /// </summary>
        void OnQuestFCLogChange(QuestDataEx questData, int fcIndex, ushort fcValue);

        void OnQuestStatusChange(QuestDataEx questData, ushort status);

        void OnQuestTrace(QuestDataEx questData);

        void OnQuestRemoveTrace(ushort questID);

        void OnFinishQuestCountChange(ushort questID, int count);
        
        void OnFinishQuestRemove(ushort questID);
    }
}
