/*
 * Per-pet flags for whether strengthen, star, train and improve are currently possible, each sent
 * separately.
 */
using UnityEngine;

namespace World
{
    public interface IRideRemakeListener
    {
        void OnRideCanStrengthen(PetInst petInst, bool canStrengthen);

        void OnRideCanStar(PetInst petInst, bool canStar);

        void OnRideCanTrain(PetInst petInst, bool canTrain);

        void OnRideCanImprove(PetInst petInst, bool canImprove);
    }
}
