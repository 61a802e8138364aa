/*
 * Faction state callbacks for two liveness values, the weak faction as a short, and king data;
 * having no access modifier, the interface is internal to its assembly.
 */
namespace World
{
    interface IFactionListener
    {
        void OnJusticeLivenessChange(int value);

        void OnEvilLivenessChange(int value);

        void OnWeakFactionChange(short value);

        void OnKingDataChange(FactionKingInst kingInst);
    }
}
