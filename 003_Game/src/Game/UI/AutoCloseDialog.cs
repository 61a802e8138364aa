/*
 * Shows a dialog that plays its child particle systems, an optional tween and an optional sound on
 * each Show, then closes itself after a set number of seconds. Awake reads the lifetime and the
 * sound ID once. Show restarts the countdown, and Update spends it frame by frame.
 */
using UnityEngine;
using Engine.Utility;
using Engine;
using Engine.Utility;
using Engine.Pool;
using Game;
using Game.UI;
using DG.Tweening;
using Data;
using Engine.Transfer;
using EventType = Engine.Events;
using UnityEngine;
using Engine.UI;
using Engine.Events;
//行为自动关闭类基类
namespace Game.UI
{
    public class AutoCloseDialog : Dialog
    {
        private float mExistTime;
        private float mLast;
        private ParticleSystem[] mAllParticles;
        private UIPlayTween mPlayTween;
        private int mSoundID;

        protected override void Awake()
        {
            base.Awake();
            // The lifetime in seconds comes from float UI parameter 0, with 2f passed as the last
            // argument. A value of zero or less means Update never closes the dialog.
            mExistTime = GetFloatUIParam(0, true, 2f);

            mAllParticles = GetComponentsInChildren<ParticleSystem>();

            mPlayTween = GetChild<UIPlayTween>("Tween", false);

            NGUIExtension.UIParam[] uiParams = GetComponentsInChildren<NGUIExtension.UIParam>();
            if (uiParams != null && uiParams.Length > 0)
            {
                if (uiParams[0].floatParams != null && uiParams[0].floatParams.Length > 0)
                {
                    // The sound ID is the first float of the first UIParam found, truncated to an
                    // int. If it stays 0, Show plays no sound.
                    mSoundID = (int)uiParams[0].floatParams[0];
                }
            }
        }

        public override void Show()
        {
            // base.Show activates the object through DialogManager before the particles and tween
            // are started on it.
            base.Show();
            if (mAllParticles != null)
            {
                foreach (ParticleSystem ps in mAllParticles)
                {
                    ps.Play();
                }
            }

            if (mPlayTween != null)
            {
                mPlayTween.Play(true);
            }

            if(mSoundID != 0)
            {
                Engine.Audio.AudioSystem.Instance().PlaySoundByID(0, mSoundID, 1, 0f);
            }

            // Restarting here means a second Show before expiry gives the full lifetime again.
            mLast = mExistTime;
        }

        void Update () {

		    if(mLast > 0)
            {
                mLast -= Time.deltaTime;
                // Example: a lifetime of 2 at 60 fps closes after about 120 frames. mLast then
                // stays at or below zero, so Close runs once per Show.
                if (mLast <= 0)
                {
                    this.Close();
                }
            }
	    }
    }
}
