/*
 * Fills the ladder kings page from the data LadderInstManager already holds. Entering asks
 * LadderLogic for fresh kings with the stored version code, then draws the kings list and the
 * player's rank straight away. Every drawing method returns early until SetLadderPage has supplied
 * a page, and the avatar containers come from that same page.
 */
using System.Collections.Generic;
using UnityEngine;
using World;
using Game.UI;
using Data;

namespace Game.GameLogic
{
    /// <summary>
    /// Core of the ladder kings page: the top three, the player's rank and reward, and the ladder
    /// billboard.
    /// </summary>
    public class LadderKingsLogic : LadderBaseCore
    {
        private LadderKingsPage _kingsPage;

        public void SetLadderPage(LadderKingsPage page)
        {
            _kingsPage = page;
        }

        /// <summary>
        /// The stored version code is sent back, so the server only answers with changed kings.
        /// </summary>
        public override void OnEnter()
        {
            LadderLogic.Instance().RequestLadderKings(WorldSingleton<LadderInstManager>.Instance().GetVersionCode());
            UpdateAllLadderItem();
            UpdateMyRank();
        }

        public override void UpdateAllLadderItem()
        {
            if (_kingsPage == null)
            {
                return;
            }
            _kingsPage.ClearKing();
            // Each king goes to the slot of its list index; a null entry leaves its slot cleared.
            List<LadderInst> kings = GetLadderInst();
            for (int i = 0; i < kings.Count; i++)
            {
                LadderInst inst = kings[i];
                if (inst != null)
                {
                    _kingsPage.SetKingItem(i, GetRankText(inst.GetRank()), inst.GetName(), TextParser.FormatCombatValue((uint)inst.GetCombatValue()));
                }
            }
            // The avatars are refreshed through LadderLogic after the slots are filled.
            LadderLogic.Instance().UpdateAvatar();
        }

        public override void UpdateMyRank()
        {
            if (_kingsPage == null)
            {
                return;
            }
            ushort rank = WorldSingleton<LadderInstManager>.Instance().GetMyRank();
            _kingsPage.SetMyRank(GetRankText(rank));
            // The daily reward shown is LadderLogic's reward for the same rank that the rank text
            // shows.
            _kingsPage.SetReward(LadderLogic.Instance().GetDailyReward(rank));
        }

        public override GameObject GetAvatarContainer(int index)
        {
            // Returns null while no page has been set.
            return _kingsPage != null ? _kingsPage.GetAvatarContainer(index) : null;
        }

        public override List<LadderInst> GetLadderInst()
        {
            return WorldSingleton<LadderInstManager>.Instance().GetKingData();
        }

        public void OnClickedBillboardButton()
        {
            BillboardLogic.Instance().OpenBillboardDialog((ushort)TELNERIO.Common.BillboardDef.BillboardType.LADDER_RANK);
        }
    }
}
