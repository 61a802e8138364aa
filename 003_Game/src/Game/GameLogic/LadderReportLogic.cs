using System.Collections.Generic;
using World;
using Game.UI;
using Data;

namespace Game.GameLogic
{
    /// <summary>
    /// Core of the ladder report page. New reports only mark the list dirty; it is rebuilt on the
    /// next Update, so a burst of reports redraws once.
    /// </summary>
    public class LadderReportLogic : LadderBaseCore
    {
        private LadderCombatReportPage _reportPage;
        private bool _reportChange;

        public void SetLadderPage(LadderCombatReportPage page)
        {
            _reportPage = page;
        }

        public void SetLadderReportChange(bool change)
        {
            _reportChange = change;
        }

        public override void OnEnter()
        {
            LadderLogic.Instance().RequestLadderReport();
            _reportChange = true;
        }

        public override void Update(float deltaTime)
        {
            if (_reportChange)
            {
                _reportChange = false;
                UpdateAllLadderItem();
            }
        }

        /// <summary>
        /// Each row reads "time + result": a challenge or a defence, won or lost, with the other
        /// side's name and the new rank.
        /// </summary>
        public override void UpdateAllLadderItem()
        {
            if (_reportPage == null)
            {
                return;
            }
            _reportPage.RemoveAllCombatReportItem();
            foreach (LadderReportInst inst in WorldSingleton<LadderReportManager>.Instance().GetData())
            {
                string format;
                if (inst.IsChallenge())
                {
                    format = inst.IsSuccess() ? GlobalStringData.LADDER_CHALLENGE_SUCCESS : GlobalStringData.LADDER_CHANLLENGE_FAILURE;
                }
                else
                {
                    format = inst.IsSuccess() ? GlobalStringData.LADDER_BE_CHALLENGE_SUCCESS : GlobalStringData.LADDER_BE_CHALLENGE_FAILURE;
                }
                LadderCombatReportPageItemData data = LadderCombatReportPageItemData.FromPool();
                data.combatInfoID = inst.GetSlot();
                data.combatInfo = WorldSingleton<ServerTime>.Instance().FormatTime(GlobalStringData.LADDER_REPORT_TIME, (int)inst.GetChallengeTime())
                    + string.Format(format, inst.GetTargetName(), inst.GetNewRank());
                _reportPage.AddCombatReportItem(data);
            }
        }

        public override void UpdateMyRank()
        {
        }

        public override UnityEngine.GameObject GetAvatarContainer(int index)
        {
            return null;
        }

        public override List<LadderInst> GetLadderInst()
        {
            return null;
        }
    }
}
