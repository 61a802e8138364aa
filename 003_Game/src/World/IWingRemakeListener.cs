/*
 * Wing remake availability flags, one per action; only stone strengthen also passes the
 * WingStoneInst concerned.
 */
using UnityEngine;

namespace World
{
    public interface IWingRemakeListener
    {
        void OnWingCanStrengthen(bool canStrengthen);

        void OnWingCanLevelUp(bool canLevelUp);

        void OnWingCanStoneStrengthen(WingStoneInst stoneInst, bool canStone);

        void OnWingCanGhost(bool canGhost);

        void OnWingCanSoul(bool canSoul);
    }
}
