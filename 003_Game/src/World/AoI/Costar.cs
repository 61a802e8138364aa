/*
 * Holds the client-side state of another player's character seen in the area of interest and keeps
 * its avatar and HUD in step with server data. Assign loads everything from an enter notification.
 * On first use it also sets identity and avatar; on re-entry it keeps the ones it has. It finishes
 * by refreshing the HUD. UpdateProperty then applies single stat changes and reports them to the
 * property listener. CanAttack reads the main player's PvP mode bits and drives both
 * GetCombatRelation and the HUD name color. SetEquipInfo caches the standardized equipment list
 * and pushes only changed slots to the avatar entity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace World.AoI
{

public class Costar : Player
{
    /// <summary>
    /// Stat fields mirror server values: Assign fills most of them, UpdateProperty changes them one
    /// at a time, and the getter overrides below return them.
    /// </summary>
    private UInt64 id_ = 0;
    private string name_ = string.Empty;
    private UInt16 job_ = 0;
    private UInt16 sex_ = 0;
    private UInt16 level_ = 0;
    private Int32 hp_ = 0;
    private Int32 hp_max_ = 0;
    private Int32 mp_ = 0;
    private Int32 mp_max_ = 0;
    private Int32 power_ = 0;
    private Int32 power_max_ = 0;
    /// <summary>
    /// Thew is not in the enter notification, so these stay 0 until UpdateProperty receives THEW or
    /// RPID_THEW_MAX.
    /// </summary>
    private Int32 thew_ = 0;
    private Int32 thew_max_ = 0;
    /// <summary>
    /// Changed only through SetCombatValue.
    /// </summary>
    private Int32 combat_value_ = 0;
    private Int32 flag_ = 0;
    private bool duel_target_ = false; // 决斗目标

    /// <summary>
    /// Standardized equipment item ids by slot index, kept so OnShowUnitModelChange can reapply
    /// them after the model was hidden.
    /// </summary>
    protected List<UInt16> _equipData = new List<UInt16>();

    public Costar() { }

    protected override void Awake()
    {
        base.Awake();
        SetAoIObjectType(TELNERIO.Common.ObjectDef.ObjectType.COSTAR);
    }

    /// <summary>
    /// Identity fields and the raw avatar are set only on the else path; an object that had left
    /// the AoI just re-enters with the ones it has, and everything after the if/else is refreshed
    /// on both paths.
    /// </summary>
    public void Assign(TELNERIO.Proto.SS2C_Common.NotifyPlayerAoIEnter ntf)
    {
        if (IsLeaveAoI())
        {
            EnterAoI();
        }
        else
        {
            this.id_ = ntf.role_id;
            name_ = ntf.name;
            job_ = ntf.job;
            // Sex is not sent; it is derived from the job.
            sex_ = GetSexByJob(job_);
            SetAoIID(ntf.aoi_id);
            // While the unit model is hidden no raw avatar is built here.
            if (IsShowUnitModel())
            {
                InitRawAvatar();
            }
        }

        // Server speed is multiplied by HUD_ORIGINAL_SCALE before storing; UpdateProperty's
        // move-speed case applies the same factor.
        SetSpeed(ntf.speed * HUD_ORIGINAL_SCALE);
        SetMoveData(ntf.move_data);
        level_ = ntf.level;
        hp_ = ntf.hp;
        hp_max_ = ntf.hp_max;
        mp_ = ntf.mp;
        mp_max_ = ntf.mp_max;
        power_ = ntf.power;
        power_max_ = ntf.power_max;
        flag_ = ntf.flag;
        job_ = ntf.job;

        foreach (var title_id in ntf.using_title_id_list)
        {
            AddUsingTitle(title_id);
        }

        _factionLevel = ntf.faction_level;

        // set guild
        SetGuildID(ntf.medium_guild_id);
        SetGuildName(ntf.medium_guild_name);

        // Dress visibility comes from the DRESS_VISIBLE bit of flag_ and is applied before the
        // equipment list reaches the avatar.
        SetShowDress(BitHelper.CheckBit(flag_, TELNERIO.Proto.SS2C_Common.PlayerAoIEnterFlagMask.DRESS_VISIBLE) != 0);
        SetEquipInfo(ntf.equip_disp_info.disp_item_ids);

        // 装备符灵
        SetTotalGemLevel(ntf.equip_disp_info.gem_total_level);

        // 强化
        SetTotalImproveLevel(ntf.equip_disp_info.improve_total_level);

        SetLogicStatus(ntf.logic_status);

        // The pick level is set only when an entity exists.
        if (_entity)
        {
            _entity.SetPickLevel(1000);
        }

        // 添加buff
        foreach (var buff_inst in ntf.buffs)
        {
            AddBuffInst(buff_inst);
        }

        // HUD flags and content are refreshed last so they see every value set above.
        UpdateHudComponentFlag();
        UpdateHudAllInfo();
    }

    /// <summary>
    /// When passed _equipData itself, as OnShowUnitModelChange does, the cache is left as is and
    /// only reapplied. The avatar is touched only when an entity exists and the unit model is
    /// shown; otherwise just the cache is updated for later.
    /// </summary>
    private void SetEquipInfo(List<UInt16> equipData)
    {
        if (equipData != _equipData)
        {
            AvatarHelper.StandardizedAvatarItemList(equipData, _equipData);
        }

        if (_entity == null)
        {
            return;
        }

        if (!IsShowUnitModel())
        {
            return;
        }

        // 更换服装
        bool isChanged = false;
        // Slots are walked from last to first and a slot beyond _avatarList is skipped, so with 12
        // cached ids and 10 avatar slots, slots 10 and 11 never reach the avatar.
        for (int i = _equipData.Count - 1; i >= 0; --i)
        {
            if (i >= _avatarList.Count)
            {
                continue;
            }
            uint item_id = _equipData[i];
            // Only slots whose id differs from _avatarList are changed, so repeating the same list
            // changes nothing.
            if (_avatarList[i] != item_id)
            {
                _avatarList[i] = item_id;
                if (i == TELNERIO.Common.ItemDef.EquipSlotType.SLOT_DRESS)
                {
                    ChangeDress();
                }

                // While dress is visible, dress parts are not swapped one by one; other parts, or
                // every part when dress is hidden, go through ChangeAvatar.
                if (!IsDressVisible() || !AvatarHelper.IsDressPart(i))
                {
                    AvatarHelper.ChangeAvatar(_entity, i, item_id, GetSex(), GetJob());
                }
                isChanged = true;
            }
        }

        // Weapon and model visibility are reapplied only after at least one slot changed.
        if (isChanged)
        {
            SetWeaponVisible(IsWeaponVisible());
            ShowUnitModel(IsShowUnitModel());
        }
    }

    public void SetDuelTarget(bool bDuelTarget)
    {
        duel_target_ = bDuelTarget;
    }

    public bool GetDuelTarget()
    {
        return duel_target_;
    }

    /// <summary>
    /// The base class runs first, then the matching field is updated through UpdatePropertyImpl,
    /// which also yields updaType for the listener. HP and power cases refresh their HUD bars; an
    /// unknown type is logged and the listener is still called with updaType 0.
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
            case (int)RolePropID.RPID_MP:
                UpdatePropertyImpl(value, ref mp_, out updaType);
                break;
            case (int)RolePropID.RPID_MP_MAX:
                UpdatePropertyImpl(value, ref mp_max_, out updaType);
                break;
            case (int)RolePropID.THEW:
                UpdatePropertyImpl(value, ref thew_, out updaType);
                break;
            case (int)RolePropID.RPID_THEW_MAX:
                UpdatePropertyImpl(value, ref thew_max_, out updaType);
                break;
            case (int)RolePropID.RPID_POWER:
                UpdatePropertyImpl(value, ref power_, out updaType);
                UpdateHudPower();
                break;
            case (int)RolePropID.RPID_POWER_MAX:
                UpdatePropertyImpl(value, ref power_max_, out updaType);
                UpdateHudPower();
                break;
            case (int)RolePropID.RPID_LEVEL:
                UpdatePropertyImpl(value, ref level_, out updaType);
                break;
            case (int)RolePropID.RPID_MOVE_SPEED:
                // Speed is kept scaled, so the current speed times 100, truncated, is the base
                // value; for example 1.234 becomes 123 before UpdatePropertyImpl applies the
                // change, and the result is scaled again.
                Int32 speed = (Int32)(GetSpeed() * 100);
                UpdatePropertyImpl(value, ref speed, out updaType);
                SetSpeed(speed * HUD_ORIGINAL_SCALE);
                break;
            default:
                Module.Log.Error("Costar.UpdateProperty update property:" + type);
                break;
        }

        if (_propListener != null)
        {
            _propListener.OnPropertyChange(_AoIID, this, type, updaType);
        }
    }

    public override Int32 GetCurMP()
    {
        return mp_;
    }

    public override Int32 GetMaxMP()
    {
        return mp_max_;
    }

    public override Int32 GetCurThew()
    {
        return thew_;
    }

    public override Int32 GetMaxThew()
    {
        return thew_max_;
    }

    public override UInt16 GetSex()
    {
        return sex_;
    }

    public override string GetName()
    {
        return this.name_;
    }

    public override UInt64 GetRoleID()
    {
        return this.id_;
    }

    public override void SetRoleID(UInt64 roleId)
    {
        this.id_ = roleId;
    }

    public override Int32 GetCurHP()
    {
        return hp_;
    }

    public override Int32 GetMaxHP()
    {
        return hp_max_;
    }

    public override Int32 GetCurPower()
    {
        return power_;
    }

    public override Int32 GetMaxPower()
    {
        return power_max_;
    }

    public override UInt16 GetLevel()
    {
        return level_;
    }

    public override UInt16 GetJob()
    {
        return job_;
    }

    public override int GetCombatRelation()
    {
        // UNMARK is overwritten on both branches, so the result is ENEMY when CanAttack is true
        // and FRIEND otherwise.
        int value = (int)World.AoI.CombatRelation.UNMARK;
        if (CanAttack())
        {
            value = (int)World.AoI.CombatRelation.ENEMY;
        }
        else 
        {
            value = (int)World.AoI.CombatRelation.FRIEND;
        }
        return value;
    }

    // 是否可以攻击: 队伍/帮会/阵营/pk模式
    protected bool CanAttack()
    {
        // Checks run in a fixed order and the first PvP mode bit that applies decides; a protected
        // map always forbids attack and ALL_PLAYER always allows it.
        var mapManager = MapManager.Instance();
        if (mapManager.IsProectedMap()) 
        {
            return false;
        } 

        var pvpMode = MainPlayer.Instance().GetPvPMode();
        if (BitHelper.CheckBit(pvpMode, TELNERIO.Common.PVP.PVPModeModule.ALL_PLAYER) != 0)
        {
            return true;
        }

        if (BitHelper.CheckBit(pvpMode, TELNERIO.Common.PVP.PVPModeModule.NOT_CAMP) != 0 )
        {
            // Different camps means faction levels of opposite sign: 3 and -2 give -6, so
            // attackable; if either level is 0 the product is 0 and the answer is no. Once
            // NOT_CAMP is set, the later modes are not checked.
            Int32 my = MainPlayer.Instance().GetFactionLevel();
            Int32 other = this.GetFactionLevel();
            return my * other < 0;
        }

        // FIRST_ATTACK can only allow: if this player has not attacked first, checking falls
        // through to the next mode.
        if (BitHelper.CheckBit(pvpMode, TELNERIO.Common.PVP.PVPModeModule.FIRST_ATTACK) != 0 && IsFirstAttack())
        {
            return true;
        }

        if (BitHelper.CheckBit(pvpMode, TELNERIO.Common.PVP.PVPModeModule.NOT_TEAM) != 0 )
        {
            return !TeamDataManager.Instance().IsTeamMember(GetRoleID());
        }

        // Guild mode applies only when the main player has a guild; then any player with a
        // different guild id is attackable.
        if (BitHelper.CheckBit(pvpMode, TELNERIO.Common.PVP.PVPModeModule.NOT_MEDIUMGUILD) != 0 
            && World.Guild.GuildDataManager.Instance().HasGulid())
        {
            return World.Guild.GuildDataManager.Instance().ginfo.mg_id != GetGuildID();
        }

        // No mode bit applied, so not attackable.
        return false;
    }

    /// <summary>
    /// Because SetEquipInfo skips the avatar while the model is not shown, showing it reapplies
    /// dress, the cached equipment and the base animation. Shown units get PICK_HIGHEST, hidden
    /// ones PICK_HIGH.
    /// </summary>
    protected override void OnShowUnitModelChange(bool bShow)
    {        
        base.OnShowUnitModelChange(bShow);
        if (bShow)
        {
            if (HasDress())
            {
                UpdateDressDisplay();
            }
            SetEquipInfo(_equipData);
            UpdateBaseAnimation();
        }

        if (_entity != null)
        {
            _entity.SetPickLevel((bShow) ? (int)PickLevel.PICK_HIGHEST : (int)PickLevel.PICK_HIGH);
        }
    }

    /// <summary>
    /// Includes a guild line; LadderCostar's version leaves it out.
    /// </summary>
    protected override void UpdateHudComponentFlagImpl()
    {
        UpdateHudNameFlag();
        UpdateHudHPFlag();
        UpdateHudGuildFlag();
        UpdateHudFactionFlag();
        UpdateHudTitleFlag();
    }

    public bool IsDuelTarget()
    {
        return duel_target_;
    }

    /// <summary>
    /// Color priority: duel target, then first attacker while the main player uses FIRST_ATTACK
    /// mode, then any attackable player, then team member, else the friendly color.
    /// </summary>
    public override Int32 GetHudNameColorIndex()
    {
        Int32 ret = HUD_COLOR_FRIENDLY_PLAYER;
        if (IsDuelTarget())
        {
            ret = HUD_COLOR_ENEMY;
        }
        else if (IsFirstAttack() && 
            BitHelper.CheckBit(MainPlayer.Instance().GetPvPMode(), TELNERIO.Common.PVP.PVPModeModule.FIRST_ATTACK) != 0)
        {
            ret = HUD_COLOR_FIRS_ATTACK;
        }
        else if (CanAttack())
        {
            ret = HUD_COLOR_ENEMY;
        }
        else if (TeamDataManager.Instance().IsTeamMember(GetRoleID()))
        {
            ret = HUD_COLOR_TEAM;
        }
        return ret;
    }

    public void SetCombatValue(Int32 combat)
    {
        // An unchanged value returns early, so the listener hears only of real changes, with old
        // and new values.
        if (combat_value_ == combat)
        {
            return;
        }

        Int32 old_value = combat_value_;
        combat_value_ = combat;
        if (_propListener != null)
        {
            _propListener.OnCombatValueChange(GetAoIID(), this, old_value, combat);
        }
    }

    public override Int32 GetCombatValue()
    {
        return combat_value_;
    }

    /// <summary>
    /// Becoming visible rebuilds the avatar.
    /// </summary>
    protected override void OnFXVisibleChange(bool bShow)
    {
        base.OnFXVisibleChange(bShow);
        if (bShow)
        {
            RecreateAvatar();
        }
    }
}

} // namespace World.AoI
