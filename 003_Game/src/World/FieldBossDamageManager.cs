/*
 * Damage ranking for field bosses: a lazily created DamageRankManager that also remembers an AoI
 * ID. Setting that ID clears both the real-time ranking and the main ranking, so each ID starts
 * with empty lists.
 */
using System;


namespace World
{
    public class FieldBossDamageManager : DamageRankManager
    {
        private static FieldBossDamageManager _instance;
     
        private UInt64 m_aoiID;

        //------------------------------------------------------------------------
        public FieldBossDamageManager()
        {

        }
        //------------------------------------------------------------------------

		public static FieldBossDamageManager Instance ()
		{
            return _instance ?? (_instance = new FieldBossDamageManager());
		}
        //------------------------------------------------------------------------

        public void SetAoIID(UInt64 aoiID)
        {
            // No equality check is made, so setting the same ID again still clears both lists and
            // fires both remove-all events.
            m_aoiID = aoiID; 
            
            RemoveAllRealTimeRank();
            RemoveAllRank();
        }

        //------------------------------------------------------------------------
        public UInt64 GetAoIID()
        {

            return m_aoiID;
        }
    }
}
