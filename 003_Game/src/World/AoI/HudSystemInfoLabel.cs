/*
 * Pairs one UILabel with a countdown in seconds that counts as dead at 0 or below; CloneLabel
 * copies both text and remaining time, so a shifted message keeps its timer.
 */
using System;
using UnityEngine;
using Engine.UI;

namespace World.AoI
{

public class HudSystemInfoLabel
{
    private Single displayCount_ = 0.0F;
    private UILabel label_ = null;

    public HudSystemInfoLabel() {}
    public void SetLabel(UILabel label)
    {
        label_ = label;
    }
    public void Update(Single elapsedTime)
    {
        displayCount_ -= elapsedTime;
    }

    public Boolean IsDead()
    {
        return displayCount_ <= 0.0F;
    }

    public void Clear()
    {
        if (label_ != null)
        {
            label_.text = string.Empty;
        }
    }

    public void SetSystemInfo(string label, Single duration)
    {
        if (label_ != null)
        {
            label_.text = label;
        }
        // The countdown is set even when no label is bound.
        displayCount_ = duration;
    }

    public void CloneLabel(HudSystemInfoLabel label)
    {
        if (label_ != null && label.label_ != null)
        {
            label_.text = label.label_.text;
        }
        displayCount_ = label.displayCount_;
    }
}

} // namespace World.AoI
