// Stands in for the game's chat server: each line a role speaks goes to the sessions of its channel
// (world: every role in the world; map and nearby: the roles on the speaker's map; team, guild: the
// team's or the guild's members; private: the role of that name, else the chat server's notice 8006,
// that player is not online), the speaker included; speaking again within the channel's cool-down
// (world.txt chat_cd) is refused with NotifyPlayerSpeakResult 4.
using System;
using System.Collections.Generic;
using TELNERIO.Common.ChannelDef;
using CS2C_Channel = TELNERIO.Proto.CS2C_Channel;
using C2CS_Channel = TELNERIO.Proto.C2CS_Channel;

namespace GameServer
{
    public sealed partial class Session
    {
        /// <summary>The notice (Public_SystemInfo) a private line to a role not online gets.</summary>
        private const int CHAT_NO_PLAYER = 8006;

        private void OnPlayerSpeak(C2CS_Channel.NotifyPlayerSpeak msg)
        {
            if (role == null) {
                return;
            }
            DateTime now = DateTime.UtcNow;
            DateTime last;
            int cd;
            if (role.chatCD.TryGetValue(msg.channel_type, out cd) && role.lastSpeak.TryGetValue(msg.channel_type, out last) && (now - last).TotalSeconds < cd) {
                Send(new CS2C_Channel.NotifyPlayerSpeakResult { channel_type = msg.channel_type, target_name = msg.target_name, result_code = CS2C_Channel.PlayerSpeakResultType.PSRT_FAIL_IN_CD });
                return;
            }
            var line = new CS2C_Channel.NotifyPlayerSpeak {
                channel_type = msg.channel_type, speaker_id = role.id, speaker_name = role.name,
                speaker_data = (uint)msg.vip_level << 24, content = msg.content, pets = msg.pets,
            };
            var to = new List<Session>();
            switch (msg.channel_type) {
            case ChannelType.CHANNEL_PRIVATE:
                Session target = null;
                foreach (Session s in State.online.Values) {
                    if (s.role.name == msg.target_name && s != this) {
                        target = s;
                    }
                }
                if (target == null) {
                    Send(new CS2C_Channel.NotifySystemNotice { content_id = TELNERIO.Common.ChannelDef.@_.STRING_WITH_PARAMS_FLAG, content = CHAT_NO_PLAYER.ToString() });
                    return;
                }
                line.target_id = target.role.id;
                line.target_name = target.role.name;
                to.Add(target);
                break;
            case ChannelType.CHANNEL_TEAM:
                if (role.team != null) {
                    foreach (RoleState r in role.team.members) {
                        if (r.session != null && r.session != this) {
                            to.Add(r.session);
                        }
                    }
                }
                break;
            case ChannelType.CHANNEL_MEDIUM_GUILD:
                GuildState guild;
                if (_guilds.TryGetValue(role.guild, out guild)) {
                    foreach (ulong id in guild.titles.Keys) {
                        Session s;
                        if (id != role.id && State.online.TryGetValue(id, out s)) {
                            to.Add(s);
                        }
                    }
                }
                break;
            case ChannelType.CHANNEL_WORLD:
            case ChannelType.CHANNEL_LOUD:
                foreach (Session s in State.online.Values) {
                    if (s != this) {
                        to.Add(s);
                    }
                }
                break;
            case ChannelType.CHANNEL_MAP:
            case ChannelType.CHANNEL_AOI:
                to.AddRange(Viewers());
                break;
            }
            role.lastSpeak[msg.channel_type] = now;
            Send(line);
            foreach (Session s in to) {
                s.Send(line);
            }
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>When the role last spoke on each channel.</summary>
        public readonly Dictionary<int, DateTime> lastSpeak = new Dictionary<int, DateTime>();
        /// <summary>Seconds between two lines on a channel, by channel (world.txt chat_cd).</summary>
        public readonly Dictionary<int, int> chatCD = new Dictionary<int, int>();

        private void SeedChat(WorldConfig world)
        {
            foreach (string[] cd in world.All("chat_cd")) {
                chatCD[int.Parse(cd[0])] = int.Parse(cd[1]);
            }
        }
    }
}
