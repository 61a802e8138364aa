/*
 * Shows a scene name and a combat info text with two tweens, and closes itself when the scene name
 * tween finishes. Awake expects exactly two UITweener components on the dialog object. It takes
 * the first for combat info and the second for the scene name. Callers set the texts and then call
 * PlayAnimation to restart both tweens.
 */
using UnityEngine;
using Engine;
using Engine.UI;
using Game.GameLogic;


namespace Game.UI
{
    public class SceneProfileDialog : Dialog
    {
        private UILabel m_labSceneName = null;
        private UILabel m_labCombatInfo = null;

        private UITweener m_combatInfoTween = null;
        private UITweener m_sceneNameTween = null;
        public SceneProfileDialog()
            : base()
        { }

        protected override void Awake()
        {
            base.Awake();

            m_labSceneName = this.GetChild<UILabel>("SceneName", true);
            m_labCombatInfo = this.GetChild<UILabel>("CombatInfo", true);

            UITweener[] tweens = GetComponents<UITweener>();
            // With any other count both tween fields stay null, so PlayAnimation does nothing and
            // the dialog never closes itself through a tween.
            if (tweens != null && tweens.Length == 2)
            {
                m_combatInfoTween = tweens[0];
                m_sceneNameTween = tweens[1];

                //m_sceneNameTween
                if (m_sceneNameTween != null)
                {
                    // Only the scene name tween ends the dialog; nothing here listens for the
                    // combat info tween to finish.
                    EventDelegate.Add(m_sceneNameTween.onFinished, SceneNameTween);
                }
            }
            else
            {
                Module.Log.Error("SceneProfileDialog.Awake invalid tween size");
            }
        }

        private void SceneNameTween()
        {
            this.Close();
        }
        public void PlayAnimation()
        {
            //m_sceneNameTween
            if (m_sceneNameTween != null)
            {
                // Resetting before PlayForward makes each call replay from the start, even if an
                // earlier play already finished.
                m_sceneNameTween.ResetToBeginning();
                m_sceneNameTween.PlayForward();
            }

            //m_combatInfoTween
            if (m_combatInfoTween != null)
            {
                m_combatInfoTween.ResetToBeginning();
                m_combatInfoTween.PlayForward();
            }
        }

        public void SetSceneName(string content)
        {
            //m_labSceneName
            if (m_labSceneName != null)
            {
                m_labSceneName.text = content;
            }
        }

        public void SetCombatInfo(string content)
        {
            //m_labCombatInfo
            if (m_labCombatInfo != null)
            {
                m_labCombatInfo.text = content;
            }
        }

    }
}
