/*
 * Shows a short stack of timed system messages above a unit. Awake binds up to ten SystemInfo
 * labels, and AddSystemInfo shifts existing messages one slot down, writes the new one into slot 0
 * and counts it in cur_num_. Update counts down the first cur_num_ slots and clears each message
 * whose time runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine.UI;

namespace World.AoI
{

public class HudSystemInfo : UIComponent
{
    private const Int32 MAX_INFOS_COUNT = 10;

    private Int32 cur_num_ = 0;
    private List<HudSystemInfoLabel> infos_ = new List<HudSystemInfoLabel>();
    private Single displayDuration_ = 2.0F;

    public HudSystemInfo() {}

    protected override void Awake()
    {
        base.Awake();

        for (Int32 i = 0; i < MAX_INFOS_COUNT; ++i)
        {
            // Lookup stops at the first missing SystemInfo child, so labels must be numbered
            // without gaps.
            UILabel label = GetChild<UILabel>("SystemInfo" + (i + 1), false);
            if (label == null)
            {
                break;
            }
            HudSystemInfoLabel infoLabel = new HudSystemInfoLabel();
            infoLabel.SetLabel(label);
            infos_.Add(infoLabel);
        }

        // Display time comes from UI parameter 0, with 2 seconds as the default.
        displayDuration_ = GetFloatUIParam(0, true, 2.0F);
    }

    public void AddSystemInfo(string info)
    {
        // Example with 3 labels and cur_num_ 2: count is 2, slot 2 takes slot 1, slot 1 takes slot
        // 0, the new text goes to slot 0 and cur_num_ becomes 3; when already full, the oldest
        // message in the last slot is overwritten.
        Int32 count = Mathf.Min(infos_.Count - 1, cur_num_);
        HudSystemInfoLabel label0 = null;
        HudSystemInfoLabel label1 = null;
        for (Int32 i = count; i >= 1; --i)
        {
            label0 = infos_[i];
            label1 = infos_[i - 1];
            if (label0 == null || label1 == null)
            {
                continue;
            }
            label0.CloneLabel(label1);
        }

        // If the loop did not run, label1 is still null and slot 0 is used directly.
        if (label1 == null)
        {
            label1 = infos_[0];
        }

        if (label1 != null)
        {
            label1.SetSystemInfo(info, displayDuration_);
        }

        if (cur_num_ < infos_.Count)
        {
            cur_num_++;
        }
    }

    public void Update()
    {
        Single deltaTime = UnityEngine.Time.deltaTime;

        for (Int32 i = cur_num_ - 1; i >= 0; --i)
        {
            HudSystemInfoLabel infoLabel = infos_[i];
            if (infoLabel == null)
            {
                continue;
            } 

            if (infoLabel.IsDead())
            {
                continue;
            }
            infoLabel.Update(deltaTime);

            if (infoLabel.IsDead())
            {
                infoLabel.Clear();

                if (cur_num_ > 0)
                {
                    cur_num_--;
                }
            }
        }
    }

    public void Clear()
    {
        foreach (var label in infos_)
        {
            label.Clear();        
        }
    }
}

} // namespace World.AoI
