/*
 * Loop quest callbacks: add and update pass LoopQuestDataEx, removal takes a quest ID, and one
 * call removes every loop quest.
 */
namespace World
{
    public interface ILoopQuestListener
    {
        void OnLoopQuestUpdate(LoopQuestDataEx loopQuest);

        void OnLoopQuestAdd(LoopQuestDataEx loopQuest);

        void OnLoopQuestRemove(ushort questID);

        void OnLoopQuestRemoveAll();
    }
}
