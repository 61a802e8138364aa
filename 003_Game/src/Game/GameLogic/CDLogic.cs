/*
 * Mirrors the role's cooldowns on the client and routes each cooldown change to the game system
 * that displays it. Cooldown lists arriving as NotifyRoleCDs are fed into the world CDManager,
 * which calls back through ICDListener on add, update and remove, and this class dispatches each
 * callback by cooldown type number. It also prices and requests early clearing of some cooldown
 * types: the price comes from the remaining time, the target and price are kept in fields, a
 * consume notice is shown, and the request goes to the server only from the notice's confirm
 * callback.
 */
using PKit;
using TELNERIO.Proto;
using World;
using TELNERIO.Common.UnitCDDef;

namespace Game.GameLogic {
    using S2C_Common = TELNERIO.Proto.S2C_Common;
    using C2SS_Common = TELNERIO.Proto.C2SS_Common;
    public class CDLogic : LogicBase, ICDListener {
        /// <summary>
        /// Cooldown type numbers matched against UnitCD.type in the switches below and sent back as
        /// the type of a clear request.
        /// </summary>
        private const ushort CDSkill = 3;
        private const ushort CDSkillGroup = 4;
        private const ushort CDChallenge = 14;
        private const ushort CDSecretLand = 15;
        private const ushort CDRelive = 16;
        private const ushort CDPetEgg1 = 17;
        private const ushort CDPetEgg2 = 18;
        private const ushort CDPetEgg3 = 19;
        private const ushort CDMaterialLevel1 = 20;
        private const ushort CDMaterialLevel2 = 21;
        private const ushort CDMaterialLevel3 = 22;
        private const ushort CDMaterialLevel4 = 23;
        private const ushort CDMaterialLevel5 = 24;
        private const ushort CDJoinGuild = 25;
        private const ushort CDLeaveFaction = 26;

        /// <summary>
        /// Created on the first call to Instance; construction also registers the message handler
        /// and the CDManager listener.
        /// </summary>
        private static CDLogic mInst;

        /// <summary>
        /// Type and id of the pending clear request, read later by the confirm callback; a newer
        /// RequestClearCD call overwrites them before an older notice is confirmed.
        /// </summary>
        private ushort mClearCDType;
        private ulong mClearCDID;

        /// <summary>
        /// Price of the pending clear, reset to 0 at the start of each request.
        /// </summary>
        int mClearCDPrice;

        public CDLogic() {
            MessageCenter.Instance().Register<S2C_Common.NotifyRoleCDs>(OnReceiveNotifyRoleCDs);
            WorldSingleton<CDManager>.Instance().SetListener(this);
        }

        public static CDLogic Instance() {
            if (mInst == null) {
                mInst = new CDLogic();
            }
            return mInst;
        }

        /// <summary>
        /// Besides the base reset, drops every cooldown held in CDManager.
        /// </summary>
        public override void Clear() {
            base.Clear();
            WorldSingleton<CDManager>.Instance().RemoveAllCD();
        }

        /// <summary>
        /// Every cooldown in the message is passed to CDManager one by one.
        /// </summary>
        void OnReceiveNotifyRoleCDs(S2C_Common.NotifyRoleCDs msg) {
            foreach (ProtoUnitCD cd in msg.cds) {
                WorldSingleton<CDManager>.Instance().AddCD(cd);
            }
        }

        /// <summary>
        /// Skill, skill group and leave-faction types have no case, so their removal triggers
        /// nothing here.
        /// </summary>
        public void OnCDRemove(ushort type, ulong id) {
            switch (type) {
                case CDSecretLand:
                    ActivityLogic.Instance().UpdateSecretLandInfo();
                    break;
                case CDChallenge:
                    ActivityLogic.Instance().UpdateChallengeInfo();
                    break;
                case CDRelive:
                    AoILogic.Instance().UpdateReliveCountDown();
                    break;
                case CDPetEgg1:
                case CDPetEgg2:
                case CDPetEgg3:
                    PetRemakeLogic.Instance().OnRemovePetEggCD(type);
                    break;
                case CDMaterialLevel1:
                case CDMaterialLevel2:
                case CDMaterialLevel3:
                case CDMaterialLevel4:
                case CDMaterialLevel5:
                    MaterialGameLevelLogic.Instance().RemoveCD(type);
                    break;
                case CDJoinGuild:
                    GuildJoinLogic.Instance().SetJoinGuildCD(type);
                    break;
            }
        }

        public void OnCDAdd(UnitCD cd) {
            UpdateCD(cd);
        }

        public void OnCDUpdate(UnitCD cd) {
            UpdateCD(cd);
        }

        /// <summary>
        /// A null cooldown is ignored; otherwise its type and id are forwarded to the overload
        /// below.
        /// </summary>
        public void RequestClearCD(UnitCD cd) {
            if (cd == null) {
                return;
            }

            RequestClearCD((int)cd.type, cd.id);
        }

        /// <summary>
        /// Only challenge, secret land and the five material-level types get a price; any other
        /// type logs an error but still shows the notice with price 0, which counts as affordable.
        /// </summary>
        public void RequestClearCD(int type, ulong id) {
            mClearCDPrice = 0;
            switch (type) {
                case CDChallenge:
                case CDSecretLand:
                case CDMaterialLevel1:
                case CDMaterialLevel2:
                case CDMaterialLevel3:
                case CDMaterialLevel4:
                case CDMaterialLevel5:
                    // The id argument is 0 because GetClearCDConsume does not use it and prices
                    // the first cooldown of the type.
                    GetClearCDConsume(type, 0, out mClearCDPrice);
                    break;
                default:
                    Module.Log.Error("CDLogic.RequestClearCD unhandle type:" + type);
                    break;
            }
            mClearCDType = (ushort)type;
            mClearCDID = id;
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, mClearCDPrice);
            ulong totalSMoney = World.AoI.MainPlayer.Instance().GetTotalSMoney();
            // The int price is widened to long before comparing with the currency total cast to
            // long.
            bool enough = (mClearCDPrice <= (long)totalSMoney);


            ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_CLEAR_CD, enough, SystemInfoID.CLEAR_QUEUE_CD, args,
                () => {
                    // When the client pre-check is on, the balance is checked again at confirm
                    // time and the request is dropped with a NOT_ENOUGH_SMONEY message if it no
                    // longer suffices.
                    if (DebugLogic.Instance().GetClientPreCheck() && mClearCDPrice > (long)World.AoI.MainPlayer.Instance().GetTotalSMoney()) {
                        SystemInfoManager.Instance().ShowSystemInfo(SystemInfoID.NOT_ENOUGH_SMONEY);
                        return;
                    }
                    // Only secret land and challenge clears are logged as consume events;
                    // material-level clears are sent without a log entry.
                    switch (mClearCDType) {
                        case CDSecretLand:
                            CommercialLogic.Instance().LogConsumeEvent(Game.External.SMoneyActionID.SECRETLAND_CLEARCD, mClearCDPrice, 3);
                            break;
                        case CDChallenge:
                            CommercialLogic.Instance().LogConsumeEvent(Game.External.SMoneyActionID.CHALLENGE_CLEARCD, mClearCDPrice, 3);
                            break;
                    }
                    C2SS_Common.RequestClearCD msg = new C2SS_Common.RequestClearCD();
                    msg.type = mClearCDType;
                    msg.id = mClearCDID;
                    CommManager.Instance().Send(msg);
                }
                );

        }

        /// <summary>
        /// Returns 0 through money for unsupported types or when CDManager holds no cooldown of
        /// that type.
        /// </summary>
        public void GetClearCDConsume(int type, ulong id, out int money) {
            money = 0;
            UnitCD ucd = null;
            switch (type) {
                case CDChallenge:
                case CDSecretLand:
                case CDMaterialLevel1:
                case CDMaterialLevel2:
                case CDMaterialLevel3:
                case CDMaterialLevel4:
                case CDMaterialLevel5:
                    ucd = WorldSingleton<CDManager>.Instance().GetFirstUnitCD((ushort)type);
                    break;
                default:
                    Module.Log.Error("CDLogic.GetClearCDConsume unhandle CDType:" + type);
                    break;
            }
            if (ucd == null) {
                return;
            }

            switch (type) {
                case CDChallenge:
                case CDSecretLand:
                case CDMaterialLevel1:
                case CDMaterialLevel2:
                case CDMaterialLevel3:
                case CDMaterialLevel4:
                case CDMaterialLevel5:
                    // remain_cd is divided by 1000 with truncation, then rounded up to whole
                    // minutes with a floor of 1: 125000 gives 125, then (125 + 59) / 60 = 3
                    // minutes; 500 gives 0, clamped to 1.
                    int min = (int)(ucd.remain_cd / 1000);
                    min = (min + 60 - 1) / 60;
                    if (min < 1) {
                        min = 1;
                    }
                    // The minute count is passed with the CLEAR_CD action type to get the currency
                    // cost.
                    money = CommercialLogic.Instance().GetActionConsumeValue((ushort)TELNERIO.Common.PublicActionDef.PublicActionType.CLEAR_CD, min);
                    break;
                default:
                    Module.Log.Error("CDLogic.GetClearCDConsume unhandle CD action:" + type);
                    break;
            }
        }

        /// <summary>
        /// Shared by the add and update callbacks; skill ids are narrowed to ushort and the remain
        /// and max values to int before reaching SkillInstManager.
        /// </summary>
        void UpdateCD(UnitCD cd) {
            switch (cd.type) {
                case CDSkill:
                    WorldSingleton<SkillInstManager>.Instance().UpdateSKillCD((ushort)cd.id, (int)cd.remain_cd, (int)cd.max_cd);
                    break;
                case CDSkillGroup:
                    WorldSingleton<SkillInstManager>.Instance().UpdateSkillGroupCD((ushort)cd.id, (int)cd.remain_cd, (int)cd.max_cd);
                    break;
                case CDChallenge:
                    ActivityLogic.Instance().UpdateChallengeInfo();
                    break;
                case CDSecretLand:
                    ActivityLogic.Instance().UpdateSecretLandInfo();
                    break;
                case CDRelive:
                    AoILogic.Instance().UpdateReliveCountDown();
                    break;
                case CDPetEgg1:
                case CDPetEgg2:
                case CDPetEgg3:
                    PetRemakeLogic.Instance().OnAddPetEggCD(cd);
                    break;
                case CDMaterialLevel1:
                case CDMaterialLevel2:
                case CDMaterialLevel3:
                case CDMaterialLevel4:
                case CDMaterialLevel5:
                    MaterialGameLevelLogic.Instance().SetCDTime(cd.type);
                    break;
                case CDJoinGuild:
                    // Join-guild passes only the type, the same call as on removal, so the guild
                    // logic gets no remaining time from here.
                    GuildJoinLogic.Instance().SetJoinGuildCD(cd.type);
                    break;
            }
        }

        public int GetReliveTime() {
            // Value for the relive cooldown with id 0, divided by 1000 and truncated toward zero.
            return (int)(WorldSingleton<CDManager>.Instance().GetUnitCD(CDRelive, 0) / 1000);
        }

        public bool CanLeaveFaction() {
            // True only when the leave-faction cooldown with id 0 reads exactly zero.
            return !(WorldSingleton<CDManager>.Instance().GetUnitCD(CDLeaveFaction, 0) != 0);
        }
    }
}
