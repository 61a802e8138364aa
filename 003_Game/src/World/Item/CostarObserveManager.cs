/*
 * Singleton item container with 12 slots, all open, that also keeps a role's AoI ID, role data,
 * wing level and dress-display flag next to the items. Clear empties the items through the base
 * class and then resets these extras.
 */
using UnityEngine;
using TDTableData;
using Data;
using TELNERIO.Common;
using TELNERIO.Common.ItemDataDef;

namespace World.Item
{
    public class CostarObserveManager : ItemInstManager
    {
        static private CostarObserveManager _instance = null;
        private ulong _aoiid=0;
        private TELNERIO.Common.RoleDef.RoleData _roleData = new TELNERIO.Common.RoleDef.RoleData();
        private ushort _wingLevel = 0;
        private bool _bShowDress=false;

        public CostarObserveManager():base()
        {
            SetMaxSlotCount(12);
            SetOpenSlotCount(12);
        }

        static public CostarObserveManager Instance()
        {
            return _instance ?? (_instance = new CostarObserveManager());
        }

        public void SetShowDress(bool state)
        {
            _bShowDress = state;
        }

        public bool GetShowDress()
        {
            return _bShowDress;
        }

        public void SetAoIID(ulong aoiid)
        {
            _aoiid = aoiid;
        }
        public ulong GetAoIID()
        {
            return _aoiid;
        }

        public void SetRoleData(TELNERIO.Common.RoleDef.RoleData data)
        {
            // Null is ignored, and the field starts with an object, so _roleData always refers to
            // one and GetJob reads job without a check.
            if (null == data)
                return;
            _roleData = data;
        }

        public TELNERIO.Common.RoleDef.RoleData GetRoleData()
        {
            return _roleData;
        }
        public ushort GetJob()
        {
            return _roleData.job;
        }

        public void SetWingLevel(ushort wingLevel)
        {
            _wingLevel = wingLevel;
        }
        public ushort GetWingLevel()
        {
            return _wingLevel;
        }

        public override void Clear()
        {
            base.Clear();
            // The open slot count is set back to 12 after base.Clear.
            SetOpenSlotCount(12);
            // Only the role ID is reset; other role fields keep their last values. The dress flag
            // becomes true here, while a fresh instance starts with false.
            _roleData.id = 0;
            _aoiid = 0;
            _wingLevel = 0;
            _bShowDress = true;
        }
    }
}
