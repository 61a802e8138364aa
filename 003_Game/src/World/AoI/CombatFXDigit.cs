using System.Collections.Generic;
using UnityEngine;
using Engine.UI;
using Engine.Pool;

namespace World.AoI
{

/// <summary>
/// One floating combat number of a HudFXPanel: the Text label shows prefix and postfix, the digit
/// sprites Num1 to Num5 show the number with sprite names digit prefix + digit. After the seconds of
/// the first UIParam (1 by default) onComplete runs with CombatFXDigit.current set to it.
/// </summary>
public class CombatFXDigit : UIComponent, IPool
{
    public static CombatFXDigit current;

    public List<EventDelegate> onComplete = new List<EventDelegate>();

    private UILabel mText;
    private List<UISprite> mDigits = new List<UISprite>();
    private float mShowTime = 1f;
    private float mRemainTime;

    protected override void Awake()
    {
        base.Awake();
        mText = GetChild<UILabel>("Text", false);
        for (int i = 0; i < 5; i++)
        {
            UISprite d = GetChild<UISprite>("Num" + (i + 1), false);
            if (d == null)
            {
                break;
            }
            mDigits.Add(d);
        }
        mShowTime = GetFloatUIParam(0, false, 1f);
    }

    public void SetDigit(string prefix, string postfix, int impact, string digitSprite)
    {
        if (mText != null)
        {
            mText.text = prefix + postfix;
        }
        // No number for a zero impact (miss, dodge, immunity): only the text shows.
        string digits = impact > 0 ? impact.ToString() : string.Empty;
        float x = 0f;
        for (int i = 0; i < mDigits.Count; i++)
        {
            UISprite d = mDigits[i];
            d.isActive = i < digits.Length;
            if (!d.isActive)
            {
                continue;
            }
            d.spriteName = digitSprite + digits[i];
            d.x = x + d.width / 2;
            x += d.width;
        }
        mRemainTime = mShowTime;
    }

    private void Update()
    {
        if (mRemainTime <= 0f)
        {
            return;
        }
        mRemainTime -= Time.deltaTime;
        if (mRemainTime > 0f)
        {
            return;
        }
        current = this;
        EventDelegate.Execute(onComplete);
        current = null;
    }

    public IPool Reset()
    {
        isVisible = false;
        mRemainTime = 0f;
        onComplete.Clear();
        return this;
    }
}

} // namespace World.AoI
