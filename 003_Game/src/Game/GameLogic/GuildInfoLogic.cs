/*
 * Drives the guild info page from GuildDataManager and GuildMemberManager data, including the
 * bulletin editor and the apply-member red point. As GuildDataManager's listener, it receives
 * change callbacks and redraws only the affected fields. Every redraw returns early unless the
 * guild dialog is shown; the combat value and the red point also require this page to be the
 * current one. Bulletin editing is a two-state toggle held in _enableUpdateBulletin. Leader, title
 * and fund callbacks also update stored authority and title, close the apply dialog or notify
 * other guild logics.
 */
using UnityEngine;
using Game.UnitLogic;
using Game.State;
using Game.UI;
using TELNERIO;
using TELNERIO.Proto;
using TELNERIO.Common;
using Engine.Utility;
using Data;
using Effect;

namespace Game.GameLogic
{
    public class GuildInfoLogic : GuildCoreBase, World.Guild.IGuildDataListener
    {
        private const ushort ACTION_GAIN_ID = 99;    
        private const ushort CONSUME_ID = 1;

        private static GuildInfoLogic _logic;
        private GuildInfoPage _guildInfoPage = null;

        /// <summary>
        /// True while the bulletin is in edit mode. The same trigger button enters edit mode or
        /// submits, depending on this flag.
        /// </summary>
        private bool _enableUpdateBulletin = false;

        public GuildInfoLogic()
        {
            // Instance returns whichever object was constructed last, and null until one has been
            // constructed. The constructor also makes that object GuildDataManager's listener.
            _logic = this;
            World.Guild.GuildDataManager.Instance().SetListener(this);
        }

        public static GuildInfoLogic Instance()
        {
            return _logic;
        }

        public void SetGuildInfoPage(GuildInfoPage infoPage)
        {
            _guildInfoPage = infoPage;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            RefreshGuildInfo();
        }

        public override void OnLeave()
        {
            base.OnLeave();
            // Leaving the page while editing drops the edit, so returning to the page shows the
            // stored bulletin with editing turned off.
            if (_enableUpdateBulletin)
            {
                CancelUpdateBulletin();
            }
        }

        public void OnTriggerUpdateBulletin()
        {
            if (_enableUpdateBulletin)
            {
                // In edit mode the button submits the input text. If RequestUpdateBulletin refuses
                // it, edit mode stays on so the text can be corrected.
                string bulletin = _guildInfoPage.GetInputBulletin();
                if (!RequestUpdateBulletin(bulletin))
                {
                    return;
                }
                CancelUpdateBulletin();
            }
            else
            {
                EnterUpdateBulletin();
            }
        }

        private void CancelUpdateBulletin()
        {
            // Leaving edit mode disables the field, hides the cancel button, restores the button
            // label and reloads the text from stored guild info, which discards any unsent input.
            _enableUpdateBulletin = false;
            _guildInfoPage.EnableGuildBulletin(false);
            _guildInfoPage.ShowCancelUpdateBulletin(false);
            _guildInfoPage.SetUpdateBulletinButtonText(GlobalStringData.UPDATE_BULLETIN);
            RefreshBulletin();
        }

        private void EnterUpdateBulletin()
        {
            _enableUpdateBulletin = true;
            _guildInfoPage.ShowCancelUpdateBulletin(true);
            // The field is cleared rather than filled with the current bulletin, then focused so
            // typing can start at once; the button now reads OK.
            _guildInfoPage.SetGuildBulletin(string.Empty);
            _guildInfoPage.EnableGuildBulletin(true);
            _guildInfoPage.SetBulletinFocuse(true);
            _guildInfoPage.ShowCancelUpdateBulletin(true);
            _guildInfoPage.SetUpdateBulletinButtonText(GlobalStringData.OK);
        }

        private bool RequestUpdateBulletin(string buttline)
        {
            // The length check runs only with client pre-checks on and a loaded config. The
            // allowed range is 0 to MaxGuildBulletinLength, measured with GameConfig.LANG passed
            // to CheckLength.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                GlobalConfigTemplate config = GlobalConfigData.Instance().GetCurConfigTemplate();
                if (config != null && !World.StringValidateManager.Instance().CheckLength(buttline, 0, config.MaxGuildBulletinLength, GameConfig.LANG))
                {
                    Module.Log.Error("GuildInfoLogic.RequestUpdateBulletin invalid length");
                    return false;
                }
            }
            // Forbidden words are replaced after the length check, so the checked length is that
            // of the raw input.
            buttline = World.StringValidateManager.Instance().ReplaceForbiddenWord(buttline);
            C2OS_MG.RequestModBulletin msg = new C2OS_MG.RequestModBulletin();
            msg.bulletin = buttline;
            World.CommManager.Instance().Send(msg);
            // True means a request was sent, not that the server accepted the new bulletin.
            return true;
        }

        public void OnTriggerCancelUpdateBulletin()
        {
            CancelUpdateBulletin();
        }

        private void RefreshGuildInfo()
        {
            // Each refresher does its own visibility check, so calling this while the dialog is
            // hidden changes nothing on the page.
            RefreshGuildName();
            RefreshGuildFaction();
            RefreshGuildScale();
            RefreshLeaderName();
            UpdateMemberCount();
            RefreshGuildFund();
            RefreshBulletin();
            RefreshUpdateBulletinState();
            RefreshRenameState();
            RefreshGuildWarStatus();
            RefreshDeclaredProtectTime();
            UpdateApplyRedPoint();
            RefreshCombatValue();
        }

        public void OnGuildRenameSuccess()
        {
            RefreshGuildName();
            RefreshRenameState();
        }

        private void RefreshRenameState()
        {
            // These refreshers only require the dialog to be shown, not this page to be current,
            // unlike RefreshCombatValue and UpdateApplyRedPoint.
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            _guildInfoPage.ShowChangeNameButton(World.Guild.GuildDataManager.Instance().CanChangeName());
        }

        private void RefreshGuildName()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            string name = string.Format(GlobalStringData.GUILD_NAME_FORMAT, World.Guild.GuildDataManager.Instance().ginfo.mg_name);
            _guildInfoPage.SetGuildName(name);
        }

        private void RefreshGuildFaction()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            string faction = FactionLogic.GetFactionName(World.Guild.GuildDataManager.Instance().ginfo.faction_level);
            string factionText = string.Format(GlobalStringData.GUILD_FACTION_FORMAT, faction);
            _guildInfoPage.SetGuildFaction(factionText);
        }

        private void RefreshGuildScale()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            
            // When no scale template exists for the level, the previous scale text is left as it
            // is.
            GuildScaleTemplate config = GuildScaleData.Instance().GetScaleTemplate(World.Guild.GuildDataManager.Instance().ginfo.scale_level, false);
            if (config == null)
            {
                return;
            }
            
            string scale = string.Format(GlobalStringData.GUILD_SCALE_FORMAT, config.ScaleName);
            _guildInfoPage.SetGuildScale(scale);
        }

        private void RefreshLeaderName()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            string leaderName = string.Format(GlobalStringData.GUILD_LEADER_NAME, World.Guild.GuildDataManager.Instance().ginfo.leader_name);
            _guildInfoPage.SetLeaderName(leaderName);
        }
        
        public void UpdateMemberCount()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }         
            // The GUILD_MEMBER_COUNT format receives the current member count and the guild's
            // maximum, in that order.
            string memberCount = string.Format(GlobalStringData.GUILD_MEMBER_COUNT, World.Guild.GuildMemberManager.Instance().GetMemberCount(), World.Guild.GuildDataManager.Instance().GetMaxMemberCount());
            _guildInfoPage.SetMemberCount(memberCount);
        }

        private void RefreshGuildFund()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            string fund = string.Format(GlobalStringData.GUILD_FUND_FORMAT, World.Guild.GuildDataManager.Instance().ginfo.fund);
            _guildInfoPage.SetGuildFund(fund);
        }

        private void RefreshBulletin()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            _guildInfoPage.SetGuildBulletin(World.Guild.GuildDataManager.Instance().ginfo.bulletin);
        }

        private void RefreshUpdateBulletinState()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            bool enableBulletin = World.Guild.GuildDataManager.Instance().CanUpdateTenet();
            _guildInfoPage.ShowUpdateBulletinButton(enableBulletin);
        }

        private void RefreshGuildWarStatus()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            // One status value drives both the button label and the status text, through the
            // matching pair of helpers below.
            int warStatus = World.Guild.GuildDataManager.Instance().GetManorWarStatus();
            _guildInfoPage.SetWarButtonText(GetWarButtonString(warStatus));
            _guildInfoPage.SetDeclaredWar(GetWarText(warStatus));
        }

        private void RefreshDeclaredProtectTime()
        {
            if (_guildDialog == null || !_guildDialog.IsShow())
            {
                return;
            }
            _guildInfoPage.SetDeclaredProtectCD(World.Guild.GuildDataManager.Instance().GetDeclaredProtectTime());
        }

        private string GetWarText(int status)
        {
            // Status 4 selects the GUILD_WARING strings, 3 the declared-war strings and any other
            // value the no-war strings; GetWarButtonString uses the same mapping.
            if (status == 4)
            {
                return GlobalStringData.GUILD_WARING_TEXT;
            }
            else if (status == 3)
            {
                return GlobalStringData.GUILD_DECLARED_WAR_TEXT;
            }
            else
            {
                return GlobalStringData.GUILD_NO_WAR_TEXT;
            }
        }

        private string GetWarButtonString(int index)
        {
            if (index == 4)
            {
                return GlobalStringData.GUILD_WARING_BUTTON;
            }
            else if (index == 3)
            {
                return GlobalStringData.GUILD_DECLARED_WAR_BUTTON;
            }
            else
            {
                return GlobalStringData.GUILD_NO_WAR_BUTTON;
            }
        }

        public void OnAuthorityChange()
        {
            // The apply red point depends on CanInviteMember, so it is recomputed here at once
            // rather than through the deferred flag.
            GuildApplyMemberLogic.Instance().RefreshApplyMemberRedPoint();
        }

        public void OnGuildTitleChange()
        {
            // Losing invite permission closes the apply dialog if one is open; the close call does
            // nothing when no dialog exists.
            if (!World.Guild.GuildDataManager.Instance().CanInviteMember())
            {
                GuildApplyMemberLogic.Instance().CloseApplyMemberDialog();
            }
        }

        public void OnGuildDataChange()
        {
            // The quest availability refresh is delayed, while the info page is redrawn at once;
            // the medium-guild chat channel's send state is updated last.
            QuestLogic.Instance().DelayRefreshCanAcceptQuest();
            RefreshGuildInfo();

            ChatLogic.Instance().UpdateOneSendChannelState(TELNERIO.Common.ChannelDef.ChannelType.CHANNEL_MEDIUM_GUILD);
        }

        public void OnGuildTenetchange()
        {
            
        }

        public void OnGuildBulletinChange()
        {
            RefreshBulletin();
        }

        public void OnGuildLeaderChange(ulong originId, string originName, ulong newId, string newName)
        {
            RefreshLeaderName();
            RefreshRenameState();
            // The local player's stored authority and title follow the handover: the outgoing
            // leader drops to NORMAL and MEMBER, and the incoming one rises to LEADER.
            if (originId == World.AoI.MainPlayer.Instance().GetRoleID())
            {
                World.Guild.GuildDataManager.Instance().SetAuthority((uint)AUTH_DEF.NORMAL);
                World.Guild.GuildDataManager.Instance().SetGuildTitle((int)GUILD_TITLE.MEMBER);
            }
            if (newId == World.AoI.MainPlayer.Instance().GetRoleID())
            {
                World.Guild.GuildDataManager.Instance().SetAuthority((uint)AUTH_DEF.LEADER);
                World.Guild.GuildDataManager.Instance().SetGuildTitle((int)GUILD_TITLE.LEADER);
            }
            
            // Member records are updated in the same order, old leader first, so if originId
            // equals newId the final state is LEADER. Records missing from the manager are
            // skipped.
            World.Guild.GuildMember originGuildMember = World.Guild.GuildMemberManager.Instance().GetMember(originId);
            if (originGuildMember != null)
            {
                originGuildMember.SetAuthority((uint)AUTH_DEF.NORMAL);
                originGuildMember.SetGuildTitle((int)GUILD_TITLE.MEMBER);
            }
            
            World.Guild.GuildMember newGuildMember = World.Guild.GuildMemberManager.Instance().GetMember(newId);
            if (newGuildMember != null)
            {
                newGuildMember.SetAuthority((uint)AUTH_DEF.LEADER);
                newGuildMember.SetGuildTitle((int)GUILD_TITLE.LEADER);
            }
        }

        public void OnGuildScaleChange()
        {
            RefreshGuildScale();
            UpdateMemberCount();
            // Scale text and member count are redrawn together here, and then GuildLogic is
            // notified.
            GuildLogic.Instance().OnGuildScaleChange();
        }

        public void OnGuildFundChange(int delta)
        {
            // Only a gain shows a system message, with delta as its single int argument. For
            // example, delta 50 shows it, while delta -50 or 0 only redraws the fund and notifies
            // GuildLogic and GuildTechLogic.
            if (delta > 0)
            {
                World.SystemInfoArgs args = new World.SystemInfoArgs((int)World.SystemInfoArgs.TYPE.INT);
                args.SetValue(0, delta);
                SystemInfoManager.Instance().ShowSystemInfo(6014, args);
            }
            RefreshGuildFund();
            GuildLogic.Instance().OnGuildFundChange();
            GuildTechLogic.Instance().OnGuildFundChange();
        }

        private void RefreshCombatValue()
        {
            if (!IsCurLogic())
            {
                return;
            }
            // combat_value is cast to uint before formatting.
            string combatValue = World.TextParser.FormatCombatValue((uint)World.Guild.GuildDataManager.Instance().ginfo.combat_value);
            _guildInfoPage.SetCombatValue(combatValue);
        }

        public void OnManorWarStatusChange()
        {
            RefreshGuildWarStatus();
        }

        public void OnDeclaredProtectCDChange()
        {
            RefreshDeclaredProtectTime();
        }

        public void OnDeclaredProtectCDEnd()
        {
            RefreshDeclaredProtectTime();
        }

        public void OnGuildCombatValueChange()
        {
            RefreshCombatValue();
        }

        public override bool IsShowRedPoint()
        {
            // The info page's red point is the apply-member red point, whose value is held in
            // GuildApplyMemberLogic.
            return GuildApplyMemberLogic.Instance().IsShowRedPoint();
        }

        public void UpdateApplyRedPoint()
        {
            // Unlike IsShowRedPoint, drawing the red point on the page requires the page to be
            // current.
            if (!IsCurLogic())
            {
                return;
            }
            _guildInfoPage.ShowApplyRedPoint(GuildApplyMemberLogic.Instance().IsShowRedPoint());
        }
    }
}
