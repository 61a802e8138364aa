/*
 * Turns a numeric system-message id into on-screen output. ShowSystemInfo looks up the SystemInfo
 * record, fills its text template through one shared TextParser, and sends the same parsed text to
 * each of the record's three display areas. OpenSystenInfo maps each area code to a chat channel,
 * a notice bar, floating combat text, a marquee or a confirm dialog, and passes the caller's ok
 * and cancel callbacks on to the dialogs. Id 1004 and, in review builds, a few other ids are
 * redirected before the lookup. ParseSystemInfo returns the parsed text without showing it.
 */
using System;
using Module;

namespace Game.GameLogic
{
    internal class SystemInfoManager
    {
        /// <summary>
        /// Area codes that OpenSystenInfo switches on; they are compared with the Area1 to Area3
        /// values of a SystemInfo record. Codes with no case, such as 9 or 15 to 21, only reach the
        /// error log.
        /// </summary>
        private const int SYSTEM_INFO = 0;
        private const int CHAT_SYSTEM = 1;
        private const int BESIEGE_SYSTEM = 2;
        private const int GALLOP_SYSTEM = 3;
        private const int AGREE_CANCEL = 4;
        private const int OK_CONFIRM = 5;
        private const int CANCEL_CONFIRM = 6;
        private const int OK_CANCEL_CONFIRM = 7;
        private const int SPLIT_CONFIRM = 8;
        private const int ONE_FLOATING_COMBAT_TEXT = 10;
        private const int TWO_FLOATING_COMBAT_TEXT = 11;
        private const int THREE_FLOATING_COMBAT_TEXT = 12;
        private const int FOUR_FLOATING_COMBAT_TEXT = 13;
        private const int RANDOM_FLOATING_COMBAT_TEXT = 14;
        private const int BOTTOM_GALLOP_SYSTEM = 22;
        private const int TOP_FLOATING_RANDOM_COMBAT_TEXT = 23;
        private const int TEAM_CHAT_MSG_TYPE = 24;
        private const int OTHER_TEAM_CHAT_MSG_TYPE = 25;
        private const int DIALOG_BUY_CORNER = 26;
        private const int PAY_NOT_ENOUGH = 27;
        private const int TRUMPET_CHAT = 28;
        /// <summary>
        /// An optional leading marquee header of the form times$speed; AddGallop reads it and
        /// removes it.
        /// </summary>
        private const string MARQUEE_START_TAG = "<marquee>";
        private const string MARQUEE_END_TAG = "</marquee>";

        private static SystemInfoManager s_SystemInfoManager;

        private World.TextParser m_TextParser = new World.TextParser();
        /// <summary>
        /// The tag lengths are cached so the substring arithmetic in AddGallop can skip over each
        /// tag.
        /// </summary>
        private int m_nMarqueeStartTagLen = MARQUEE_START_TAG.Length;
        private int m_nMarqueeEndTagLen = MARQUEE_END_TAG.Length;

        public SystemInfoManager()
        {
        }

        public static SystemInfoManager Instance()
        {
            if (s_SystemInfoManager == null)
            {
                s_SystemInfoManager = new SystemInfoManager();
            }
            return s_SystemInfoManager;
        }

        public void ShowSystemInfo(int nId, World.SystemInfoArgs args = null, Callback okCallback = null, Callback cancelCallback = null)
        {
            // Id 1004 never reaches the lookup: it shows record 27 with the pay dialog as the ok
            // callback, so the caller's args and callbacks are dropped.
            if (nId == 1004)
            {
                OnNotEnoughSMoney();
                return;
            }
            //审核服替换
            if (GameConfig.REVIEW)
            {
                // In review builds, ids 21, 1015 and 2001 all display record 1019 instead.
                switch (nId)
                {
                    case 21:
                    case 1015:
                    case 2001:
                        nId = 1019;
                        break;
                    default:
                        break;
                }
            }
            Data.SystemInfo info = Data.SystemInfoData.Instance().GetSystemInfo(nId);
            // An unknown id is ignored without logging.
            if (info == null)
            {
                return ;
            }

            if (args == null)
            {
                // The parser is always given an args object here, unlike ParseSystemInfo, which
                // passes null through.
                args = new World.SystemInfoArgs(0);
            }

            try
            {
                string strParsedText = m_TextParser.ParseText(info.Text, args);

                // Each area is handled in turn. An exception in any of them, including a parse
                // error, skips the remaining areas and is only logged.
                OpenSystenInfo(strParsedText, info.Area1, okCallback, cancelCallback);
                OpenSystenInfo(strParsedText, info.Area2, okCallback, cancelCallback);
                OpenSystenInfo(strParsedText, info.Area3, okCallback, cancelCallback);
            }
            catch(Exception ex)
            {
                Module.Log.Error("SystemInfoManager.ShowSystemInfo :" + ex.Message);
            }
        }

        public void OnNotEnoughSMoney()
        {
            // Uses the two-argument overload, so record 27 is looked up like any other id. No
            // recursion happens because 27 is not 1004.
            ShowSystemInfo(PAY_NOT_ENOUGH, new Callback(OpenPayDialog));
        }

        private void OpenPayDialog()
        {
             PayLogic.Instance().OpenPayDialog();
        }

        /// <summary>
        /// Returns string.Empty when the id has no record or the parser throws, so callers cannot
        /// tell those cases apart from an empty template.
        /// </summary>
        public string ParseSystemInfo(int nId, World.SystemInfoArgs args = null)
        {
            Data.SystemInfo info = Data.SystemInfoData.Instance().GetSystemInfo(nId);
            if (info == null)
            {
                return string.Empty;
            }
            string strParsedText = string.Empty;
            try
            {
                 strParsedText = m_TextParser.ParseText(info.Text, args);
            }
            catch (Exception ex)
            {
                Module.Log.Error("SystemInfoManager.ShowSystemInfo :" + ex.Message);
            }

            return strParsedText;
        }
        /// <summary>
        /// Shortcut for a single ok callback with no template args and no cancel callback.
        /// </summary>
        public void ShowSystemInfo(int nId, Callback okCallback)
        {
            ShowSystemInfo(nId, null, okCallback, null);
        }

        private void OpenSystenInfo(string text, int nType, Callback okCallback = null, Callback cancelCallback = null)
        {

            // A negative area code makes Convert.ToUInt32 throw OverflowException. ShowSystemInfo
            // catches it, logs it and skips the later areas.
            switch (Convert.ToUInt32(nType))
            {
                // Code 0 displays nothing, which lets a record leave any of its three area slots
                // unused.
                case SYSTEM_INFO:
                    {
                        break;
                    }
                case GALLOP_SYSTEM:
                    {
                        AddGallop(text);
                        break;
                    }
                case BOTTOM_GALLOP_SYSTEM:
                    {
                        MainUILogic.Instance().AddBottomSystemNotice(text);
                        break;
                    }
                case CHAT_SYSTEM:
                    {
                        MainUILogic.Instance().AddSystemNotice(text);
                        break;
                    }
                //威武之师
                case BESIEGE_SYSTEM:
                    {
                        MainUILogic.Instance().AddBottomSystemNotice(text);
                        break;
                    }
                //确定弹出框
                case OK_CONFIRM:
                    {
                        // OK_CONFIRM and CANCEL_CONFIRM open the same single-button dialog and
                        // differ only in the button label. The cancel callback is not used by
                        // either.
                        ConfirmDialogManager.Instance().OpenOKConfirmDialog(false, text, okCallback, Data.GlobalStringData.OK);
                        break;
                    }
                //取消弹出框
                case CANCEL_CONFIRM:
                    {
                        ConfirmDialogManager.Instance().OpenOKConfirmDialog(false, text, okCallback, Data.GlobalStringData.CANCEL);
                        break;
                    }
                //确定取消弹出框
                case OK_CANCEL_CONFIRM:
                    {
                        ConfirmDialogManager.Instance().OpenOkCancelConfirmDialog(true, text, okCallback, cancelCallback);
                        break;
                    }
                //确定取消弹出框有关闭
                case SPLIT_CONFIRM:
                    {
                        // Identical to OK_CANCEL_CONFIRM except that the first argument is false.
                        ConfirmDialogManager.Instance().OpenOkCancelConfirmDialog(false, text, okCallback, cancelCallback);
                        break;
                    }
                //左边战斗飘字
                case ONE_FLOATING_COMBAT_TEXT:
                    {
                        CombatLogic.Instance().PlayTextOnLeftCombatNotice(text);
                        break;
                    }
                //上边战斗飘字
                case TWO_FLOATING_COMBAT_TEXT:
                    {
                        CombatLogic.Instance().PlayTextOnTopCombatNotice(text);
                        break;
                    }
                //右边战斗飘字
                case THREE_FLOATING_COMBAT_TEXT:
                    {
                        CombatLogic.Instance().PlayTextOnRightCombatNotice(text);
                        break;
                    }
                //下边战斗飘字
                case FOUR_FLOATING_COMBAT_TEXT:
                    {
                        CombatLogic.Instance().PlayTextOnBottomCombatNotice(text);
                        break;
                    }
                //随机飘字
                case RANDOM_FLOATING_COMBAT_TEXT:
                    {
                        CombatLogic.Instance().PlayTextOnRandomCombatNotice(text);
                        break;
                    }
                //最顶部飘字
                case TOP_FLOATING_RANDOM_COMBAT_TEXT:
                    {
                        MainUILogic.Instance().PlayTextOnTopRandomCombatNotice(text);
                        break;
                    }
                case TEAM_CHAT_MSG_TYPE:
                    {
                        // The chat channel numbers in these cases are passed unchanged to
                        // ChatLogic.AddChatText.
                        ChatLogic.Instance().AddChatText(6, text);
                        break;
                    }
                case OTHER_TEAM_CHAT_MSG_TYPE:
                    {
                        ChatLogic.Instance().AddChatText(7, text);
                        break;
                    }
                case AGREE_CANCEL:
                    {
                        ChatLogic.Instance().AddChatText(12, text);
                        break;
                    }
                case PAY_NOT_ENOUGH:
                    {
                        ChatLogic.Instance().AddChatText(1, text);
                        break;
                    }
                case TRUMPET_CHAT:
                    {
                        ChatLogic.Instance().AddChatText(3, text);
                        break;
                    }
                case DIALOG_BUY_CORNER:
                    {
                        ConfirmDialogManager.Instance().OpenAutoBuyNoticeDialog(false, text, okCallback, cancelCallback);
                        break;
                    }
                default:
                    {
                        // Unknown area codes are logged and nothing is shown.
                        Log.Error("SystemInfoManager.ShowInfo unhandle type:" + nType);
                        break;
                    }
            }
        }

        /// <summary>
        /// Shows text as a marquee, reading repeat count and speed from a leading header when one
        /// exists. For example, "&lt;marquee&gt;3$5&lt;/marquee&gt;Hello" gives parms "3$5" and $
        /// at index 1, so the call is AddGallop("Hello", 3, 5). Text before the start tag is
        /// discarded along with the header.
        /// </summary>
        public void AddGallop(string text)
        {
            int nStartIndex = text.IndexOf(MARQUEE_START_TAG);
            bool bShowSpeed = false;
            if (nStartIndex != -1)
            {
                int nEndIndex = text.IndexOf(MARQUEE_END_TAG);
                if (nEndIndex != -1)
                {
                    if (nStartIndex < nEndIndex)
                    {
                        string parms = text.Substring(nStartIndex + m_nMarqueeStartTagLen, nEndIndex - nStartIndex - m_nMarqueeStartTagLen);
                        int nPos = parms.IndexOf("$");
                        if (nPos != -1)
                        {
                            bShowSpeed = true;
                            // A non-numeric count or speed makes int.Parse throw FormatException.
                            // Callers outside ShowSystemInfo's try block see that exception.
                            int times = int.Parse(parms.Substring(0, nPos));
                            int speed = int.Parse(parms.Substring(nPos + 1));
                            text = text.Substring(nEndIndex + m_nMarqueeEndTagLen);

                            MainUILogic.Instance().AddGallop(text, times, speed);
                        }else{
                            Module.Log.Error("SystemInfoManager.AddGallop走马灯参数不对" + text);
                        }
                    }
                    else
                    {
                        // Reached when the end tag appears before the start tag.
                        Log.Error("SystemInfoManager.AddGallop没有走马灯结束标签"+ text);
                    }
                }
                else
                {
                    Log.Error("SystemInfoManager.AddGallop没有走马灯结束标签2 " + text);
                }
            }

            // Any missing or malformed header falls back to one pass at speed 1, showing the whole
            // text, tags included.
            if (bShowSpeed == false)
            {
                MainUILogic.Instance().AddGallop(text, 1, 1);
            }
        }
    }
}
