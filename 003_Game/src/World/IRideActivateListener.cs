/*
 * Reports whether a ride, given by its PetTemplate, can be activated.
 */
using UnityEngine;

namespace World
{
    public interface IRideActivateListener
    {
        void OnRideCanActivate(Data.PetTemplate petTemplate, bool canActivate);
    }
}
