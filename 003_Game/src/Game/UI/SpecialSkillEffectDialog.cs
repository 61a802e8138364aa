/*
 * Plays a two-stage skill effect. The first position tween moves the effect from a start point to
 * an end point, and its finish starts the second tween. The second tween's finish closes the
 * dialog and rewinds both tweens. Callers set the sprites, the name position and both points
 * before calling PlayEffect.
 */
using UnityEngine;
using Engine.UI;


namespace Game.UI
{
    class SpecialSkillEffectDialog : Dialog
    {
        UISprite[] m_Backgrounds;
        UISprite m_Name;
        UISprite[] m_RoleSprites;
        TweenPosition[] m_TweenPositions;
        protected override void Awake()
        {
            base.Awake();
            GameObject backObj = GetChildObject("Background", true);
            m_Backgrounds = backObj.GetComponents<UISprite>();
            m_Name = GetChild<UISprite>("Name", true);

            backObj = GetChildObject("SkillEffect", true);
            m_RoleSprites = backObj.GetComponents<UISprite>();

            backObj = GetChildObject("SkillEffect", true);
            m_TweenPositions = backObj.GetComponents<TweenPosition>();
            // Needs at least two TweenPosition components on the child: index 0 is the move and
            // index 1 the follow-up stage.
            EventDelegate.Add(m_TweenPositions[0].onFinished, onFinished);
            EventDelegate.Add(m_TweenPositions[1].onFinished, onComplete);
            ResetTween();
        }

        void onFinished()
        {
            m_TweenPositions[1].ResetToBeginning();
            m_TweenPositions[1].PlayForward();
        }

        void onComplete()
        {
            Close();
            ResetTween();
        }

        void ResetTween()
        {
            for (int i = 0; i < m_TweenPositions.Length; i++)
            {
                m_TweenPositions[i].ResetToBeginning();
            }
        }

        public void PlayEffect()
        {
            m_TweenPositions[0].ResetToBeginning();
            m_TweenPositions[0].PlayForward();
        }
        public void SetBackground(string BackgroundSprite, int spriteIndex)
        {
            // Only sprite 0 is changed. It borrows the atlas of the sprite at spriteIndex, so
            // spriteIndex 2 uses the third sprite's atlas, and then shows BackgroundSprite from
            // that atlas.
            if (m_Backgrounds != null && m_Backgrounds.Length > spriteIndex)
            {
                m_Backgrounds[0].atlas = m_Backgrounds[spriteIndex].atlas;
                m_Backgrounds[0].spriteName = BackgroundSprite;
            }
        }

        public void SetRole(string RoleSprite, int spriteIndex)
        {
            if (m_RoleSprites != null && m_RoleSprites.Length > spriteIndex)
            {
                m_RoleSprites[0].atlas = m_RoleSprites[spriteIndex].atlas;
                m_RoleSprites[0].spriteName = RoleSprite;
            }
        }

        public void SetNameSprite(string sprite)
        {
            if (m_Name)
            {
                m_Name.spriteName = sprite;
            }
        }

        public void SetNamePosition(float x, float y)
        {
            m_Name.x = x;
            m_Name.y = y;
        }

        public void SetStartPosition(Vector3 pos)
        {
            m_TweenPositions[0].from = pos;
        }

        public void SetEndPosition(Vector3 pos)
        {
            // The second tween starts and ends at the end point, so it holds the effect in place
            // for its duration before the dialog closes.
            m_TweenPositions[0].to = pos;
            m_TweenPositions[1].from = pos;
            m_TweenPositions[1].to = pos;
        }
    }
}
