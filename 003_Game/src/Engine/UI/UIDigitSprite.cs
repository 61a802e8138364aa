/*
 * Lays out a non-negative integer as a row of digit sprites centred on x = 0. Awake gathers up to
 * five children named Num1 to Num5, skipping missing ones, and takes the sprite-name prefix from a
 * found sprite's name up to and including its first underscore. SetDigit hides every sprite, walks
 * place values from the millions down, fills one sprite per digit starting at the first non-zero
 * one, and then positions the active sprites left to right with mInterval between them.
 */
namespace Engine.UI
{
    using UnityEngine;
    using System.Collections.Generic;

    public class UIDigitSprite : UIComponent
    {
        private List<UISprite> mDigits;
        private float mInterval;
        private string mDigitSpriteNamePrefix = string.Empty;
        protected override void Awake()
        {
            base.Awake();
            mDigits = new List<UISprite>();
            for (int i = 0; i < 5; i++)
            {
                UISprite d = GetChild<UISprite>("Num" + (i + 1), false);
                if (d == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(mDigitSpriteNamePrefix))
                {
                    int index = d.spriteName.IndexOf('_');
                    // With no underscore the index is -1 and the prefix stays empty, so the next
                    // sprite found is examined in its turn.
                    mDigitSpriteNamePrefix = d.spriteName.Substring(0, index + 1);
                }
                mDigits.Add(d);
            }
            // UI param 0 is the gap between digits, default 0.
            mInterval = GetFloatUIParam(0, false, 0);
        }
        public void SetDigit( int value )
        {
            foreach (UISprite ss in mDigits)
            {
                ss.isActive = false;
            }
            float w = 0;
            int v = 0;
            int r = 1000000;
            int count = 0;
            bool hasNonZero = false;
            UISprite digit = null;
            // Example with 205: the places from 1,000,000 to 1,000 give 0 and are skipped as
            // leading zeros; 100 gives 2 on the first sprite, 10 gives a 0 that is kept because a
            // non-zero digit came before, and 1 gives 5, so three sprites show.
            for ( ; r > 0; r /= 10)
            {
                digit = null;
                v = value / r;
                // 若value为0 则显示0
                if (v != 0)
                {
                    if (count < mDigits.Count)
                    {
                        digit = mDigits[count];
                        if (hasNonZero)
                        {
                            w += mInterval;//space
                        }
                        else
                        {
                            w += mInterval;//first space
                        }
                        hasNonZero = true;
                    }
                }
                else if (hasNonZero)
                {
                    if (count < mDigits.Count)
                    {
                        digit = mDigits[count];
                    }
                    w += mInterval;//space
                }
                if (digit != null)
                {
                    digit.spriteName = mDigitSpriteNamePrefix + v;
                    digit.isActive = true;

                    w += digit.width;
                    count++;
                }
                value %= r;
            }

            // A value of zero produces no digit in the loop, so a single "0" sprite is shown here
            // and its width alone is used for centring.
            if (!hasNonZero && mDigits.Count > 0)
            {
                mDigits[0].isActive = true;
                mDigits[0].spriteName = mDigitSpriteNamePrefix + 0;
                w = mDigits[0].width;
            }
            float x = 0;
            // Placement starts half the total width left of centre, and each sprite is placed at
            // its own half width past the running x.
            x = -(w / 2f);
            foreach (UISprite ss in mDigits)
            {
                if (ss != null && ss.isActive)
                {
                    ss.x = x + ss.width / 2;
                    x += ss.width;
                    x += mInterval;
                }
            }
        }
    }
}
