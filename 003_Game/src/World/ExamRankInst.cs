/*
 * Pooled row of the exam ranking, holding a position, a role name and a correct-answer count;
 * Reset restores the defaults before reuse.
 */
using Engine.Pool;

namespace World
{
    public class ExamRankInst : SimplePool<ExamRankInst>, IPool<ExamRankInst>
    {
        public int rankID;
        public string roleName;
        public ushort rightCount;

        public ExamRankInst()
        {

        }

        public ExamRankInst Reset()
        {
            this.rankID = 0;

            this.roleName = string.Empty;
            this.rightCount = 0;

            return this;
        }
    }
}
