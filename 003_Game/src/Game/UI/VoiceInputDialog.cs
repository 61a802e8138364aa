/*
 * A microphone panel for chat voice input. It shows a status sprite, a label and a countdown in
 * seconds. It maps a press, release or drag-out of a button to starting, stopping or cancelling a
 * recording in ChatVoiceLogic. The countdown is added to the CountDown child with its format from
 * GlobalStringData and starts with empty text.
 */
using UnityEngine;
using System;
using Engine.Utility;
using Engine;
using Engine.Utility;
using Engine.UI;
using Game.GameLogic;
using Data;

//频道语音面板
namespace Game.UI
{
	class VoiceInputDialog : Dialog
	{
		private UIDigitCountDown voiceDigitCountDown = null;
		private UISprite voiceStatusSprite = null;
		private UILabel voiceStatusLabel = null;

		protected override void Awake()
		{
			base.Awake();

			voiceStatusLabel = GetChild<UILabel>("VoiceStatusLabel", true);
			voiceStatusSprite = GetChild<UISprite>("VoiceStatusSprite", true);
			voiceDigitCountDown = AddComponentToChild<UIDigitCountDown>("CountDown", true);
			if (voiceDigitCountDown != null)
			{
                voiceDigitCountDown.SetTextFormat(Data.GlobalStringData.CHAT_VOICE_REMAINTIME);
                voiceDigitCountDown.SetText(String.Empty);
			}
		} 
		/// <summary>
		/// 隐藏麦克风界面的倒计时
		/// </summary>
        public void ClearCountDown()
		{
			if (voiceDigitCountDown != null)
			{
				voiceDigitCountDown.Stop();
			}
		}
		/// <summary>
		/// 设置倒计时时间,单位:秒
		/// </summary>
		/// <param name="time"></param>
        public void SetCountDown(int time)
		{
			if (voiceDigitCountDown != null)
			{
                voiceDigitCountDown.SetRemainTime(time);	
			}
		}

        private void OnMyButtonStateChanged(UIButtonColor.State oldState, UIButtonColor.State newState)
		{
			// Only edges count: entering Pressed starts recording and leaving Pressed stops it.
			// Pressed to Pressed, and changes among other states, do nothing.
			if(oldState != UIButtonColor.State.Pressed && newState == UIButtonColor.State.Pressed)
			{
				ChatVoiceLogic.Instance().StartVoiceRecord();
			}
			else if(oldState == UIButtonColor.State.Pressed && newState != UIButtonColor.State.Pressed)
			{
				ChatVoiceLogic.Instance().StopVoiceRecord();
			}
		}

        private void OnButtonOnDragOut(UIButtonColor uiButtonColor)
		{
			// Dragging off the button cancels the recording instead of stopping it.
			ChatVoiceLogic.Instance().CancelVoiceRecord();
		}
		/// <summary>
		/// 设置麦克风状态图片
		/// </summary>
		/// <param name="spriteName"></param>
        public void SetVoiceStatusSprite(string spriteName)
		{
			if (voiceStatusSprite != null)
			{
				voiceStatusSprite.spriteName = spriteName;
			}
		}
		/// <summary>
		/// 设置麦克风状态文本
		/// </summary>
		/// <param name="text"></param>
        public void SetVoiceStatusText(string text)
		{
			if (voiceStatusLabel != null)
			{
				voiceStatusLabel.text = text;
			}
		} 
	}
}
