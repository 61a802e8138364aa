/*
 * Represents an opponent built from an NPC enter notification whose player-like data sits in its
 * first ladder_data entry. Assign sets identity, avatar, stats and equipment from that entry and
 * the notification, then refreshes the HUD. The unit always reports itself as an enemy, with zero
 * MP, thew, role id and combat value. UpdateProperty keeps HP, power and speed current, and
 * SetEquipInfo standardizes the equipment into a temporary list and changes only the avatar slots
 * that differ.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

namespace World.AoI
{

/*
 * @brief 修罗塔敌人
 */
public class LadderCostar : Player
{
    #region stauts
    /// <summary>
    /// Filled by Assign; HP and power are also kept current by UpdateProperty.
    /// </summary>
    string name_ = String.Empty;
    UInt16 job_ = 0;
    UInt16 sex_ = 0;
    UInt16 level_ = 0;
    Int32 hp_ = 0;
    Int32 hp_max_ = 0;
    Int32 power_ = 0;
    Int32 power_max_ = 0;
    #endregion

    public LadderCostar() { }

    protected override void Awake()
    {
        base.Awake();
        SetAoIObjectType(TELNERIO.Common.ObjectDef.ObjectType.LADDER_COSTAR);
    }    

    public override int GetCurMP()
    {
        return 0;
    }

    public override int GetMaxMP()
    {
        return 0;
    }

    public override int GetCurThew()
    {
        return 0;
    }

    public override int GetMaxThew()
    {
        return 0;
    }

    public override ushort GetSex()
    {
        return sex_;
    }

    public override UInt64 GetRoleID()
    {
        return 0;
    }

    /// <summary>
    /// The value is discarded, so GetRoleID returns 0 whatever is passed.
    /// </summary>
    public override void SetRoleID(ulong roleId)
    {
    }

    public override ushort GetJob()
    {
        return job_;
    }

    public override int GetCombatValue()
    {
        return 0;
    }

    public override string GetName()
    {
        return name_;
    }

    public override int GetCurHP()
    {
        return hp_;
    }

    public override int GetMaxHP()
    {
        return hp_max_;
    }

    public override int GetCurPower()
    {
        return power_;
    }

    public override int GetMaxPower()
    {
        return power_max_;
    }

    public override ushort GetLevel()
    {
        return level_;
    }

    public void Assign(TELNERIO.Proto.SS2C_Common.NotifyNpcAoIEnter ntf)
    {
        if (ntf == null)
        {
            return;
        }

        // Null or empty ladder_data logs an error and returns before anything changes; only the
        // first entry is used.
        if (ntf.ladder_data == null || ntf.ladder_data.Count < 1)
        {
            Module.Log.Error("LadderCostar.Assign no data");
            return;
        }

        TELNERIO.Common.LadderInst.LadderInstForClient ladder_data = ntf.ladder_data[0];

        // Unlike Costar, the first-time path builds the raw avatar without checking whether the
        // unit model is shown.
        if (IsLeaveAoI())
        {
            EnterAoI();
        }
        else
        {
            SetRoleID(0);
            this.name_ = ladder_data.role_name;
            job_ = ladder_data.job;
            sex_ = GetSexByJob(job_);
            InitRawAvatar();
        }

        // Speed, HP and power come from the notification itself; name, job, level, wing level and
        // equipment come from the ladder entry.
        SetSpeed(ntf.speed * HUD_ORIGINAL_SCALE);
        SetMoveData(ntf.move_data);       
        SetWingLevel(ladder_data.wing_level);

        // Guild is always cleared, and the HUD flags below show no guild line.
        SetGuildID(0);
        SetGuildName(string.Empty);

        level_ = ladder_data.level;
        hp_ = ntf.hp;
        hp_max_ = ntf.hp_max;
        power_ = ntf.power;
        power_max_ = ntf.power_max;

        SetEquipInfo(ladder_data.equip_disp_info.disp_item_ids);
        SetLogicStatus(ntf.logic_status);

        // 添加buff
        foreach (var buff_inst in ntf.buffs)
        {
            AddBuffInst(buff_inst);
        }

        UpdateHudComponentFlag();
        UpdateHudAllInfo();
    }

    public override int GetCombatRelation()
    {
        return (int)CombatRelation.ENEMY;
    }

    public override Int32 GetHudNameColorIndex()
    {
        return HUD_COLOR_ENEMY;
    }

    protected override void UpdateHudComponentFlagImpl()
    {
        UpdateHudNameFlag();
        UpdateHudHPFlag();
        UpdateHudFactionFlag();
        UpdateHudTitleFlag();
    }

    /// <summary>
    /// HP, power and move speed are handled as in Costar; MP, thew, level and other types are
    /// logged as unhandled, and the listener is still called with updaType 0.
    /// </summary>
    public override void UpdateProperty(Int32 type, Int32 value)
    {
        base.UpdateProperty(type, value);
        Int32 updaType = 0;
        switch (type)
        {
            case (int)RolePropID.RPID_HP:
                UpdatePropertyImpl(value, ref hp_, out updaType);
                UpdateHudHP();
                break;
            case (int)RolePropID.RPID_HP_MAX:
                UpdatePropertyImpl(value, ref hp_max_, out updaType);
                UpdateHudHP();
                break;
            case (int)RolePropID.RPID_POWER:
                UpdatePropertyImpl(value, ref power_, out updaType);
                UpdateHudPower();
                break;
            case (int)RolePropID.RPID_POWER_MAX:
                UpdatePropertyImpl(value, ref power_max_, out updaType);
                UpdateHudPower();
                break;
            case (int)RolePropID.RPID_MOVE_SPEED:
                // Same scaled round trip as Costar: the current speed times 100, truncated, is the
                // base for the change.
                Int32 speed = (Int32)(GetSpeed() * 100);
                UpdatePropertyImpl(value, ref speed, out updaType);
                SetSpeed(speed * HUD_ORIGINAL_SCALE);
                break;
            default:
                Module.Log.Error("NPC.UpdateProperty unhandle dispatchType:" + type);
                break;
        }

        if (_propListener != null)
        {
            _propListener.OnPropertyChange(GetAoIID(), this, type, updaType);
        }
    }

    /// <summary>
    /// The standardized list is built fresh on each call and not kept, and the avatar is changed
    /// without checking whether the unit model is shown.
    /// </summary>
    private void SetEquipInfo(List<UInt16> equipData)
    {
        List<UInt16> internal_data = new List<ushort>();
        AvatarHelper.StandardizedAvatarItemList(equipData, internal_data);

        if (_entity == null)
        {
            return;
        }

        bool isChanged = false;
        // Slots beyond _avatarList are skipped; a dress-slot change calls ChangeDress, and dress
        // parts bypass ChangeAvatar while dress is visible.
        for (int i = internal_data.Count - 1; i >= 0; --i)
        {
            if (i >= _avatarList.Count)
            {
                continue;
            }
            uint item_id = internal_data[i];
            if (_avatarList[i] != item_id)
            {
                _avatarList[i] = item_id;
                if (i == TELNERIO.Common.ItemDef.EquipSlotType.SLOT_DRESS)
                {
                    ChangeDress();
                }

                if (!IsDressVisible() || !AvatarHelper.IsDressPart(i))
                {
                    AvatarHelper.ChangeAvatar(_entity, i, item_id, GetSex(), GetJob());
                }
                isChanged = true;
            }
        }

        // Weapon and model visibility are reapplied only after a slot actually changed.
        if (isChanged)
        {
            SetWeaponVisible(IsWeaponVisible());
            ShowUnitModel(IsShowUnitModel());
        }
    }
}

} // namespace World.AoI
