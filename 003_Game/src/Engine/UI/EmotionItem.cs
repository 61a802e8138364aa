/*
 * Pooled view for one animated chat emotion: SetEmotion shows the sprite animation and switches it
 * to the frame set named by the given prefix, and Reset hides it again when the pool takes it
 * back.
 */
namespace Engine.UI
{
    using Engine.Pool;
    using UnityEngine;

    internal class EmotionItem : UIComponent, IPool
    {
        private UISpriteAnimation mEffect;

        protected override void Awake()
        {
            this.mEffect = base.GetComponentWithWarning<UISpriteAnimation>(true);
        }

        public void SetEmotion(string value)
        {
            if (this.mEffect != null)
            {
                this.mEffect.gameObject.SetActive(true);
                this.mEffect.namePrefix = value;
                // Restarts from the first frame so a reused item does not continue the previous
                // emotion's cycle.
                this.mEffect.ResetToBeginning();
            }
        }

        /// <summary>
        /// Hides the sprite when it goes back to the pool; SetEmotion shows it again.
        /// </summary>
        public IPool Reset()
        {
            if (this.mEffect != null)
            {
                this.mEffect.gameObject.SetActive(false);
            }
            return this;
        }
    }
}
