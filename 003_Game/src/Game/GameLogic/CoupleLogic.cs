/*
 * The couple counterpart of BrotherhoodLogic: a lazily created singleton built on SocialBaseLogic
 * that registers with CoupleManager and gives the base class couple-specific assets, texts and
 * IDs. It has no detail dialog of its own. Instead it finds the partner as the first manager entry
 * that is not the player, and passes that entry to UpdateMemberInfo on manager updates and
 * whenever the base class refreshes other social info. Applying requires exactly two team members,
 * a ring, a partner who passes the base checks, and, when configured, partners who are not the
 * same sex.
 */
using System.Collections.Generic;
using Game.UI.Tip;
using TELNERIO.Proto.C2SS_Common;
using World.AoI;
using World.Item;
using World.Social;
using World;
using Module;
using Data;

namespace Game.GameLogic
{
    public class CoupleLogic : SocialBaseLogic
    {
        private static CoupleLogic m_pkInstance;
        
        public CoupleLogic() 
        {
            // Registering in the constructor means manager events reach this logic from the first
            // Instance() call onward.
            CoupleManager.Instance().SetListener(this);
        }

        public static CoupleLogic Instance()
        {
            return m_pkInstance ?? (m_pkInstance = new CoupleLogic());
        }

        public override void Clear()
        {
            base.Clear();
            CoupleManager.Instance().Clear();
        }

        public override void OnTriggerRank()
        {
            // Unlike brotherhood, where this trigger does nothing, the rank trigger here opens the
            // ring dialog.
            RingLogic.Instance().OpenRingDialog();
        }

        public override void OnTriggerGameLevel()
        {
            GameLevelLogic.Instance().OpenCoupleGameLevelDialog();
        }

        protected override string GetUIAsset()
        {
            return "CouplePanel.dat";
        }

        protected override ushort GetSocialType()
        {
            // BrotherhoodLogic returns 2, so this value tells the two kinds apart in the base
            // class.
            return 1;
        }

        protected override SocialInstManager GetSocialInstManager()
        {
            return CoupleManager.Instance();
        }

        protected override string GetRule()
        {
            return GlobalStringData.COUPLE_RULE;
        }

        protected override int GetNotInAoISystemID()
        {
            return 9212;
        }

        protected override string GetPassDayFormat()
        {
            return GlobalStringData.COUPLE_PASS_DAY;
        }

        protected override string GetSocialLevelFormat()
        {
            return GlobalStringData.COUPLE_LEVEL;
        }

        protected override string GetQuitText()
        {
            return GlobalStringData.QUIT_COUPLE;
        }

        protected override string GetCancelQuitText()
        {
            return GlobalStringData.CANCEL_QUIT_COUPLE;
        }

        protected override string GetEffectDialogName()
        {
            return "CoupleEffectDialog";
        }

        protected override int GetRewardLimitProperty()
        {
            return 181;
        }

        protected override int GetTransferSystemID()
        {
            return 9251;
        }

        protected override string GetNPCLocation()
        {
            return GlobalStringData.COUPLE_NPC_POSITION;
        }

        protected override ushort GetNPCID()
        {
            return GlobalValueData.COUPLE_NPC;
        }

        protected override bool IsCouple()
        {
            return true;
        }

        public override void OnSocialInstUpdate(SocialInst pkInst)
        {
            base.OnSocialInstUpdate(pkInst);

            // A reference comparison: only an update to the exact partner object found in the
            // dictionary refreshes the details.
            if (GetAnotherSocialInst() != pkInst)
            {
                return;
            }

            UpdateMemberInfo(pkInst);
        }

        protected override bool PreCheckMyApply()
        {
            if (!base.PreCheckMyApply())
            {
                return false;
            }

            // This runs only after the base checks pass.
            if (CoupleManager.Instance().HasSocial())
            {
                ShowSystemInfo(9210, MainPlayer.Instance().GetName());
                return false;
            }

            return true;
        }

        protected override bool PreCheckApplyMember()
        {
            // The team must be exactly two. A three-member team gets message 9207, just as a solo
            // player does.
            if (WorldSingleton<TeamDataManager>.Instance().GetTeamMemberCount() != 2)
            {
                ShowSystemInfo(9207);
                return false;
            }

            if (BagManager.Instance().GetItemCountByTemplateID((uint)GlobalValueData.COUPLE_RING) <= 0)
            {
                ShowSystemInfo(9213, MainPlayer.Instance().GetName());
                return false;
            }
            
            World.TeamMember member = SocialHandleLogic.Instance().GetAnotherTeamMember();
            // A missing partner fails silently, with no message.
            if (member == null)
            {
                return false;
            }

            if (!PreCheckApplyMember(member))
            {
                return false;
            }

            // The same-sex check applies only when the system parameter forbids such couples.
            if (SystemParamLogic.Instance().IsForbiddenCoupleSameSex()
                && RoleCreateLogic.IsSameSex(member.job, MainPlayer.Instance().GetJob()))
            {
                ShowSystemInfo(9211);
                return false;
            }

            return true;
        }

        protected override bool IsNeedMultiConsume()
        {
            World.TeamMember member = SocialHandleLogic.Instance().GetAnotherTeamMember();
            if (member == null)
            {
                return false;
            }

            // Extra consumption applies only to a same-sex pair whose SAME_SEX_PARTY_CONSUME is
            // above 1. A value of 1 gives false.
            if (RoleCreateLogic.IsSameSex(member.job, MainPlayer.Instance().GetJob()))
            {
                return GlobalValueData.SAME_SEX_PARTY_CONSUME > 1;
            }

            return false;
        }

        protected override void UpdateOtherSocialInfo()
        {
            // The base info is refreshed first, then the partner's details.
            base.UpdateOtherSocialInfo();

            UpdateCoupleInfo();
        }

        protected void UpdateCoupleInfo()
        {
            SocialInst pkInst = GetAnotherSocialInst();
            if (pkInst == null)
            {
                return;
            }

            UpdateMemberInfo(pkInst);
        }

        protected SocialInst GetAnotherSocialInst()
        {
            SocialInstManager pkManager = GetSocialInstManager();
            if (pkManager == null)
            {
                return null;
            }

            Dictionary<ulong, SocialInst> insts = pkManager.SocialInstDictionary;
            // Returns the first entry whose role is not the player's, or null if the dictionary is
            // empty or holds only the player. Dictionary order is not defined, so if there are
            // several non-player entries the one returned is unspecified.
            foreach (var pair in insts)
            {
                SocialInst inst = pair.Value;

                if(inst.roleID == MainPlayer.Instance().GetRoleID())
                {
                    continue;
                }
                return inst;
            }

            return null;
        }
    }
}
