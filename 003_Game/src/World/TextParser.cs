/*
 * Expands placeholders in game text and formats levels, combat values, titles, lists and money for
 * display. ParseText walks the text once, copying plain characters to _builder and collecting each
 * brace pair into _paramBuilder, whose leading digits pick an argument from SystemInfoArgs, and
 * _countBuilder, the rest, whose first character is a type flag. On the closing brace AnalyzeParam
 * dispatches on that flag to a lookup helper that appends a template name or link text to
 * _builder. All instance methods share these three builders, so calls on one instance must not
 * overlap, and nested parsing uses the separate _localInfo instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;
using Data;
namespace World
{
    public class TextParser
    {
        /// <summary>
        /// Backing field for Instance, created on the first call and then shared by every caller.
        /// </summary>
        protected static TextParser _instance;
        /// <summary>
        /// Second parser used only by ParseNPCInfo for the text inside a placeholder, so that inner
        /// pass does not clear the builders this instance is still filling.
        /// </summary>
        protected TextParser _localInfo;
        /// <summary>
        /// Output text being built.
        /// </summary>
        protected StringBuilder _builder = new StringBuilder();
        /// <summary>
        /// Digits read right after an outermost opening brace, naming the argument index.
        /// </summary>
        protected StringBuilder _paramBuilder = new StringBuilder();
        /// <summary>
        /// Characters after the digits up to the matching closing brace, flag first; nested braces
        /// are kept here literally.
        /// </summary>
        protected StringBuilder _countBuilder = new StringBuilder();

        public static TextParser Instance()
        {
            return _instance ?? (_instance = new TextParser());
        }
        /// <summary>
        /// Looks up the template text for sysId and expands it; an unknown id gives an empty string
        /// rather than null.
        /// </summary>
        public string ParseText(int sysId, SystemInfoArgs args)
        {
            Data.SystemInfo info = Data.SystemInfoData.Instance().GetSystemInfo(sysId);
            if (info == null)
            {
                return string.Empty;
            }
            return ParseText(info.Text, args);
        }
        //分析文本,文本中格式为"{0}"
        public string ParseText(string text, SystemInfoArgs args)
        {
            if(string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            char[] chars = text.ToCharArray();

            // The builders are instance fields reused across calls, so each call empties them
            // first.
            _builder.Remove(0, _builder.Length);
            _paramBuilder.Remove(0, _paramBuilder.Length);
            _countBuilder.Remove(0, _countBuilder.Length);

            int length = text.Length;
            // beginCount is -1 outside a placeholder, 0 inside one, and goes up by one for each
            // nested opening brace.
            int beginCount = -1;
            for (int i = 0; i < length; i++)
            {
                char ch = chars[i];
                switch (ch)
                {
                    case '{':
                        // An opening brace inside a placeholder is kept as part of its body.
                        if (beginCount >= 0)
                        {
                            _countBuilder.Append(ch);
                        }
                        beginCount++;
                        // A brace as the last character can start nothing, so it is kept; the
                        // end-of-text step then emits it, so "ab{" gives "ab{".
                        if (i == length - 1)//最后一个字符
                        {
                            _countBuilder.Append(ch);
                        }
                        else
                        {
                            // Only the outermost opening brace reads an argument index; digits
                            // after a nested brace stay in the body.
                            if (beginCount == 0)
                            {
                                //读取数值
                                i++;
                                for (; i < length; i++)
                                {
                                    char ch2 = chars[i];
                                    if (!IsNumber(ch2))
                                    {
                                        // Step back so the outer loop's increment lands on the
                                        // first non-digit, which is then handled as body text.
                                        i--;
                                        break;
                                    }
                                    else
                                    {
                                        _paramBuilder.Append(ch2);
                                    }
                                }
                            }
                        }
                        break;
                    // Only the brace that closes the outermost one expands the placeholder; inner
                    // closing braces stay in the body.
                    case '}':
                        beginCount--;
                        if (beginCount < 0)
                        {
                            //读取数值为Key
                            string value = string.Empty;
                            // Without digits the value stays empty, and flag helpers such as B and
                            // p then take their id from the body text.
                            if (_paramBuilder.Length > 0)
                            {
                                try
                                {
                                    // A digit run too long for int, or a null args, throws here;
                                    // the error is logged and the value stays empty.
                                    int k = int.Parse(_paramBuilder.ToString());
                                    value = args.GetValue(k);
                                }
                                catch (Exception e)
                                {
                                    Module.Log.Error("TextParser.ParseText invalid int:" + _paramBuilder.ToString() + "\t" + e.Message);
                                }
                            }
                            // With no flag the argument value itself is appended; otherwise the
                            // flag picks a lookup that uses it.
                            AnalyzeParam(value);

                            //清空
                            _countBuilder.Remove(0, _countBuilder.Length);
                            _paramBuilder.Remove(0, _paramBuilder.Length);
                        }
                        else
                        {
                            _countBuilder.Append(ch);
                        }
                        break;
                    // A backslash escapes a brace; as the last character it is kept as is.
                    case '\\':
                        if (i == length - 1)
                        {
                            _builder.Append(ch);
                        }
                        else
                        {
                            i++;
                            char ch1 = chars[i];
                            switch (ch1)
                            {
                                case '{':
                                case '}':
                                    _builder.Append(ch1);
                                    break;
                                default:
                                    // Other escapes are not interpreted here: both characters pass
                                    // through, so a backslash followed by n stays as those two
                                    // characters.
                                    _builder.Append(ch).Append(ch1);
                                    break;
                            }
                        }
                        break;
                    default:
                        // Plain characters go to the body while inside a placeholder and straight
                        // to the output otherwise.
                        if (beginCount >= 0)
                        {
                            _countBuilder.Append(ch);
                        }
                        else
                        {
                            _builder.Append(ch);
                        }
                        break;
                }

            }
            // An unclosed placeholder is emitted raw without its opening brace: "ab{12x" gives
            // "ab12x".
            if (beginCount >= 0)
            {
                _builder.Append(_paramBuilder).Append(_countBuilder);
            }
            return _builder.ToString();
        }
        void AppendLeftParam()
        {
            _builder.Append(_paramBuilder).Append(_countBuilder);
            _paramBuilder.Remove(0, _paramBuilder.Length);
            _countBuilder.Remove(0, _countBuilder.Length);
        }
        /// <summary>
        /// ASCII digits only; any other character ends the argument index.
        /// </summary>
        bool IsNumber(char ch)
        {
            return (ch >= '0' && ch <= '9');
        }
        //分析实际参数
        bool AnalyzeParam(string param)
        {
            // Dispatches on the first body character; the helpers catch and log their own parse
            // errors, and their bool results are not read here.
            if (_countBuilder.Length > 0)
            {
                char flag = _countBuilder[0];
                switch (flag)
                {
                    case 'a':
                        AnalyzeAchievement(param);
                        break;
                    case 'A':
                        AnalyzePulse(param);
                        break;

                    case 'B':
                        ParseShortNPCInfo(param);
                        break;
                    case 'C':
                        ParseJobFaction(param);
                        break;
                    case 'c':
                        ParsePathFindInfo(param);
                        break;
                    case 'D':
                        ParseDomainInfo(param);
                        break;
                    case 'F':
                        ParseFactionInfo(param);
                        break;
                    case 'f':
                        ParseFactionProfile(param);
                        break;
                    case 'I'://抽取道具名称
                        ParseItemInfo(param);
                        break;
                    case 'J':
                        AnalyzeFate(param);
                        break;
                    case 'K':
                        ParseSpellInfo(param);
                        break;
                    case 'L':
                        AnalyzeRoleLevel(param);
                        break;
                    case 'N':
                        // N ignores the argument and inserts the main player's name.
                        _builder.Append(AoI.MainPlayer.Instance().GetRoleData().name);
                        break;
                    case 'M':
                        // M, P and W read their data from the body text after the flag rather than
                        // from the argument.
                        ParseMapPosInfo();
                        break;
                    case 'P':
                        // P's parsed ids are discarded here; only the name it appends reaches the
                        // output.
                        uint htid = 0;
                        ushort mid = 0;
                        uint index = 0;
                        ParseNPCInfo(out htid, out mid, out index);
                        break;
                    case 'p':
                        ParseNPCInfo(param);
                        break;
                    case 'S':
                        AnalyzePet(param);
                        break;
                    case 's':
                        AnalyzePetSoulRank(param);
                        break;
                    case 'T':
                        AnalyzeTitleInfo(param);
                        break;
                    case 'W':
                        ParseWorldNoticeNPCInfo();
                        break;
                    case 'Y':
                        ParseMapInfo(param);
                        break;
                    default:
                         // An unknown flag leaves the body text, flag included, in the output:
                         // "{Zabc}" gives "Zabc".
                         _builder.Append (_countBuilder);
                        Module.Log.Error("TextParser.AnalyzeParam unkown type:" + flag);
                        break;
                }
            }
            else
            {
                _builder.Append(param);
            }
            return true;
        }
        bool ParseItemInfo(string param)
        {
            try
            {
                // The argument must be a decimal uint item id; an unknown item appends nothing and
                // a parse failure is logged.
                uint itemId = uint.Parse(param);
                Data.ItemTemplate item = Data.ItemTemplateData.Instance().GetItemTemplate(itemId, true);
                if (item == null)
                {
                    return false;
                }

                _builder.Append(item.Name);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseItemInfo " + e.Message);
            }
            return true;
        }
        bool ParseSpellInfo(string param)
        {
            try
            {
                // Skill ids must fit in a ushort; larger or non-numeric values are logged and
                // append nothing.
                ushort spellId = ushort.Parse(param);
                Data.SkillTemplate tempate = Data.SkillTemplateData.Instance().GetSkillTemplate(spellId, true);
                if (tempate == null)
                {
                    return false;
                }

                _builder.Append(tempate.Name);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseSpellInfo " + e.Message);
            }
            return true;
        }
        /// <summary>
        /// Appends the map's LogicMapName; an unknown map id appends nothing.
        /// </summary>
        bool ParseMapInfo(string param)
        {
            try
            {
                ushort mapId = ushort.Parse(param);
                Data.MapDisplay tempate = Data.MapDisplayData.Instance().GetMapDisplay(mapId);
                if (tempate == null)
                {
                    return false;
                }

                _builder.Append(tempate.LogicMapName);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseMapInfo " + e.Message);
            }
            return true;
        }

        bool ParseFactionInfo(string param)
        {
            try
            {
                // The faction level is parsed as a signed 16-bit value, so the argument must lie
                // between -32768 and 32767.
                Int16 fraction = short.Parse(param);
                Data.FactionLevelTemplate template = Data.FactionLevelData.Instance().GetFactionLevelTemplate(fraction, true);
                if (template == null)
                {
                    return false;
                }

                _builder.Append(template.LevelName);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseFactionInfo " + e.Message);
            }
            return true;
        }
        bool ParseFactionProfile(string param)
        {
            try
            {
                Int16 fraction = short.Parse(param);
                // Only the sign matters: positive is justice, zero none, negative evil;
                // GetFactionName applies the same mapping to a short.
                if (fraction > 0)
                {
                    _builder.Append(Data.GlobalStringData.FACTION_JUSTICE);
                }
                else if (fraction == 0)
                {
                    _builder.Append(Data.GlobalStringData.FACTION_NONE);
                }
                else
                {
                    _builder.Append(Data.GlobalStringData.FACTION_EVIL);
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseFactionProfile " + e.Message);
            }
            return true;
        }
        bool AnalyzePet(string param)
        {
            try
            {
                // Pet ids must fit in a ushort, and the lookup is made with a second argument of
                // 0.
                ushort htid = ushort.Parse(param);
                Data.PetTemplate temp = Data.PetTemplateData.Instance().GetPetTemplate(htid,0);
                if (temp == null)
                {
                    return false;
                }

                _builder.Append(temp.PetName);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.AnalyzePet : " + e.Message);
            }
            return true;
        }

        bool AnalyzePetSoulRank(string param)
        {
            try
            {
                ushort htid = ushort.Parse(param);
                // The argument is one-based, so 1 selects the first entry; 0, or a value past the
                // end of the array, throws and is logged, appending nothing.
                _builder.Append(Data.GlobalStringData.PET_SOUL_NAME[htid-1]);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.AnalyzePet : " + e.Message);
            }
            return true;
        }

        bool ParseDomainInfo(string param)
        {
            try
            {
                ushort domainId = ushort.Parse(param);
                Data.GuildDomainTemplate tempate = Data.GuildDomainData.Instance().GetTemplate(domainId, true);
                if (tempate == null)
                {
                    return false;
                }

                _builder.Append(tempate.DomainName);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseDomainInfo " + e.Message);
            }
            return true; 
        }

        bool ParseJobFaction(string param)
        {
            try
            {
                uint jobFaction = uint.Parse(param);
                // The argument packs the job in the high 16 bits and the faction in the low 16:
                // 196610 (0x00030002) gives job 3 and faction 2.
                ushort job = (ushort)((jobFaction >> 16) & 0xffff);
                ushort faction = (ushort)(jobFaction & 0xffff);
                Data.JobLevelTemplate temp = Data.JobLevelData.Instance().GetJobLevelTemplate(job, faction, true);
                if (temp == null)
                {
                    return false;
                }

                _builder.Append(temp.LevelName);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseJobFaction " + e.Message);
            }
            return true;  
        }

        /// <summary>
        /// Reads a P body of the form name,id,map,index, e.g. {PGuard,1001,5,2} appends Guard and
        /// yields 1001, 5 and 2. The body is first expanded by _localInfo with no arguments, so a
        /// nested placeholder without digits such as {B12} can supply the name. Any field count
        /// other than four returns false. A field that fails to parse also returns false, after the
        /// name has been appended and with the outputs parsed so far kept.
        /// </summary>
        bool ParseNPCInfo(out uint npcHtid,out ushort mapId,out uint index)
        {
            npcHtid = 0;
            mapId = 0;
            index = 0;
            try
            {
                // ToString(1, Length - 1) drops the flag character.
                string content = _countBuilder.ToString(1, _countBuilder.Length - 1);
                if (_localInfo == null)
                {
                    _localInfo = new TextParser();
                }
                string realText = _localInfo.ParseText(content, null);

                string[] contents = realText.Split(',');
                if (contents.Length != 4)
                {
                    Module.Log.Error("TextParser.ParseNPCInfo invalid length:" + contents.Length);
                    return false;
                }
                _builder.Append(contents[0]);
                npcHtid = uint.Parse(contents[1]);
                mapId = ushort.Parse(contents[2]);
                index = ushort.Parse(contents[3]);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseNPCInfo " + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads map,x,y from the body after the flag, e.g. {M5,10,20}, and appends the text from
        /// FormatLinkText, labelled with the map name and coordinates; an unknown map gives an
        /// empty label. Fewer than three fields throw and are logged.
        /// </summary>
        bool ParseMapPosInfo()
        {
            ushort mapId = 0;
            uint posX = 0;
            uint posY = 0;
            try
            {
                string content = _countBuilder.ToString(1, _countBuilder.Length - 1);
                string[] contents = content.Split(',');

                mapId = ushort.Parse(contents[0]);
                posX = uint.Parse(contents[1]);
                posY = uint.Parse(contents[2]);
                MapDisplay md = MapDisplayData.Instance().GetMapDisplay(mapId);
                string mapText = string.Empty;
                if (md != null)
                {
                    mapText = string.Format(GlobalStringData.CHAT_LOCATION_FORMAT, md.LogicMapName, posX, posY);
                }
                string text = GlobalStringData.FormatLinkText(mapText, _countBuilder.ToString(0, _countBuilder.Length - 1), false);
                _builder.Append(text);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseMapPosInfo " + e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes map,x,y from the argument value and needs exactly three fields; the link data for
        /// map 5 at 10,20 is L5,0,10,20.
        /// </summary>
        bool ParsePathFindInfo(string param)
        {
            ushort mapId = 0;
            uint posX = 0;
            uint posY = 0;
            try
            {
                string content = param;
                if (string.IsNullOrEmpty(content))
                {
                    return false;
                }
                string[] contents = content.Split(',');
                if (contents == null || contents.Length != 3)
                {
                    Module.Log.Error("TextParser.ParsePathFindInfo invalid length");
                    return false;
                }

                mapId = ushort.Parse(contents[0]);
                posX = uint.Parse(contents[1]);
                posY = uint.Parse(contents[2]);
                MapDisplay md = MapDisplayData.Instance().GetMapDisplay(mapId);
                string mapText = string.Empty;
                if (md != null)
                {
                    mapText = string.Format(GlobalStringData.CHAT_LOCATION_FORMAT, md.LogicMapName, posX, posY);
                }

                string linkText =  string.Format("L{0},0,{1},{2}", mapId, posX,posY);
                string text = GlobalStringData.FormatLinkText(mapText, linkText, false);
                _builder.Append(text);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParsePathFindInfo " + e.Message);
                return false;
            }
            return true;
        }
        //不包含标识
        bool ParseWorldNoticeNPCInfo()
        {
            try
            {
                // Appends the body after the flag up to its first comma: {WGuard,1001,5,2} gives
                // Guard.
                string content = _countBuilder.ToString(1, _countBuilder.Length - 1);
                char[] chs = content.ToCharArray();
                for (int i = 0; i < chs.Length; i++)
                {
                    if (chs[i] == ',')
                    {
                        break;
                    }
                    _builder.Append(chs[i]);
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseNPCInfo " + e.Message);
                return false;
            }
            return true;
        }
        //不包含标识
        bool ParseShortNPCInfo(string param)
        {
            // The id comes from the argument or, when that is empty, from the body after the flag,
            // so both {3B} and {B12} work; the text shown is LevelName1 of the role billboard
            // template.
            string id = param;
            try
            {
                if (string.IsNullOrEmpty(id))
                {
                    id = _countBuilder.ToString(1, _countBuilder.Length - 1);
                }
                ushort htid = ushort.Parse(id);

                BillboardTemplate temp = Data.BillboardTemplateData.Instance().GetBillboardTemplateByType(htid, (int)((ushort)Data.NpcBillboardType.Role));
                if ((object)temp != null)
                {
                    _builder.Append(temp.LevelName1);
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseShortNPCInfo " + e.Message);
            }
            return true;
        }

        //不包含标识
        bool ParseNPCInfo(string param)
        {
            // Takes its id the same way as ParseShortNPCInfo, but appends the NPC template's Name.
            string id = param;
            try
            {
                if (string.IsNullOrEmpty(id))
                {
                    id = _countBuilder.ToString(1, _countBuilder.Length - 1);
                }
                ushort htid = ushort.Parse(id);

               NPCTemplate temp = Data.NPCTemplateData.Instance().GetNPCTemplate(htid);
               if ((object)temp != null)
               {
                   _builder.Append(temp.Name);
               }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseShortNPCInfo " + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Reuses _builder as scratch space. It removes every brace and expects four comma fields,
        /// so {PGuard,1001,5,2} becomes PGuard,1001,5,2 and gives npcHtid 1001, mapId 5 and mapY 2.
        /// A wrong field count is logged and returns false.
        /// </summary>
        public bool GetNPCInfoFromText(string param, out uint npcHtid, out ushort mapId, out uint mapX, out uint mapY)
        {
            npcHtid = 0;
            mapId = 0;
            mapX = 0;
            mapY = 0;

            try
            {
                _builder.Remove(0, _builder.Length);
                //去掉加花括号
                char[] chs = param.ToCharArray();
                foreach (char ch in chs)
                {
                    if (ch == '{' || ch == '}')
                    {
                        continue;
                    }
                    _builder.Append(ch);
                }
                param = _builder.ToString();
                string[] contents = param.Split(',');
                if (contents.Length != 4)
                {
                    Module.Log.Error("TextParser.GetNPCInfoFromText invalid args:" + param);
                    return false;
                }
                npcHtid = uint.Parse(contents[1]);
                mapId = ushort.Parse(contents[2]);
                mapY = uint.Parse(contents[3]);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.GetNPCInfoFromText :" + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Removes braces in the same way and expects exactly two comma fields, with the dialog id
        /// second: {talk,42} gives 42.
        /// </summary>
        public bool GetDialogInfoFromText(string text, out uint dialogId)
        {
            dialogId = 0;

            try
            {
                _builder.Remove(0, _builder.Length);
                //去掉加花括号
                char[] chs = text.ToCharArray();
                foreach (char ch in chs)
                {
                    if (ch == '{' || ch == '}')
                    {
                        continue;
                    }
                    _builder.Append(ch);
                }
                text = _builder.ToString();
                string[] contents = text.Split(',');
                if (contents.Length != 2)
                {
                    Module.Log.Error("TextParser.GetNPCInfoFromText invalid args:" + text);
                    return false;
                }
                dialogId = uint.Parse(contents[1]);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.GetNPCInfoFromText :" + e.Message);
            }
            return true;
        }

        /// <summary>
        /// Levels up to ROLE_REINCARNATE_LEVEL show as a plain number; higher ones show as n and x,
        /// and an exact multiple counts as the last step of the previous n. With a limit of 100,
        /// level 250 gives n 2, x 50, and level 300 gives n 2, x 100 rather than n 3, x 0.
        /// </summary>
        public static string GetLevelText(ushort level)
        {
            if (level <= Data.GlobalValueData.ROLE_REINCARNATE_LEVEL)
            {
                return string.Format(Data.GlobalStringData.NUMBER_LEVEL, level);
            }

            //n转x重
            int n = level / Data.GlobalValueData.ROLE_REINCARNATE_LEVEL;
            int x = level % Data.GlobalValueData.ROLE_REINCARNATE_LEVEL;
            if (x == 0)
            {
                n--;
                x = level - (n * Data.GlobalValueData.ROLE_REINCARNATE_LEVEL);
            }
            return string.Format(Data.GlobalStringData.REINCARNATE_LEVEL_FORMAT, n, x);
        }

        bool AnalyzeRoleLevel(string param)
        {
            try
            {
                // Formats the argument through GetLevelText; a value that does not fit a ushort is
                // logged and appends nothing.
                ushort level = ushort.Parse(param);
                string text = GetLevelText(level);
                _builder.Append(text);
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.AnalyzeRoleLevel : " + e.Message);
            }
            return true;
        }

        bool AnalyzeFate(string param)
        {
            try
            {
                ushort fateId = ushort.Parse(param);
                Data.FateTemplate temp = Data.FateTemplateData.Instance().GetFateTemplate(fateId);
                if (temp != null)
                {
                    _builder.Append(temp.Name);
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.AnalyzeFate : " + e.Message);
            }
            return true;
        }

        bool AnalyzePulse(string param)
        {
            try
            {
                ushort pulseId = ushort.Parse(param);
                Data.PulseTemplate temp = Data.PulseTemplateData.Instance().GetPulseTemplate(pulseId, true);
                if (temp != null)
                {
                    _builder.Append(temp.GetPulseName());
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.AnalyzePulse : " + e.Message);
            }
            return true;
        }


        bool AnalyzeAchievement(string param)
        {
            try
            {
                ushort achievementId = ushort.Parse(param);
                Data.AchievementTemplate temp = Data.AchievementTemplateData.Instance().GetAchievementTemplate(achievementId);
                if (temp != null)
                {
                    _builder.Append(temp.AchievementName);
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseAchievementInfo : " + e.Message);
            }
            return true;
        }
     
     
        bool AnalyzeTitleInfo(string param)
        {
            try
            {
                ushort titleId = ushort.Parse(param);
                Data.TitleTemplate temp = Data.TitleTemplateData.Instance().GetTitleTemplate(titleId);
                if (temp != null)
                {
                    _builder.Append(temp.TitleName);
                }
            }
            catch (Exception e)
            {
                Module.Log.Error("TextParser.ParseTitleInfo : " + e.Message);
            }
            return true;
        }


        public static string GetFactionName(short faction)
        {
            if (faction == 0)
            {
                return Data.GlobalStringData.FACTION_NONE;
            }
            if (faction > 0)
            {
                return Data.GlobalStringData.FACTION_JUSTICE;
            }
            return Data.GlobalStringData.FACTION_EVIL;
        }

        //格式化战斗力显示
        public static string FormatCombatValue(uint value)
        {
            // Values up to COMBAT_VALUE_HUGE print in full; larger ones are shown in truncated
            // units of ten thousand, so 123456, if above the limit, becomes 12 inside
            // TEN_THOUSAND.
            if (value <= Data.GlobalValueData.COMBAT_VALUE_HUGE)
            {
                return value.ToString();
            }
            int n = (int)(value / 10000);
            return string.Format(Data.GlobalStringData.TEN_THOUSAND, n);
        }

        public static string FormatTitle(Data.TitleTemplate template)
        {
            // TitleQuality indexes ITEM_QUALITY_COLOR directly, so it must be a valid index of
            // that array.
            return Data.GlobalStringData.FormatColorText(template.TitleName, Data.GlobalStringData.ITEM_QUALITY_COLOR[template.TitleQuality]);
        }

        /// <summary>
        /// Static and reused by every ConnectText call, so each call clears it first.
        /// </summary>
        static StringBuilder connectTextBuilder = new StringBuilder();
        //连接多个字符,用'、'分隔
        public static string ConnectText(params string[] names)
        {
            // A separator is added only once the builder is non-empty, so leading empty strings
            // add none: ("", "a") gives "a", while ("a", "", "b") gives a, separator, separator,
            // b.
            if (names.Length == 0)
            {
                return string.Empty;
            }
            connectTextBuilder.Remove(0, connectTextBuilder.Length);
            foreach (string str in names)
            {
                if (connectTextBuilder.Length != 0)
                {
                    connectTextBuilder.Append(GlobalStringData.DUN_HAO);
                }
                connectTextBuilder.Append(str);
            }
            return connectTextBuilder.ToString();
        }

        //货币显示格式化
        public static string FormatMoney(int num)
        {
            // Amounts of 10000 or more are shown in truncated units of ten thousand through
            // MONEY_FORMAT, so 25000 gives 2 while 9999 prints as 9999; negative amounts print in
            // full.
            if (num >= 10000)
            {
                return string.Format(Data.GlobalStringData.MONEY_FORMAT, num / 10000);
            }
            else
            {
                return num.ToString();
            }
        }
        /// <summary>
        /// Same rule for unsigned amounts.
        /// </summary>
        public static string FormatMoney(UInt32 num)
        {
            if (num >= 10000)
            {
                return string.Format(Data.GlobalStringData.MONEY_FORMAT, num / 10000);
            }
            else
            {
                return num.ToString();
            }
        }
    }
}
