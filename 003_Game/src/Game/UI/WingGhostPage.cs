/*
 * Adds a progress label and a progress bar to the shared wing page base. The setters do nothing
 * when a child is missing. Clear runs the base clear first, then resets the label to empty text
 * and the bar to zero.
 */
using UnityEngine;


using Engine.UI;



#region 幻武进阶界面

namespace Game.UI

{
    public class WingGhostPage : WingRemakeBasePage

    {

        UILabel _progressText;         //进度文本

        UIProgressBar _progressBar;   //进度条



        public WingGhostPage() : base()

        {



        }



        protected override void Awake()

        {

            base.Awake();





            { _progressText = GetChild<UILabel>("ProgressText"); }



            { _progressBar = GetChild<UIProgressBar>("ProgressBar"); }

        }



        public void SetProgressText(string str)

        {

            if (_progressText != null)

            {

                _progressText.text = str;

            }

        }



        public void SetProgressValue(float val)

        {

            if(_progressBar!=null)

            {

                _progressBar.value = val;

            }

        }



        public override void Clear()

        {

            base.Clear();



            SetProgressText(string.Empty);

            SetProgressValue(0);

        }

    }

}

#endregion
