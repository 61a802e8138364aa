/*
 * Spell callbacks: public cooldown end, add, update, removal by ID, and a public experience change
 * with new and old values.
 */
namespace World
{
    public interface ISpellInstListener
    {
        void OnPublicSpellCDEnd();

        void OnSpellAdd(SpellInstEx spellInst);

        void OnSpellUpdate(SpellInstEx spellInst);

        void OnSpellRemove(ushort spellID);

        void OnPublicSpellExpChange(uint exp, uint oldExp);
    }
}
