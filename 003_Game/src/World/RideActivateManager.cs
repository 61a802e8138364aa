/*
 * Caches, for every ride pet template, whether the player can currently activate that ride.
 * InitRideActivate fills the dictionary once from the ride template data. RefreshRideCanActivate
 * then recomputes each entry through RideRemakeHelper.CantActivate, and each RideActivateInst
 * notifies the IRideActivateListener only when its yes/no answer flips. Setting the listener on
 * the manager pushes it to every existing entry.
 */
using System.Collections.Generic;
using Common;
using TELNERIO.Common.Pet;


namespace World
{
    public class RideActivateManager : WorldSingleton<RideActivateManager>
    {

        private IRideActivateListener mListener;
        

        Dictionary<ushort, RideActivateInst> mRideActivatePools = new Dictionary<ushort, RideActivateInst>();

        public Dictionary<ushort, RideActivateInst> rideActivatePools
        {
            get { return mRideActivatePools; }
        }

        public void SetListener(IRideActivateListener listener)
        {
            if (mListener == listener)
            {
                return;
            }

            mListener = listener;

            foreach (var pair in mRideActivatePools)
            {
                var rideActivate = pair.Value;

                rideActivate.SetListener(mListener);
            }
        }

        /// <summary>
        /// The entries and their templates stay in place and only the cached flags are reset.
        /// InitRideActivate therefore will not rebuild, and the next refresh recomputes from
        /// scratch.
        /// </summary>
        public void Clear()
        {

            foreach (var pair in mRideActivatePools)
            {

                var rideActivate = pair.Value;

                if (rideActivate != null)
                {
                    rideActivate.Reset();
                }
            }
        }

        public void InitRideActivate()
        {
            // Runs once: a non-empty dictionary means it is already built. Templates that share a
            // PetTemplateID overwrite each other, and the last one wins.
            if (mRideActivatePools.Count != 0)
            {
                return;
            }

            var petTemplates = Data.PetTemplateData.Instance().rideData;

            foreach (var petTemplate in petTemplates)
            {
                var rideActivate = new RideActivateInst();

                rideActivate.SetListener(mListener);

                rideActivate.petTemplate = petTemplate;

                mRideActivatePools[petTemplate.PetTemplateID] = rideActivate;
            }
           

        }

    

        /// <summary>
        /// Unknown template IDs report false. The answer is the cached value from the last refresh,
        /// not a fresh check.
        /// </summary>
        public bool IsRideCanActivate(ushort petTemplateID)
        {

            RideActivateInst inst = null;
            mRideActivatePools.TryGetValue(petTemplateID,out inst);
            if (inst != null)
            {
                return inst.GetCanActivate();
            }

            return false;


        }

        public void RefreshRideCanActivate(uint mask = RideRemakeHelper. DEFAULT_ACTIVATE_MASK)
        {
            foreach (var pair in mRideActivatePools)
            {
                var active = pair.Value;
                if (active != null)
                {
                    active.RefreshCanActivate(mask);
                }
            }
        }

    }

    /// <summary>
    /// ret holds the accumulated failure bits, and val holds the cached can-activate answer derived
    /// from them.
    /// </summary>
    public class RideActivateInst
    {
        public Data.PetTemplate petTemplate;

        private uint ret = 0;

        private bool val = false;

        private IRideActivateListener mListener;

        public RideActivateInst()
        {

        }

        public void SetListener(IRideActivateListener listener)
        {
            mListener = listener;
        }

        public void Reset()
        {
            ret = 0;
            val = false;
        }

        /// <summary>
        /// Only the bits in mask are replaced; bits set by earlier refreshes with other masks are
        /// kept. For example, if ret holds CANT_REMAKE_OWN and a refresh uses mask 1 with enough
        /// money, ret keeps the owned bit and the ride still cannot be activated.
        /// </summary>
        public void RefreshCanActivate(uint mask = RideRemakeHelper.DEFAULT_ACTIVATE_MASK)
        {
            uint ret = this.ret;
            BitHelper.ClearBit(ref ret, mask);
            uint cantNewRet = RideRemakeHelper.CantActivate(petTemplate, mask);
            ret |= cantNewRet;

            this.ret = ret;
            //内容有变化
            SetCanActivate(this.ret == 0);
            
        }

        void SetCanActivate(bool val)
        {

            if (this.val == val)
            {
                return;
            }

            this.val = val;

            if (mListener != null)
            {
                mListener.OnRideCanActivate(this.petTemplate,this.val);
            }
        }

        public bool GetCanActivate()
        {
            return val;
        }



    }
}
