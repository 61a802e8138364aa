/*
 * Exam progress callbacks: a question change with new and previous IDs, answer and right counts,
 * running status, reward experience and money, and own rank.
 */
namespace World
{
    public interface IExamListener
    {
        void OnQuestionIDChange(ushort id, ushort oldID);

        void OnAnswerCountChange(ushort value);

        void OnRightCountChange(ushort value);

        void OnExamStatusChange(bool value);

        void OnRewardExpChange(uint exp);

        void OnRewardMoneyChange(uint money);

        void OnMyRankChange(ushort rank);
    }
}
