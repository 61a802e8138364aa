/*
 * Keeps ranking activities by sequence ID and billboard data by billboard type, both pooled.
 * Activities enter only through AddActivity and leave through RemoveActivity or a clear, and the
 * activity listener is told of adds and removals. Billboards are created on demand by type. Clear
 * and the RemoveAll methods pool entries without notifying listeners.
 */
using System.Collections.Generic;
using TELNERIO.Common.BillboardDef;
using TELNERIO.Proto;
using Data;
using Module;
using Engine.Pool;

namespace World
{
    public class BillboardActivityManager : WorldSingleton<BillboardActivityManager>
    {
        IBillboardActivityListener _listener;
        IBillboardListener _billboardListener;
        Dictionary< uint, BillboardActivityInst> _activityDict = new Dictionary< uint, BillboardActivityInst>();
        Dictionary< ushort, BillboardInst> _billboardDict = new Dictionary< ushort, BillboardInst>();

        public BillboardActivityManager()
        {
        }

        public Dictionary< uint, BillboardActivityInst> activityDict
        {
            get { return _activityDict; }
        }

        public void SetListener(IBillboardActivityListener listener)
        {
            _listener = listener;
        }

        public Dictionary< ushort, BillboardInst> billboardDict
        {
            get { return _billboardDict; }
        }

        public void SetBillboardListener(IBillboardListener billboardListener)
        {
            _billboardListener = billboardListener;
        }

        public void Clear()
        {
            RemoveAllActivity();
            RemoveAllBillboard();
        }

        public void RemoveAllActivity()
        {
            foreach( var pair in _activityDict )
            {
                BillboardActivityInst inst = pair.Value;
                SimplePool< BillboardActivityInst>.ToPool( inst );
            }
            _activityDict.Clear();
        }

        public void RemoveAllBillboard()
        {
            foreach (var pair in _billboardDict)
            {
                BillboardInst inst = pair.Value;
                SimplePool<BillboardInst>.ToPool(inst);
            }
            _billboardDict.Clear();
        }

        /// <summary>
        /// Unknown types are ignored.
        /// </summary>
        public void RemoveBillboard(ushort type)
        {
            BillboardInst inst = null; 
            _billboardDict.TryGetValue(type, out inst);
            if (inst != null)
            {
                SimplePool<BillboardInst>.ToPool(inst);
                _billboardDict.Remove(type);
            }
        }

        public BillboardActivityInst GetActivity(uint activityID)
        {
            BillboardActivityInst activityInst;

            _activityDict.TryGetValue(activityID, out activityInst);

            return activityInst;
        }


        public void AddActivity(BillboardActivity2 activityInfo)
        {
            BillboardActivityInst activityInst = null;
            _activityDict.TryGetValue(activityInfo.sequence_id, out activityInst);

            if (activityInst == null)
            {
                activityInst = SimplePool<BillboardActivityInst>.FromPool();
                // Set before Assign so the instance holds the listener from the start.
                activityInst.SetListener( _listener );
                activityInst.Assign(activityInfo);
                _activityDict.Add(activityInfo.sequence_id, activityInst);
                if( _listener != null )
                {
                    _listener.OnActivityAdd( activityInst );
                }
            }
            else
            {
                // An existing activity is refilled in place and no listener is told.
                activityInst.Assign(activityInfo);
            }
        }

        public BillboardInst GetBillboardInst( ushort type)
        {
            BillboardInst inst;
            // A missing type creates and stores a billboard, so this does not return null and a
            // lookup alone adds an entry.
            if( _billboardDict.TryGetValue( type, out inst ) == false )
            {
                inst = SimplePool< BillboardInst>.FromPool();
                inst.billboardType = type;
                // The billboard takes the listener current at creation; a later
                // SetBillboardListener does not reach existing billboards.
                inst.SetListener( _billboardListener) ;
                _billboardDict.Add( type, inst );
            }
            return inst;
        }

        public BillboardInfoPage GetBillboardPage(ushort type)
        {
            BillboardInst inst = GetBillboardInst( type );

            if( inst == null )
            {
                return null;
            }
            // Only page 1 is requested.
            return inst.GetBillboardInfoPage( 1 ) ; 
        }

        public void RemoveActivity(uint activityID)
        {
            BillboardActivityInst activityInst = null;
            _activityDict.TryGetValue(activityID, out activityInst);

            if (activityInst == null)
            {
                return;
            }
            // Captured before pooling because the listener needs it after the instance is
            // returned.
            ushort type = activityInst.billboardType;
            SimplePool<BillboardActivityInst>.ToPool(activityInst);
            _activityDict.Remove(activityID);

            if( _listener != null )
            {
                _listener.OnActivityRemove( activityID, type );
            }
        }

        #region GetData
        public bool HasActivity()
        {
            return _activityDict.Count > 0;
        }

        public uint GetFirstActivityID()
        {
            // Returns the first entry the dictionary enumerates, or 0 when there are none.
            foreach (var pair in _activityDict)
            {
                return pair.Value.id;
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// True when any activity's reward list names the gift ID.
        /// </summary>
        public bool HasAnyDynamicGift( uint dynamicGiftID )
        {
            foreach( var pair in _activityDict )
            {
                BillboardActivityInst activityInst = pair.Value;
                if(  activityInst.HasAnyDynamicGift( dynamicGiftID ) )
                {
                    return true;
                }
            }
            return false;
        }
    }
}
