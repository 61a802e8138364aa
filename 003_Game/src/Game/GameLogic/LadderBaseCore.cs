using System.Collections.Generic;
using UnityEngine;
using World;
using Game.UI;
using Data;

namespace Game.GameLogic
{
    /// <summary>
    /// Core of the ladder target page and base of the other ladder page cores. LadderLogic passes
    /// dialog clicks and manager changes to the current core; a core without a page shows nothing.
    /// </summary>
    public class LadderBaseCore
    {
        private LadderRankPage _rankPage;

        public void SetLadderPage(LadderRankPage page)
        {
            _rankPage = page;
        }

        /// <summary>
        /// The target list is asked for on the first visit only; later changes arrive through
        /// LadderLogic's manager listeners.
        /// </summary>
        public virtual void OnEnter()
        {
            if (WorldSingleton<LadderInstManager>.Instance().IsFirstRequestTargetData())
            {
                LadderLogic.Instance().RequestLadderTarget();
            }
            UpdateAllLadderItem();
            UpdateMyRank();
            UpdateMatchCD();
        }

        public virtual void OnLeave()
        {
        }

        public virtual void Update(float deltaTime)
        {
        }

        public virtual void UpdateAllLadderItem()
        {
            if (_rankPage == null)
            {
                return;
            }
            _rankPage.RemoveAllRankItem();
            foreach (LadderInst inst in GetLadderInst())
            {
                LadderRankPageItemData data = LadderRankPageItemData.FromPool();
                data.rankID = inst.GetRank();
                data.rank = string.Format(GlobalStringData.LADDER_RANK_FORMAT, inst.GetRank());
                data.roleName = inst.GetName();
                data.roleCombat = TextParser.FormatCombatValue((uint)inst.GetCombatValue());
                _rankPage.AddRankItem(data);
            }
            LadderLogic.Instance().UpdateAvatar();
        }

        public virtual void UpdateMyRank()
        {
            if (_rankPage == null)
            {
                return;
            }
            ushort rank = WorldSingleton<LadderInstManager>.Instance().GetMyRank();
            _rankPage.SetRoleRank(GetRankText(rank));
            _rankPage.SetRoleReward(LadderLogic.Instance().GetDailyReward(rank));
        }

        /// <summary>
        /// The match button is disabled and the countdown shown while the match cooldown runs.
        /// </summary>
        public void UpdateMatchCD()
        {
            if (_rankPage == null)
            {
                return;
            }
            int cd = WorldSingleton<LadderInstManager>.Instance().GetMatchCD();
            _rankPage.SetButtonDisable(cd > 0);
            _rankPage.SetCountDonwDisable(cd > 0);
            _rankPage.SetCountDowm(cd);
        }

        public virtual void OnClickedMatchButton()
        {
            if (WorldSingleton<LadderInstManager>.Instance().GetMatchCD() > 0)
            {
                return;
            }
            LadderLogic.Instance().RequestMatchLadderTarget();
        }

        public virtual void OnClickedScoreShop()
        {
            ShopLogic.Instance().OpenLadderShop();
        }

        /// <summary>
        /// index is the 1-based rank of the target; with no challenges left the run-out message is
        /// shown instead.
        /// </summary>
        public virtual void OnClickChallengeButton(ushort index)
        {
            if (LadderLogic.Instance().GetRemainChallengeCount() <= 0)
            {
                SystemInfoManager.Instance().ShowSystemInfo(8505);
                return;
            }
            LadderLogic.Instance().RequestLadderBattle(index);
        }

        public virtual GameObject GetAvatarContainer(int index)
        {
            return _rankPage != null ? _rankPage.GetAvatarContainer(index) : null;
        }

        public virtual List<LadderInst> GetLadderInst()
        {
            return WorldSingleton<LadderInstManager>.Instance().GetTargetData();
        }

        protected static string GetRankText(ushort rank)
        {
            return rank == 0 ? GlobalStringData.LADDER_NOT_RANK : string.Format(GlobalStringData.LADDER_RANK_FORMAT, rank);
        }
    }
}
