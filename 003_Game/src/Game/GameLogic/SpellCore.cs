/*
 * Base for spell logic whose red-point check returns false unless a subclass overrides it.
 */
using Module;

namespace Game.GameLogic
{
    public class SpellCore : LogicBase
    {
        public SpellCore()
            : base()
        {

        }

        public virtual bool IsShowRedPoint()
        {
            return false;
        }
    }
}
