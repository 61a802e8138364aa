/*
 * Base loop for an automatic combat helper. Update counts down either a pause timer or a 0.25 s
 * tick, and each tick runs UpdateImpl, UpdateBattle and then UpdateUseSkill. When the player can
 * act, that step picks the hostile unit with the lowest priority (distance by default) from the
 * AoI objects using pooled selector entries. It then uses a normal attack, the first ready active
 * skill or the god-weapon skill on it. Subclasses change the behaviour through virtual hooks for
 * target filters, priority, path-finding checks and the pause and no-target events.
 */
namespace Game.GameLogic
{
    using Data;
    using Engine.Pool;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using World;
    using World.AoI;
    using World.Item;

    public class AuxBotCoreBase
    {
        /// <summary>
        /// Static, so it applies to every instance: when true, GetSkillID falls back to the current
        /// god-weapon skill.
        /// </summary>
        public static bool useGodWeaponSkill = true;
        protected const float UPDATE_INTERVAL = 0.25f;
        protected bool _pause;
        private float _pauseTime;
        /// <summary>
        /// Scratch list filled and emptied within each GetTarget call; its entries return to the
        /// pool afterwards.
        /// </summary>
        private List<AuxBotDistanceSelector> __list = new List<AuxBotDistanceSelector>();
        /// <summary>
        /// Countdown to the next tick; it starts at 0, so the first unpaused Update with a positive
        /// delta ticks at once.
        /// </summary>
        protected float _timeHelper;

        public AuxBotCoreBase()
        {
        }

        /// <summary>
        /// Pausing arms the timer with AUXBOT_PAUSE_TIME; unpausing through this method neither
        /// resets _pauseTime nor calls OnPauseChange.
        /// </summary>
        public void SetPause(bool _pause)
        {
            this._pause = _pause;
            if (this._pause)
            {
                this._pauseTime = Data.GlobalValueData.AUXBOT_PAUSE_TIME;
            }
        }

        /// <summary>
        /// While paused, only the pause timer runs. Example: with a pause time of 2 and 0.5 s
        /// frames, the timer reads 1.5, 1, 0.5, 0 and then -0.5, so the pause ends on the fifth
        /// frame and fires OnPauseChange.
        /// </summary>
        public void Update(float delta)
        {
            if (this._pause)
            {
                this._pauseTime -= delta;
                if (this._pauseTime < 0f)
                {
                    this._pause = false;
                    this.OnPauseChange();
                }
            }
            else
            {
                this._timeHelper -= delta;
                if (this._timeHelper < 0f)
                {
                    // Reset to the full interval instead of carrying the overshoot, so a long
                    // frame yields one tick, not several.
                    this._timeHelper = 0.25f;
                    this.UpdateImpl();
                }
            }
        }

        public virtual void BeginBattle()
        {
        }

        public virtual void EndBattle()
        {
            // Leaving battle also clears any pending pause.
            this._pause = false;
            this._pauseTime = 0f;
        }

        private void FreeSelector()
        {
            foreach (AuxBotDistanceSelector selector in this.__list)
            {
                SimplePool<AuxBotDistanceSelector>.ToPool(selector);
            }
            this.__list.Clear();
        }

        protected virtual bool CheckPathFinding()
        {
            return false;
        }

        protected virtual float GetTargetPriority(Unit unit, float distance)
        {
            return distance;
        }

        /// <summary>
        /// Returns the first active attack skill whose cooldown has run out, in list order. Failing
        /// that, it returns the god-weapon skill when enabled and ready, and 0 when nothing is
        /// usable.
        /// </summary>
        protected virtual ushort GetSkillID()
        {
            List<SkillInstEx> allActiveAttack = WorldSingleton<SkillInstManager>.Instance().GetAllActiveAttack();
            foreach (SkillInstEx _ex in allActiveAttack)
            {
                if (_ex.remainCD > 0f)
                {
                    continue;
                }
                return _ex.id;
            }
            if (useGodWeaponSkill)
            {
                SkillInstEx currentWeaponSkill = GodWeaponLogic.Instance().GetCurrentWeaponSkill();
                if ((currentWeaponSkill != null) && (currentWeaponSkill.remainCD <= 0.0))
                {
                    return currentWeaponSkill.id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Skips non-units, the main player, dead units, pet NPCs and non-hostile objects, then
        /// applies IsValidTarget and IsValidDistance. It returns the AoI id with the lowest
        /// priority, or 0 when no unit qualifies.
        /// </summary>
        private ulong GetTarget()
        {
            Unit unit;
            Dictionary<ulong, AoIObject> aoIObject = WorldSingleton<AoIObjectManager>.Instance().AoIObjects;
            float num2 = 0f;
            ulong num3 = 0UL;
            foreach (KeyValuePair<ulong, AoIObject> pair in aoIObject)
            {
                AoIObject aoIObject2 = pair.Value;
                if (!aoIObject2.IsUnit())
                {
                    continue;
                }
                if (aoIObject2.IsMainPlayer())
                {
                    continue;
                }
                unit = aoIObject2 as Unit;
                if (unit.IsDead())
                {
                    continue;
                }
                if (unit.IsPetNPC())
                {
                    continue;
                }
                if (!aoIObject2.IsHostile())
                {
                    continue;
                }
                if (!this.IsValidTarget(unit))
                {
                    continue;
                }
                // Distance is measured to the main player; the unit's own position is what is
                // passed as playerPos.
                num2 = WorldSingleton<AoIObjectManager>.Instance().CalDistance(aoIObject2, MainPlayer.Instance());
                Vector3 zero = aoIObject2.GetLocationEx().pos;
                if (!this.IsValidDistance(num2, ref zero))
                {
                    continue;
                }
                AuxBotDistanceSelector item = SimplePool<AuxBotDistanceSelector>.FromPool();
                item.aoiID = aoIObject2.GetAoIID();
                item.priority = this.GetTargetPriority(unit, num2);
                this.__list.Add(item);
            }
            // Ascending sort by CompareTo, so the lowest priority comes first; with the default
            // GetTargetPriority that is the nearest unit.
            this.__list.Sort();
            num3 = 0UL;
            if (this.__list.Count > 0)
            {
                num3 = this.__list[0].aoiID;
            }
            // Selectors go back to the pool and the list is cleared before returning, on both the
            // found and the empty path.
            this.FreeSelector();
            return num3;
        }

        protected virtual void UpdateBattle()
        {
            this.UpdateUseSkill();
        }

        protected virtual void UpdateImpl()
        {
            this.UpdateBattle();
        }

        protected virtual bool IsValidDistance(float distance, ref Vector3 playerPos)
        {
            return true;
        }

        protected virtual bool IsValidTarget(Unit unit)
        {
            // Only NPCs face extra filtering: pet NPCs and NPCs whose template has IsNPCSelect
            // false are rejected; any other unit passes.
            if (unit.IsNPC())
            {
                if (unit.IsPetNPC())
                {
                    return false;
                }
                NPC npc = unit as NPC;
                if (npc != null)
                {
                    NPCTemplate nPCTemplate = npc.GetNPCTemplate();
                    if ((nPCTemplate != null) && !nPCTemplate.IsNPCSelect)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        protected virtual void OnNotFoundAnyTarget()
        {
        }

        protected virtual void OnPauseChange()
        {
        }

        protected bool CanUseSkill()
        {
            // The player may act only when no cast request, path finding, chant, channel or
            // IsTetanic state is in effect.
            return (((!SkillLogic.Instance().IsCastRequesting() && !PathController.Instance().IsPathFinding()) && (!ChantLogic.Instance().IsChanting() && !ChantLogic.Instance().IsChanneling())) && !World.AoI.MainPlayer.Instance().IsTetanic());
        }

        protected virtual void UpdateUseSkill()
        {
            // When CheckPathFinding returns true, the helper also waits while the player is
            // moving.
            if (this.CanUseSkill() && (!this.CheckPathFinding() || !World.AoI.MainPlayer.Instance().IsMoving()))
            {
                ulong target = this.GetTarget();
                if (target == 0)
                {
                    this.OnNotFoundAnyTarget();
                }
                else
                {
                    bool flag = false;
                    ushort skillID = 0;
                    // A running normal-attack sequence (index above 0) keeps going with normal
                    // attacks; otherwise a skill is tried, with the normal attack as fallback when
                    // none is ready.
                    if (SkillLogic.Instance().GetCurNormalAttackIndex() > 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        skillID = this.GetSkillID();
                        if (skillID == 0)
                        {
                            flag = true;
                        }
                    }
                    if (target != 0)
                    {
                        if (flag)
                        {
                            SkillLogic.Instance().UseNormalAttack(target, false, true, false, false);
                        }
                        else
                        {
                            SkillLogic.Instance().UseSkill(skillID, target, false, true, false, false);
                            // Only the skill path sets the AoI target explicitly.
                            AoILogic.Instance().SetTarget(target);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pooled sort entry that pairs an AoI id with its priority for the target sort.
        /// </summary>
        private class AuxBotDistanceSelector : SimplePool<AuxBotCoreBase.AuxBotDistanceSelector>, IPool<AuxBotCoreBase.AuxBotDistanceSelector>, IComparable<AuxBotCoreBase.AuxBotDistanceSelector>
        {
            public ulong aoiID;
            public float priority;

            public int CompareTo(AuxBotCoreBase.AuxBotDistanceSelector other)
            {
                // Priorities closer than float.Epsilon count as equal; otherwise the smaller
                // priority sorts first.
                if (Math.Abs((float) (this.priority - other.priority)) < float.Epsilon)
                {
                    return 0;
                }
                if (this.priority > other.priority)
                {
                    return 1;
                }
                return -1;
            }

            public AuxBotCoreBase.AuxBotDistanceSelector Reset()
            {
                // Both fields are cleared so an entry taken from the pool holds no old target.
                this.aoiID = 0UL;
                this.priority = 0f;
                return this;
            }
        }
    }
}
