/*
 * Shows cut-scene subtitles: Awake finds the Caption label, and SetCaption writes the given text
 * into it, doing nothing if the label is missing.
 */
using Engine.Pool;
using Engine.UI;
using UnityEngine;

namespace Game.UI 
{
	public class CutSceneCaptionDialog : Dialog 
	{
        UILabel _captionLabel = null;                        //字幕文本

		protected override void Awake() 
		{
			base.Awake();

            _captionLabel = GetChild<UILabel>("Caption", true);
		}
        
        /// <summary>
        /// 设置字幕的文本
        /// </summary>
        /// <param name="caption"></param>
		public void SetCaption(string caption)
        {
            if (null != _captionLabel)
            {
                _captionLabel.text = caption;
            }
        }
	}
}
