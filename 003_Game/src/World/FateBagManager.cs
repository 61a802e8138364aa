/*
 * Fate container for the bag, built on FateInstManager's slot storage. It adds a lazily created
 * single instance and tracks the index of the currently active hunt NPC, reporting changes to that
 * index to its own listener.
 */
using Data;
namespace World
{
    public class FateBagManager : FateInstManager
    {
        private static FateBagManager _instance;

        /// <summary>
        /// -1 means no active NPC yet. The first real index set, starting from 0, counts as a
        /// change.
        /// </summary>
        private int m_huntActiveNPCIndex = -1;//当前活跃的NPCIndex

        /// <summary>
        /// Kept apart from the base class's fate listener and used only for hunt NPC changes.
        /// </summary>
        private IFateBagListener m_listener;

        //------------------------------------------------------------------------

        public FateBagManager()
        {

        }
        //------------------------------------------------------------------------

        public static FateBagManager Instance()
        {
            return _instance ?? (_instance = new FateBagManager());
        }
        //------------------------------------------------------------------------
        public void SetFateBagListener(IFateBagListener listener)
        {
            m_listener = listener;
        }

        //------------------------------------------------------------------------

        public void SetHuntActiveNPCIndex(int value)
        {
            // Unchanged values return early, so the listener is told only about real switches.
            if (m_huntActiveNPCIndex == value)
            {
                return;
            }

            m_huntActiveNPCIndex = value;

            if (m_listener != null)
            {
                m_listener.OnHuntActiveNPCChange(m_huntActiveNPCIndex);
            }
        }

        //------------------------------------------------------------------------

        public int GetHuntActiveNPCIndex()
        {
            return m_huntActiveNPCIndex;
        }
    }
}
