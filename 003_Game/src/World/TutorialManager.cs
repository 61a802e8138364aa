/*
 * Holds tutorial trigger flags as 64-bit masks keyed by block number: trigger id n lives in block
 * n / 64 at bit n % 64. AddTrigger stores a whole block mask from outside, and SetTrigger and
 * HasTrigger work on single bits inside it. A lazily created static instance is shared.
 */
using System.Collections.Generic;
using System.Text;

namespace World
{
    /// <summary>
    /// 提供查询玩家哪些任务完成过
    /// </summary>
    public class TutorialManager 
    {
		private const int BITCOUNT = 64;

        private static TutorialManager s_inst = null;

        private Dictionary<int, ulong> _TriggerFlags = new Dictionary<int, ulong>();
		StringBuilder output = new StringBuilder();

        public TutorialManager()
        {

        }

        static public TutorialManager Instance()
        {
            if (s_inst == null)
            {
                s_inst = new TutorialManager();
            }
            return s_inst;
        }

        public Dictionary<int, ulong> TutorialTriggerFlags
        {
            get { return _TriggerFlags; }
        }

        public void RemoveAllTrigger()
        {
            _TriggerFlags.Clear();
        }

        public void AddTrigger(int reqId, ulong TriggerFlag)
        {
            _TriggerFlags[reqId] = TriggerFlag;
        }
		
		public void DebugOutput()
		{
			// The builder is reused between calls, so it is emptied first.
			output.Remove(0, output.Length);
			foreach(KeyValuePair<int, ulong> item in _TriggerFlags)
			{
				ulong val = item.Value;
				output.Append(val).Append(" ");
			}
			Module.Log.Info("当前标志位:" + output.ToString());
		}

        public bool HasTrigger(int triggerID)
        {
            // Example: id 130 reads block 2, bit 2. A missing block logs an error and reports
            // false.
            int tree = triggerID / BITCOUNT;
			if (!_TriggerFlags.ContainsKey(tree))
			{
				Module.Log.Error("TutorialManager.HasTrigger out of range:" + triggerID);
				return false;
			}
			int node = triggerID % BITCOUNT;

			ulong mask;
            _TriggerFlags.TryGetValue(tree, out mask);
			
			return !(BitHelper.CheckBitIndex(mask, node) == 0);
        }

        public void SetTrigger(int triggerID, bool val)
        {
            int tree = triggerID / BITCOUNT;
            int node = triggerID % BITCOUNT;

			ulong mask;
			// A missing block is logged but still created when the result is stored below,
			// starting from a zero mask.
			if (!_TriggerFlags.TryGetValue(tree, out mask))			
			{
				Module.Log.Error("TutorialManager.SetTrigger out of range:" + triggerID);
			}
			
			if (val)
			{
				BitHelper.SetBitIndex(ref mask, node);
			}
			else 
			{
                BitHelper.ClearBitIndex(ref mask, node);
			}
			
			_TriggerFlags[tree] = mask;
        }
    }
}
