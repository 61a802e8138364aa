/*
 * Pooled data for one damage ranking row. The list matches rows to it by rankIndex through
 * IsUserDataEqual, and Reset clears every field before the object is reused.
 */
using System;
using UnityEngine;
using Engine;
using Engine.UI;
using Engine.Pool;

namespace Game.UI
{
    public class DamageRankListItemData : SimplePool<DamageRankListItemData>, IListItemDataListener
    {
        public int rankIndex;
        public string rank;
        public string roleName;
        public string score;
        public bool isTeam;
        public bool isBelong;

        public bool IsUserDataEqual(object userData)
        {
            // Convert.ToInt32 accepts any convertible numeric key, such as a boxed int. A null key
            // converts to 0, so it matches a row whose rankIndex is 0.
            return rankIndex == Convert.ToInt32(userData);
        }

        public void ToPool()
        {
            SimplePool<DamageRankListItemData>.ToPool(this);
        }

        public DamageRankListItemData Reset()
        {
            rankIndex = -1;
            rank = string.Empty;
            roleName = string.Empty;
            score = string.Empty;
            isTeam = false;
            isBelong = false;

            return this;
        }
    }
}
