/*
 * Holds one pending skill id and target AoI id. A skill id of 0 means empty, and Clear resets both
 * fields.
 */
using System;
using Data;
using World.AoI;
using UnityEngine;
using Game.UI;

namespace Game.GameLogic
{
    class SkillCache
    {
        public SkillCache()
        {
        }

        public bool IsEmpty()
        {
            return (skillID == 0);
        }

        public void Clear()
        {
            skillID = 0;
            targetAoIID = 0;
        }

        public ushort skillID;
        public UInt64 targetAoIID;
    }
}
