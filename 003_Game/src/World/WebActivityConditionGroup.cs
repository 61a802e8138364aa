/*
 * Groups the web activities that share one watched condition type and pushes a single shared
 * progress count into all of them. SetCompleteCount stores a new count and forwards it to every
 * member. A newly added member is given the current count at once, so all members stay in step.
 * The data-change flag is only stored here; WebActivityManager sets it.
 */
using System.Collections.Generic;
using Data;

namespace World
{
    /// <summary>
    /// 某个条件类型分组
    /// </summary>
    public class WebActivityConditionGroup
    {
        private int mCompleteCount;
        private HashSet<WebActivityInst> mWebActivityInsts = new HashSet<WebActivityInst>();
        private bool mDataChange = true;

        public WebActivityConditionGroup()
        {

        }

        public HashSet<WebActivityInst> webActivityInsts
        {
            get
            {
                return mWebActivityInsts;
            }
        }

        /// <summary>
        /// 当服务器通知时检查每个活动是否关系到该条件类型
        /// </summary>
        /// <param name="inst"></param>
        public void AddWebActivityInst(WebActivityInst inst)
        {
            if (mWebActivityInsts.Contains(inst))
            {
                return;
            }
            // The count is set before adding so the new member never shows a stale value. A
            // duplicate add returns above and does not push the count again.
            inst.SetCompleteValue(mCompleteCount);
            mWebActivityInsts.Add(inst);
        }

        public void RemoveWebActivityInst(WebActivityInst inst)
        {
            mWebActivityInsts.Remove(inst);
        }

        public void Clear()
        {
            mWebActivityInsts.Clear();
        }

        public void SetDataChange(bool change)
        {
            mDataChange = change;
        }

        public bool GetDataChange()
        {
            return mDataChange;
        }

        public void SetCompleteCount(int count)
        {
            if(mCompleteCount == count)
            {
                return;
            }
            mCompleteCount = count;
            // Every condition of each member receives the same value through
            // WebActivityInst.SetCompleteValue.
            foreach(WebActivityInst inst in mWebActivityInsts)
            {
                inst.SetCompleteValue(mCompleteCount);
            }
        }

        public int GetCompleteCount()
        {
            return mCompleteCount;
        }
    }
}
