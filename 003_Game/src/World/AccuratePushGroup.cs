/*
 * Holds the push instances of one display type, keyed by a combined sort-value-and-rule key so
 * enumeration follows sort value, then rule ID. Adding under a key already present copies fields
 * into the stored instance instead of storing the new object. Removal can either return the stored
 * instance to the pool or leave it to the caller, and Reset pools every member. An instance's sort
 * value must stay fixed while it is held, because removal recomputes the key from it.
 */
using System.Collections.Generic;
using Module;

using Engine.Pool;

namespace World
{
    public class AccuratePushGroup: SimplePool< AccuratePushGroup>, IPool< AccuratePushGroup>
    {
        public  uint typeID;
        public  bool isSpecial;
        private SortedDictionary< uint, AccuratePushInst> _pushInstDict = new SortedDictionary< uint, AccuratePushInst>();
        public AccuratePushGroup()
        {
        }

        public SortedDictionary<uint, AccuratePushInst> pushInstDict
        {
            get { return _pushInstDict; }
        }

        public int pushInstCount
        {
            get { return _pushInstDict.Count; }
        }

        public void AddAccuratePushInst(AccuratePushInst inst)
        {
            AccuratePushInst pushInst;
            // Sort value 2 and rule 5 give key 0x02000005, so the sorted dictionary orders by sort
            // value first.
            var key = AccuratePushInst.CalKey( inst.sorValue, inst.ruleID);
            _pushInstDict.TryGetValue( key, out pushInst );
            // Set from whichever instance was added last, not from the group as a whole.
            isSpecial = inst.IsSpecial();
            if( pushInst == null )
            {
                _pushInstDict.Add( key, inst );
            }
            else
            {
                pushInst.Assign( inst );
            }
        }

        public void RemoveAccuratePushInst( AccuratePushInst inst, bool isRecycle = true )
        {
            AccuratePushInst pushInst;
            var key = AccuratePushInst.CalKey( inst.sorValue, inst.ruleID);
            _pushInstDict.TryGetValue(key , out pushInst );

            if( pushInst == null )
            {
                Log.Error("AccuratePushManager.RemoveAccuratePushInst can not find ruleID" + inst.ruleID);
                return;
            }

            if( isRecycle )
            {
                // Pools the stored instance found under the key, which may be a different object
                // from the argument.
                SimplePool< AccuratePushInst>.ToPool( pushInst );
            }

            _pushInstDict.Remove(key);
        }

        public AccuratePushGroup Reset()
        {
            foreach( var pair in _pushInstDict )
            {
                AccuratePushInst inst = pair.Value;
                SimplePool< AccuratePushInst>.ToPool( inst );
            }
            _pushInstDict.Clear();
            return this;
        }

        public bool IsAllPastDue()
        {
            // An empty group counts as not past due.
            if( _pushInstDict.Count == 0 )
            {
                return false;
            }

            foreach( var pair in _pushInstDict )
            {
                AccuratePushInst inst = pair.Value;
                // An instance with no expiry time never lapses, so one such member keeps the whole
                // group from counting as past due.
                if( inst.HasExpiredTime() == false )
                {
                    return false;
                }
                if( inst.IsExpired() == false )
                {
                    return false;
                }
            }
            return true;
        }
    }
}
