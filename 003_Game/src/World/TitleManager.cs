/*
 * Keeps the titles the player owns, keyed by title ID, and notifies one listener when a title is
 * added or removed. Adding an ID already present keeps the first entry and sends no callback.
 * Clear empties the map without any callback.
 */
using System;
using System.Collections.Generic;
using TELNERIO.Common.TitleDef;

namespace World
{
    public class TitleManager : WorldSingleton<TitleManager>
    {
        private Dictionary<UInt16, TELNERIO.Common.TitleDef.TitleData> m_TitleList = new Dictionary<UInt16, TitleData>();

        private ITitleListener m_pListener;
        

        public TitleManager()
        {

        }

        public void SetListener(ITitleListener listener)
        {
            m_pListener = listener;
        }

        public void Clear()
        {
            m_TitleList.Clear();
        }

        public void AddTitle(TELNERIO.Common.TitleDef.TitleData title)
        {
            if (m_TitleList.ContainsKey(title.title_id) == true)
            {
                return;
            }
            m_TitleList.Add(title.title_id, title);
            if (m_pListener != null)
            {
                m_pListener.OnTitleAdd(title.title_id);
            }
        }

        public bool HasOwnTitle(UInt16 titleID)
        {
            return m_TitleList.ContainsKey(titleID);
        }

        public TELNERIO.Common.TitleDef.TitleData GetTitle(UInt16 titleID)
        {
            TELNERIO.Common.TitleDef.TitleData title = null;
            // Returns null when the title is not owned.
            m_TitleList.TryGetValue(titleID, out title);
            return title;
        }

        public void RemoveTitle(UInt16 titleID)
        {
            // The listener is told even when the ID was absent, because Remove's result is not
            // checked.
            m_TitleList.Remove(titleID);
            if (m_pListener != null)
            {
                m_pListener.OnTitleRemove(titleID);
            }
        }
    }
}
