/*
 * Pooled record of one emotion tag: the printed character index where its image goes and its
 * sprite name prefix.
 */
namespace Engine.UI
{
    using Engine.Pool;

    internal class EmotionItemData : SimplePool<EmotionItemData>, IPool<EmotionItemData>
    {
        public int charIndex;
        public string emotionPrefix;

        public EmotionItemData Reset()
        {
            this.charIndex = -1;
            this.emotionPrefix = string.Empty;
            return this;
        }
    }
}
