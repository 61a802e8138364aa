/*
 * Holds voice chat recording and playback state, and registers itself as the ChatVoiceManager
 * listener when the singleton is created. Recording sets m_isRecording, counts m_recordTime down
 * in Update and stops once it reaches zero. Ending a recording or playback schedules
 * AudioSystem.RestoreMute after UN_MUTE_DELAY through m_unMuteTime. PlayVoiceHelper tracks the
 * clip being played, its chat message id and elapsed time. A PlayVoice call during playback either
 * stops playback (same URL) or queues the URL, and the finish handler resets state and takes the
 * next queued URL.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.Audio;
using Data;
using Game.UI;
using World;
using SysUtils;
using Module;
using VFS;

namespace Game.GameLogic
{
    //////  ChatVoiceLogic  //////

    internal class ChatVoiceLogic : LogicBase, IChatVoiceListener
    {
        /// <summary>
        /// Holds the state of the clip being played; its playing flag is driven by
        /// SetPlayingVoiceID.
        /// </summary>
        private class PlayVoiceHelper
        {
            private bool isPlayingVoice = false;
            private float playTime = 0.0f;
            private uint playingVoiceID = 0;

            private string playingVoiceURL = string.Empty;

            public PlayVoiceHelper()
            {

            }

            public bool IsPlayingVoice()
            {
                return isPlayingVoice;
            }

            public void SetPlayingVoice(bool flag)
            {
                isPlayingVoice = flag;
            }

            public void SetPlayingVoiceURL(string url)
            {
                playingVoiceURL = url;
                // A URL change restarts the elapsed play time.
                playTime = 0.0f;
            }

            public string GetPlayingVoiceURL()
            {
                return playingVoiceURL;
            }

            public float GetPlayTime()
            {
                return playTime;
            }

            public void SetPlayingVoiceID(uint chatInstID)
            {
                // The previous message's animation is turned off before the new one is turned on;
                // an id of 0 means nothing is playing and also clears the playing flag.
                if (this.playingVoiceID != 0)
                {
                    ChatLogic.Instance().SetPlayVoiceAnimation(this.playingVoiceID, false);
                    this.playingVoiceID = 0;
                }

                this.playingVoiceID = chatInstID;

                if (this.playingVoiceID != 0)
                {
                    ChatLogic.Instance().SetPlayVoiceAnimation(this.playingVoiceID, true);
                }

                SetPlayingVoice(chatInstID != 0);
            }

            public void Update(float diffTime)
            {
                // Time advances only while playing; Update uses it for the 120-second guard.
                if (isPlayingVoice)
                {
                    playTime += diffTime;
                }
            }

            public void ResetPlayStatus()
            {
                isPlayingVoice = false;
                playTime = 0.0f;
                // Passing 0 turns off the current message's animation as well as the flag.
                SetPlayingVoiceID(0);
                SetPlayingVoiceURL(string.Empty);
            }
        }

        private enum RecordStatus
        {
            Recording,
            Canceling
        }

        /// <summary>
        /// Static and not const; each recording starts m_recordTime from this value.
        /// </summary>
        public static float MAX_VOICE_TIME = 8.0f;
        private const float PLAY_VOICE_OFFSET = 1f;
        /// <summary>
        /// Delay in seconds between the end of recording or playback and RestoreMute.
        /// </summary>
        private const float UN_MUTE_DELAY = 0.5f;

        private static ChatVoiceLogic s_ChatVoiceLogicInstance;
        private VoiceInputDialog m_voiceInputDialog = null; // 语音录制UI
        private bool m_isRecording = false; // 是否正在录制
        private bool m_isAnalyzing = false;  // 是否正在解析录制的语音
        private int m_newBornStatus = 0;  // 是否正在播放新手语音
        private float m_recordTime = MAX_VOICE_TIME;  // 语音录制时间
        private List<string> m_pendingVoice = new List<string>();  // 待播放的语音列表
        /// <summary>
        /// A negative value means no unmute is pending. For example, 0.5 with frames of 0.2 becomes
        /// 0.3, then 0.1, then -0.1, and RestoreMute runs once on the third frame.
        /// </summary>
        private float m_unMuteTime = -1.0f;

        private PlayVoiceHelper m_playVoiceHelper = new PlayVoiceHelper();

        private ChatVoiceLogic()
        {
            _Startup();
            ChatVoiceManager.Instance().SetChatVoiceListener(this);
        }

        // 获取ChatVoice单例
        public static ChatVoiceLogic Instance()
        {
            if (s_ChatVoiceLogicInstance == null)
            {
                s_ChatVoiceLogicInstance = new ChatVoiceLogic();
            }
            
            return s_ChatVoiceLogicInstance;
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Clear()
        {
            base.Clear();

            _BackupVoiceRecordVolume();
            m_playVoiceHelper.ResetPlayStatus();
            ChatVoiceManager.Instance().Clear();
        }

        public override void Update(float diffTime)
        {
            base.Update(diffTime);

            // 更新自身录制情况
            if (m_isRecording)
            {
                m_recordTime -= diffTime;

                if (m_recordTime <= 0.0f)
                {
                    // 说话时间到了，发送语音
                    StopVoiceRecord();
                }
            }

            // Counting stops once the value is below zero, so RestoreMute runs only once per
            // scheduled delay.
            if (m_unMuteTime >= 0.0f)
            {
                m_unMuteTime -= diffTime;

                if (m_unMuteTime < 0.0f)
                {
                    AudioSystem.Instance().RestoreMute();
                }
            }

            if (m_playVoiceHelper != null)
            {
                m_playVoiceHelper.Update(diffTime);

                // 接口异常
                if (m_playVoiceHelper.IsPlayingVoice() && m_playVoiceHelper.GetPlayTime() >= 120.0f)
                {
                    _ExitPlayVoice();
                    ClearAllPendingVoice();
                }
            }
        }

        // 打开录制语音面板
        public void OpenVoiceInputDialog()
        {
            if (m_voiceInputDialog == null)
            {
                // The panel loads asynchronously, and the dialog is created once the progress
                // reaches 1.
                UIAssets.LoadUIPanel("ChatTopPanel.dat", _LoadUIPanelProgressHandler);
            }
            else
            {
                _OpenVoiceInputDialog();
            }
        }

        public void CloseVoiceInputDialog()
        {
            if (m_voiceInputDialog != null)
            {
                m_voiceInputDialog.Close();
            }
        }

        private void _LoadUIPanelProgressHandler(float progressRate)
        {
            if (progressRate >= 1.0f)
            {
                _OpenVoiceInputDialog();
            }
        }

        private void _OpenVoiceInputDialog()
        {
            // The dialog is created and its handlers attached only once; the dispose handler sets
            // the reference to null so the next open recreates it.
            if (m_voiceInputDialog == null)
            {
                m_voiceInputDialog = UIAssets.CreateDialog<VoiceInputDialog>("ChatTopPanel.dat", "VoiceInputDialog");
                if (m_voiceInputDialog == null)
                {
                    return;
                }

                AddDialog(m_voiceInputDialog);
                m_voiceInputDialog.disposeHandle += _VoiceInputDialogDisposeHandler;
                m_voiceInputDialog.closeDialogHandle += _VoiceInputDialogCloseHandler;
                m_voiceInputDialog.openDialogHandle += _VoiceInputDialogOpenHandler;
            }

            // The dialog is shown only while recording; otherwise this call just creates it.
            if (m_isRecording)
            {
                m_voiceInputDialog.Show();
            }
        }

        private void _VoiceInputDialogOpenHandler()
        {
            if (m_isRecording)
            {
                _UpdateRecordUI(RecordStatus.Recording);
            }
        }

        private void _UpdateRecordUI(RecordStatus tag)
        {
            if (m_voiceInputDialog == null)
            {
                return;
            }

            switch (tag)
            {
                case RecordStatus.Recording:
                    {
                        m_voiceInputDialog.SetVoiceStatusText(GlobalStringData.CHAT_VOICE_CANCEL);
                        m_voiceInputDialog.SetVoiceStatusSprite(GlobalStringData.CHAT_VOICE_RECORDING_SPRITE);
                        _UpdateRecordCountDown();
                        break;
                    }

                case RecordStatus.Canceling:
                    {
                        m_voiceInputDialog.SetVoiceStatusText(GlobalStringData.CHAT_VOICE_CANCELING_TEXT);
                        m_voiceInputDialog.SetVoiceStatusSprite(GlobalStringData.CHAT_VOICE_CANCELING_SPRITE);
                        m_voiceInputDialog.ClearCountDown();
                        break;
                    }

                default:
                    {
                        Log.Error("ChatVoiceLogic.UpdateRecordUI unhandle status:" + tag);
                        break;
                    }
            }
        }

        // 更新说话剩余时间
        private void _UpdateRecordCountDown()
        {
            if (m_voiceInputDialog != null)
            {
                // Rounds up, so 7.2 seconds left shows as 8; it is set from the Recording branch
                // of _UpdateRecordUI.
                m_voiceInputDialog.SetCountDown(Mathf.CeilToInt(m_recordTime));
            }
        }

        private void _UpdateRecordStatusText()
        {
            if (m_voiceInputDialog != null)
            {
                m_voiceInputDialog.SetVoiceStatusText(GlobalStringData.CHAT_VOICE_START);
            }
        }

        private void _UpdateCancelRecordStatusText()
        {
            if (m_voiceInputDialog != null)
            {
                m_voiceInputDialog.SetVoiceStatusText(GlobalStringData.CHAT_VOICE_CANCEL);
            }
        }

        private void _VoiceInputDialogCloseHandler()
        {
            m_voiceInputDialog.ClearCountDown();
            // If closing fires this while recording is still flagged, the recording is cancelled.
            if (m_isRecording)
            {
                CancelVoiceRecord();
            }
        }

        private void _VoiceInputDialogDisposeHandler()
        {
            m_voiceInputDialog = null;
        }

        // 开始录制语音
        public void StartVoiceRecord()
        {
            if (!_CheckVoiceRecordStatus(true))
            {
                return;
            }

            m_isRecording = true;
            m_recordTime = MAX_VOICE_TIME;
            _UpdateRecordUI(RecordStatus.Recording);

            _RecordVoiceBegin();
        }

        /// <summary>
        /// The flag only controls logging; the check fails while recording or while analyzing.
        /// </summary>
        private bool _CheckVoiceRecordStatus(bool flag)
        {
            if (m_isRecording)
            {
                if (flag)
                {
                    Log.Error("already recording...");
                }
                
                return false;
            }

            if (m_isAnalyzing)
            {
                if (flag)
                {
                    Log.Error("voice analyzing...");
                }

                return false;
            }

            return true;
        }

        // 停止录制语音并发送
        public void StopVoiceRecord()
        {
            if (!m_isRecording)
            {
                return;
            }

            CloseVoiceInputDialog();
            _RecordVoiceEnd(true);
        }

        private void _RecordVoiceEnd(bool abortOrCancel)
        {
            // Clears the recording flag and countdown, then schedules the delayed unmute.
            m_isRecording = false;

            if (m_voiceInputDialog != null)
            {
                m_voiceInputDialog.ClearCountDown();
            }

            _BackupVoiceRecordVolume();
        }

        private void _CheckIOSRecordingPermission()
        { 
        }

        private void _OnVoiceRecordFile(string fileName)
        {
        }

        private void _OnVoiceUploaded(string fileName, string url, float measuredTime, string content)
        {
        }

        // 语音内容发送的测试接口
        public void SendTestVoice(string content)
        {
            string voiceURL = string.Format("{{S{0},{1}s}}{2}", "http://www.baidu.com", 1, content);
            ChatLogic.Instance().OnTriggerSendChat(voiceURL, false);
        }

        // 取消录制语音并释放资源
        public void CancelVoiceRecord()
        {
            if (!m_isRecording)
            {
                return;
            }

            _UpdateRecordUI(RecordStatus.Canceling);
            _RecordVoiceEnd(false);
        }

        private void _Startup()
        { 
        }

        // 登出语音服务器
        public void LogoutVoice()
        {
        }

        // 登陆语音服务器
        public void LoginVoice()
        {
        }

        public bool HasPlayVoice(string url)
        {
            ChatVoiceInst voiceInst = ChatVoiceManager.Instance().GetChatVoiceInst(url);
            if (voiceInst == null)
            {
                return false;
            }

            return voiceInst.hasPlay;
        }

        public void ClearAllPendingVoice()
        {
            m_pendingVoice.Clear();
        }

        private void _TryAddPendingVoice(string url)
        {
            // The same URL is queued only once.
            if (m_pendingVoice.IndexOf(url) != -1)
            {
                return;
            }

            m_pendingVoice.Add(url);
        }

        // 设置语音录制时的音量
        private void _RecordVoiceBegin()
        {
            // Cancels any pending unmute so the restore timer cannot fire during recording, then
            // saves the mute state.
            this._SetVoiceRecordVolume();
            AudioSystem.Instance().SaveMute();
        }

        // 还原语音录制主音量
        private void _BackupVoiceRecordVolume()
        {
            this._RecoverVoiceRecordVolume();
        }

        private void _SetVoiceRecordVolume()
        {
            m_unMuteTime = -1.0f;
        }

        private void _RecoverVoiceRecordVolume()
        {
            m_unMuteTime = UN_MUTE_DELAY;
        }

        // 播放录音语音 - 控制主音量
        public void PlayVoice(string voiceURL)
        {
            // Clicking the clip that is playing stops it and empties the queue; a different clip
            // is queued instead.
            if (m_playVoiceHelper.IsPlayingVoice())
            {
                // 再次点击相同播放一次，结束播放的话直接返回
                if (m_playVoiceHelper.GetPlayingVoiceURL() == voiceURL)
                {
                    _ExitPlayVoice();
                    ClearAllPendingVoice();
                    return;
                }
                
                _TryAddPendingVoice(voiceURL);
                return;
            }

            _PlayVoice(voiceURL);
        }

        private void _ExitPlayVoice()
        {
            m_playVoiceHelper.ResetPlayStatus();
            _BackupVoiceRecordVolume();
        }

        private void _PlayVoice(string voiceToPlay)
        {
        }

        private void _PlayVoiceAfterDownloadFinish(string url)
        {
        }

        // 播放结束后的调用，清除相关的全局音量设置
        private void _OnPlayVoiceFinishHandler()
        {
            // Resets state, schedules the unmute, then starts the next queued clip.
            m_playVoiceHelper.ResetPlayStatus();

            _BackupVoiceRecordVolume();

            _TryPlayPendingVoiceFile();
        }

        private void _TryPlayPendingVoiceFile()
        {
            if (m_pendingVoice.Count == 0)
            {
                return;
            }

            // The queue is first in, first out.
            string playVoiceURL = m_pendingVoice[0];
            m_pendingVoice.RemoveAt(0);
            _PlayVoice(playVoiceURL);
        }

        #region 消息注册与分发回调处理
        public void OnChatVoiceAdd(ChatVoiceInst chatVoiceInst)
        {
        }

        public void OnChatVoicePlay(ChatVoiceInst chatVoiceInst)
        {
            uint chatInstID = chatVoiceInst.chatInstID;
            // A chat instance id of 0 means the voice is not tied to a chat message, so nothing is
            // marked read.
            if (chatInstID != 0)
            {
                ChatLogic.Instance().SetChatInstRead(chatInstID, true);
            }
        }
        #endregion
    }
}
