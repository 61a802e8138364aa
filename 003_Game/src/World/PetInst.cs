/*
 * Keeps the client-side state of one owned pet on top of the inherited protocol fields. Assign
 * copies a server record and drives the setters; each stores a value only when it changes,
 * recomputes what depends on it (template and display lookup, combat value, ride and soul upgrade
 * flags), then notifies IPetInstListener. Ride upgrade availability is tracked as four cause
 * bitmasks that RideRemakeHelper refreshes in part, and flag changes go to IRideRemakeListener.
 * Instances are recycled through a static pool, and Update counts down time-limited pets until
 * they expire.
 */
using UnityEngine;
using TY.SocketIO.Message;
using System.Collections.Generic;
using Data;
using System;
using Module;

namespace World
{
    public class PetInst : TELNERIO.Common.PetInstDef.PetInst
    {
        /// <summary>
        /// Looked up by PetTemplateID and star level in SetStarLevel and null until then. CanRide,
        /// CanFight, GetGrowthRate and Update all treat null as "not ready".
        /// </summary>
        Data.PetTemplate m_petTemplate;
        Data.PetDisplay m_petDisplay;
        /// <summary>
        /// Seconds left, set from ServerTime by _RefreshExpiredCountdown and reduced by Update.
        /// Meaningful only when ExpireTime is not 0.
        /// </summary>
        float m_expireCountdown;//到期倒计时

        IPetInstListener m_listener;

        bool m_locked = false;//锁定记录

        uint m_combatValue = 0;

        //----骑乘部分
        private int[] m_pet_properties = new int[(int)PetInst.PROPERTY_COUNT];//骑乘加成属性值
        /// <summary>
        /// Both arrays are indexed by the PROPERTY_* constants 0..4. m_pet_properties takes the
        /// pre_* values of RideTrainData and this array takes the *_delta values.
        /// </summary>
        private int[] m_train_properties = new int[(int)PetInst.PROPERTY_COUNT];//骑乘培养属性值

        private bool m_canRideStrengthen = false;
        private bool m_canRideStar = false;
        private bool m_canRideTrain = false;
        private bool m_canRideImprove = false;
        /// <summary>
        /// A cause mask of zero means the matching ride action is allowed. Each refresh rewrites
        /// only the bits of the mask it is given.
        /// </summary>
        private uint m_cantRideStarCause = 0;
        private uint m_cantRideStrengthenCause = 0;
        private uint m_cantRideTrainCause = 0;
        private uint m_cantRideImproveCause = 0;

        private IRideRemakeListener m_rlistener = null;
        //----骑乘部分 END

        //-----魔宠部分
        private PetSoulInst[] m_soul_inst_array = new PetSoulInst[(int)MAX_SOUL_COUNT];

        public PetInst()
        {
            // Created here so the fail-count getters and setters can dereference it before any
            // Assign.
            ride_fail_count_data = new TELNERIO.Common.PetInstDef.RideFailCountData();

            PetSoulInst tSoulInst = null;
            // One soul per slot index 0..MAX_SOUL_COUNT-1, each linked back to this pet.
            // m_listener is still null at this point; SetPetInstListener hands the real listener
            // to the souls later.
            for (int i = 0; i < MAX_SOUL_COUNT; ++i)
            {
                tSoulInst = new PetSoulInst();
                tSoulInst.SetRemakeListener(m_listener);
                tSoulInst.petInst = this;
                tSoulInst.soulIndex = i;
                m_soul_inst_array[i] = tSoulInst;
            }
        }

        #region GET SET

        public PetTemplate GetPetTemplate()
        {
            return m_petTemplate;
        }

        public PetDisplay GetPetDisplay()
        {
            return m_petDisplay;
        }

        /// <summary>
        /// The listener is also forwarded to every non-null soul, so soul level-up events reach the
        /// same receiver as the pet's own events.
        /// </summary>
        public void SetPetInstListener(IPetInstListener l)
        {
            m_listener = l;

            foreach (PetSoulInst tInst in m_soul_inst_array)
            {
                if (tInst != null)
                {
                    tInst.SetRemakeListener(l);
                }
            }
        }

        public ushort GetSkillExtendCount()
        {
            return SkillSlotsExpandCount;
        }

        /// <summary>
        /// Like the other setters in this class, it stores the value only on change and notifies
        /// after storing, so an unchanged value raises no event.
        /// </summary>
        public void SetSkillExtendCount(ushort extendCount)
        {
            if (SkillSlotsExpandCount == extendCount)
            {
                return;
            }
            SkillSlotsExpandCount = extendCount;

            if (m_listener != null)
            {
                m_listener.OnPetSkillExtendCountChange(this);
            }
        }

        public ushort GetEmptySkillCount()
        {
            return EmptySkillSlotsCount;
        }

        public void SetEmptySkillCount(ushort emptyCount)
        {
            if (EmptySkillSlotsCount == emptyCount)
            {
                return;
            }
            EmptySkillSlotsCount = emptyCount;

            if (m_listener != null)
            {
                m_listener.OnPetEmptySkillCountChange(this);
            }
        }

        /// <summary>
        /// Filled slots plus empty open slots; 3 skills and 2 empty slots give 5.
        /// </summary>
        public ushort GetOpenSkillCount()
        {
            return (ushort)(Skills.Count + GetEmptySkillCount());
        }

        public ushort GetStarLevel()
        {
            return StarLevel;
        }

        /// <summary>
        /// The template must be reloaded before the ride refresh and the combat value, because
        /// CanRide and GetPetCombatValue read it. The listener is told last, after all dependent
        /// state is current.
        /// </summary>
        public void SetStarLevel(ushort starLevel)
        {
            if (StarLevel == starLevel)
            {
                return;
            }
            StarLevel = starLevel;

            // The lookup is keyed by star level, so a star change can swap the template and with
            // it CanRide, CanFight and GrowthRate. Display uses the star level only for rideable
            // pets and star 0 otherwise.
            m_petTemplate = PetTemplateData.Instance().GetPetTemplate(PetTemplateID, StarLevel);
            m_petDisplay = PetDisplayData.Instance().GetPetDisplay(PetTemplateID, CanRide() ? StarLevel : (ushort)0);

            //重算骑乘
            if (CanRide())
            {
                //骑乘升星条件可能变化
                RefreshAllRideRemake(4095u);
            }
            //重算战力
            SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

            if (m_listener != null)
            {
                m_listener.OnPetStarLevelChange(this);
            }
        }

        /// <summary>
        /// 强化失败计数
        /// </summary>
        public void SetStrengthenFailCount(ushort failCount)
        {
            if (ride_fail_count_data.ride_strengthen_fail_count == failCount)
            {
                return;
            }
            ride_fail_count_data.ride_strengthen_fail_count = failCount;

            if (m_listener != null)
            {
                m_listener.OnStrengthenFailCountChange(this);
            }
        }

        /// <summary>
        /// 强化失败计数
        /// </summary>
        public ushort GetStrengthenFailCount()
        {
            return ride_fail_count_data.ride_strengthen_fail_count;
        }

        /// <summary>
        /// 升星失败计数
        /// </summary>
        public void SetStarFailCount(ushort failCount)
        {
            if (ride_fail_count_data.ride_star_fail_count == failCount)
            {
                return;
            }
            ride_fail_count_data.ride_star_fail_count = failCount;

            if (m_listener != null)
            {
                m_listener.OnStarFailCountChange(this);
            }
        }

        /// <summary>
        /// 升星失败计数
        /// </summary>
        public ushort GetStarFailCount()
        {
            return ride_fail_count_data.ride_star_fail_count;
        }

        /// <summary>
        /// Returns 0 until a template has been loaded.
        /// </summary>
        public ushort GetGrowthRate()
        {
            if(m_petTemplate == null)
            {
                return 0;
            }
            return m_petTemplate.GrowthRate;
        }

        /// <summary>
        /// 设置锁定状态
        /// </summary>
        /// <param name="isLocked"></param>
        public void SetLock(bool isLocked)
        {
            if (m_locked == isLocked)
            {
                return;
            }
            m_locked = isLocked;

            if (m_listener != null)
            {
                m_listener.OnPetLockChange(this);
            }
        }

        /// <summary>
        /// 获取锁定状态
        /// </summary>
        /// <returns></returns>
        public bool IsLock()
        {
            return m_locked;
        }

        public void SetCombatValue(uint value)
        {
            if (m_combatValue == value)
            {
                return;
            }
            m_combatValue = value;

            if (m_listener != null)
            {
                m_listener.OnPetCombatValueChange(this);
            }
        }

        public uint GetCombatValue()
        {
            return m_combatValue;
        }

        #endregion//GET SET

        /// <summary>
        /// Plain fields are copied first and the setters run afterwards. Exp, strengthen level and
        /// level are set before SetStarLevel loads the template, so on a fresh pooled instance they
        /// see a null template: CanRide is false and their ride refresh is skipped. Combat value is
        /// recomputed after the souls are set, and the ride flags are rebuilt from scratch at the
        /// end.
        /// </summary>
        public void Assign(TELNERIO.Common.PetInstDef.PetInst entry)
        {
            this.PetInstID = entry.PetInstID;//宠物编号
            this.PetTemplateID = entry.PetTemplateID;//宠物模板编号
            this.SeatID = entry.SeatID;//携带编号 - 0，未携带，1，骑乘，2-n，携带编号
            this.PetName = entry.PetName;//名称
            this.InitSocialLevel = entry.InitSocialLevel;//初始社交阶级
            this.Skills = entry.Skills;
            this.IsBind = entry.IsBind;//绑定
            this.ExpireTime = entry.ExpireTime;//到期时间

            SetPetExp(entry.Exp);
            SetStrengthenLevel(entry.SocialLevel);
            SetPetLevel(entry.Level);
            // Reset leaves StarLevel at 65535, so on a pooled instance this call passes
            // SetStarLevel's unchanged check even for star 0 and loads the template and display.
            SetStarLevel(entry.StarLevel);
            SetStrengthenFailCount(entry.ride_fail_count_data.ride_strengthen_fail_count);
            SetStarFailCount(entry.ride_fail_count_data.ride_star_fail_count);
            SetSkillExtendCount(entry.SkillSlotsExpandCount);
            SetEmptySkillCount(entry.EmptySkillSlotsCount);

            // Must come before the ride block below, because IsTraining and IsTrainFull read the
            // property arrays it fills.
            SetPetProperty(entry.ride_train_data);//得先设置培养属性

            //魔宠
            if (CanFight())
            {
                // Copies at most MAX_SOUL_COUNT levels. With a shorter list, the remaining souls
                // keep their current level, which is 0 after Reset.
                for (int i = 0; i < MAX_SOUL_COUNT && i < entry.pet_soul_data.pet_soul_list.Count; ++i)
                {
                    SetPetSoul(i, entry.pet_soul_data.pet_soul_list[i]);
                }
            }

            //过期时间，剩余时间计算
            _RefreshExpiredCountdown();

            SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

            //骑乘
            if (CanRide())
            {
                // Unlike the partial _RefreshRideRemake* methods, each cause mask here is
                // overwritten outright with the helper's result for the given mask.
                uint value = 0;
                //强化
                value = RideRemakeHelper.CantStrengthen(this, 51u);
                m_cantRideStrengthenCause = value;
                _SetCanRideStrengthen(m_cantRideStrengthenCause == 0);
                //升星
                value = RideRemakeHelper.CantRideStar(this, 51u);
                m_cantRideStarCause = value;
                // Even with no causes, star-up is offered only if the template allows ride star.
                _SetCanRideStar(m_cantRideStarCause == 0 && m_petTemplate.CanRideStar());
                //培养
                value = RideRemakeHelper.CantTrain(this, 307u);
                m_cantRideTrainCause = value;
                // Training counts as available when a train delta is already pending (IsTraining),
                // even if causes are set. A pet whose properties all reach their limits
                // (IsTrainFull) is never offered it.
                bool canTrain = m_cantRideTrainCause == 0 || IsTraining();
                if (IsTrainFull())
                {
                    canTrain = false;
                }
                _SetCanRideTrain(canTrain);

                //进阶
                value = RideRemakeHelper.CantRideImprove(this, 51u);
                //经验升阶需要材料
                uint otherMaterial = (value & 2u);
                m_cantRideImproveCause = value;
                m_cantRideImproveCause |= otherMaterial;
                // A pet already at the maximum improve level is never flagged as able to improve.
                // Bit 2u of the improve mask is then toggled separately by
                // SetCanRideImproveByMaterial.
                _SetCanRideImprove(m_cantRideImproveCause == 0 && IsMaxRideImprove() == false);
            }
        }

        /// <summary>
        /// SocialLevel doubles as the ride strengthen level (see GetRideStrengthenLevel), so a
        /// change re-runs every ride refresh.
        /// </summary>
        public void SetStrengthenLevel(ushort strengthenLevel)
        {
            if (SocialLevel == strengthenLevel)
            {
                return;
            }
            SocialLevel = strengthenLevel;

            if (CanRide())
            {
                RefreshAllRideRemake(4095u);
            }

            if(m_listener != null)
            {
                m_listener.OnPetStrengthenLevelChange(this);
            }
        }

        public void SetPetExp(int exp)
        {
            if (Exp == exp)
            {
                return;
            }
            Exp = exp;

            if (m_listener != null)
            {
                m_listener.OnPetExpChange(this);
            }
        }

        /// <summary>
        /// The reincarnation requirement is read before the level changes, and an event fires only
        /// when the level crosses it upward. With InitSocialLevel 1 the requirement is 100: going
        /// from 99 to 100 sends OnPetCanReincarnate after OnPetLevelChange. Going from 100 to 105,
        /// or dropping below 100, sends no such event.
        /// </summary>
        public void SetPetLevel(ushort level)
        {
            if (Level == level)
            {
                return;
            }
            ushort preRequireReincarnateLevel = GetReincarnateRequireLevel();

            bool preCanReincarnate = Level >= preRequireReincarnateLevel;

            Level = level;

            // Rideable pets refresh their ride causes; all other pets refresh their soul level-up
            // causes instead.
            if (CanRide())
            {
                RefreshAllRideRemake(4095u);
            }
            else
            {
                RefreshPetRemake(4095u);
            }

            //重算战力
            SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

            bool canReincarnate = Level >= preRequireReincarnateLevel;

            if (m_listener != null)
            {
                m_listener.OnPetLevelChange(this);
            }

            //如果转生变得可行时发通知
            if(preCanReincarnate == false && canReincarnate == true)
            {
                if (m_listener != null)
                {
                    m_listener.OnPetCanReincarnate(this);
                }
            }
        }

        /// <summary>
        /// An index at or above MAX_SOUL_COUNT is logged by GetSoulInst and ignored.
        /// RefreshPetRemake then re-evaluates every soul, not just the one that changed.
        /// </summary>
        public void SetPetSoul(int soulIndex, ushort level)
        {
            PetSoulInst soulInst = GetSoulInst(soulIndex);
            if (soulInst == null)
            {
                return;
            }

            if (soulInst.level == level)
            {
                return;
            }

            soulInst.level = level;

            RefreshPetRemake(4095u);

            //重算战力
            SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

            if (m_listener != null)
            {
                m_listener.OnSoulLevelChange(this, soulIndex, soulInst);
            }
        }

        /// <summary>
        /// 每帧更新
        /// </summary>
        /// <param name="deltaTime"></param>
        public void Update(float deltaTime)
        {
            // Returns early when there is no template, the pet is permanent, or the countdown has
            // already run out. OnPetExpired fires once, on the frame the countdown crosses zero,
            // because the value is clamped to 0 and later frames stop at the third check. Example:
            // 0.5 left with deltaTime 0.7 gives -0.2, which is clamped to 0 and raises the event.
            if(m_petTemplate == null)
            {
                return;
            }

            if (IsPermanent())
            {
                return;//永久的
            }

            if (m_expireCountdown <= 0.0f)
            {
                return;
            }

            m_expireCountdown -= deltaTime;
            if (m_expireCountdown <= 0.0f)
            {
                m_expireCountdown = 0.0f;
                if (m_listener != null)
                {
                    m_listener.OnPetExpired(this);
                }
            }
        }

        /// <summary>
        /// 转生之后等级会下降，当转生之后等级不满足X等级该转生条件时，仍然可以享受该功能，但是不能再转生，就是说超出X等级的 也可选择保留下来（每只宠物X等级的值都不一样）
        /// </summary>
        /// <returns></returns>
        public ushort GetReincarnateRequireLevel()
        {
            // Example: InitSocialLevel 3 gives 100 + 3 - 1 = 102, and InitSocialLevel 0 gives 99.
            return (ushort)(100 + InitSocialLevel - 1);
        }

        /// <summary>
        /// Index -1 appends and reports the new slot index. An index below Count replaces that
        /// slot, an index equal to Count appends, and anything larger is logged and ignored. With 3
        /// skills: -1 appends and reports 3, 1 replaces slot 1, 3 appends, 4 logs an error. Combat
        /// value is recomputed before the listener is told.
        /// </summary>
        public void UpdatePetSkill(int index, ushort skillID)
        {
            if (index >= Skills.Count + 1)
            {
                Log.Error("PetInst.UpdatePetSkill slot index out of range:" + index);
                return;
            }

            if (index == -1)
            {
                index = Skills.Count;
                Skills.Add(skillID);
                SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

                if (m_listener != null)
                {
                    m_listener.OnPetSkillAdd(this, index, skillID);
                }
                return;
            }

            if (index < Skills.Count)
            {
                Skills[index] = skillID;
                SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

                if (m_listener != null)
                {
                    m_listener.OnPetSkillUpdate(this, index, skillID);
                }
            }
            else
            {
                Skills.Add(skillID);
                SetCombatValue(CombatValueManager.Instance().GetPetCombatValue(m_petTemplate, this));

                if (m_listener != null)
                {
                    m_listener.OnPetSkillAdd(this, index, skillID);
                }
            }
        }

        /// <summary>
        /// 是否永久的
        /// </summary>
        /// <returns></returns>
        public bool IsPermanent()
        {
            // An ExpireTime of 0 marks a pet that never expires.
            return ExpireTime == 0;
        }

        private void _RefreshExpiredCountdown()
        {
            if(IsPermanent() == false)
            {
                // Converts the server expiry timestamp into seconds remaining via ServerTime.
                m_expireCountdown = ServerTime.Instance().GetRemainTime((int)ExpireTime);
            }
        }

        /// <summary>
        /// A non-permanent pet whose countdown is 0, for example one never refreshed, counts as
        /// expired.
        /// </summary>
        public bool IsExpired()
        {
            if (IsPermanent())
            {
                return false;
            }
            return m_expireCountdown <= 0;
        }

        //------------------骑乘部分-------------------

        public void SetExpiredTime(uint expiredTime)
        {
            ExpireTime = expiredTime;
            //刷新倒计时
            _RefreshExpiredCountdown();
        }

        /// <summary>
        /// Compares against the IDs stored in the PetManager singleton.
        /// </summary>
        public bool IsFight()
        {
            return PetManager.Instance().GetFightPetID() == PetInstID;
        }

        public bool IsRide()
        {
            return PetManager.Instance().GetRidePetID() == PetInstID;
        }

        /// <summary>
        /// The ride accessors map onto base pet fields: strengthen level is SocialLevel, star is
        /// StarLevel, improve level is Level, and improve exp is Exp. Pet setters and ride values
        /// therefore share storage.
        /// </summary>
        public ushort GetRideStrengthenLevel()
        {
            return SocialLevel;
        }

        public ushort GetRideStarLevel()
        {
            return StarLevel;
        }

        public ushort GetRideImproveLevel()
        {
            return Level;
        }

        public int GetRideImproveExp()
        {
            return Exp;
        }

        /// <summary>
        /// Each per-property setter below compares and notifies on its own, so one call can raise
        /// up to ten property events.
        /// </summary>
        public void SetPetProperty(TELNERIO.Common.PetInstDef.RideTrainData data)
        {
            SetPetProperty((ushort)PetInst.PROPERTY_HP, data.pre_hp_max);
            SetPetProperty((ushort)PetInst.PROPERTY_POWER, data.pre_power_max);
            SetPetProperty((ushort)PetInst.PROPERTY_ATTACK, data.pre_attack);
            SetPetProperty((ushort)PetInst.PROPERTY_MAGIC_ARMOR, data.pre_magic_armor);
            SetPetProperty((ushort)PetInst.PROPERTY_MELEE_ARMOR, data.pre_melee_armor);

            SetTrainProperty((ushort)PetInst.PROPERTY_HP, data.hp_max_delta);
            SetTrainProperty((ushort)PetInst.PROPERTY_POWER, data.power_max_delta);
            SetTrainProperty((ushort)PetInst.PROPERTY_ATTACK, data.attack_delta);
            SetTrainProperty((ushort)PetInst.PROPERTY_MAGIC_ARMOR, data.magic_armor_delta);
            SetTrainProperty((ushort)PetInst.PROPERTY_MELEE_ARMOR, data.melee_armor_delta);
        }

        /// <summary>
        /// The index is a ushort, so it is never negative. Values at or beyond the array length are
        /// logged and dropped.
        /// </summary>
        public void SetPetProperty(ushort propertyType, int value)
        {
            if ((int)propertyType >= m_pet_properties.Length)
            {
                Log.Error("PetInst.SetPetProperty index out of range:" + propertyType);
                return;
            }
            if (m_pet_properties[propertyType] == value)
            {
                return;
            }
            m_pet_properties[propertyType] = value;
            if (m_listener != null)
            {
                m_listener.OnPetPropertyChange(this, propertyType, value);
            }
        }

        public int GetPetProperty(ushort propertyType)
        {
            if ((int)propertyType >= m_pet_properties.Length)
            {
                Log.Error("PetInst.SetPetProperty index out of range:" + propertyType);
                return 0;
            }
            return m_pet_properties[(int)propertyType];
        }

        public void SetTrainProperty(ushort propertyType, int value)
        {
            if ((int)propertyType >= m_train_properties.Length)
            {
                Log.Error("PetInst.SetTrainProperty index out of range:" + propertyType);
                return;
            }
            if (m_train_properties[propertyType] == value)
            {
                return;
            }
            m_train_properties[propertyType] = value;
            if (m_listener != null)
            {
                m_listener.OnPetTrainPropertyChange(this, propertyType, value);
            }
        }

        public int GetTrainProperty(ushort propertyType)
        {
            if ((int)propertyType >= m_train_properties.Length)
            {
                Log.Error("PetInst.SetTrainProperty index out of range:" + propertyType);
                return 0;
            }
            return m_train_properties[propertyType];
        }

        /// <summary>
        /// Maps a train property index to the unit property ID that RideTrainData is keyed by.
        /// Attack picks between two IDs depending on whether CombatTemplate classes the job as
        /// melee. Unknown indices are logged and give 0.
        /// </summary>
        public static ushort TrainProperty2UnitProperty(ushort property, ushort job)
        {
            switch (property)
            {
                case PROPERTY_HP:
                    return 7;
                case PROPERTY_POWER:
                    return 13;
                case PROPERTY_ATTACK:
                    if (CombatTemplate.IsMeleeAttackJob(job))
                    {
                        return 18;
                    }
                    else
                    {
                        return 19;
                    }
                case PROPERTY_MAGIC_ARMOR:
                    return 23;
                case PROPERTY_MELEE_ARMOR:
                    return 22;
                default:
                    Log.Error("PetInst.TrainProperty2UnitProperty unknown property:" + property);
                    break;
            }
            return 0;
        }

        /// <summary>
        /// True as soon as any train delta is positive; all zero or negative values mean no
        /// training is in progress.
        /// </summary>
        public bool IsTraining()
        {
            for (ushort i = PROPERTY_HP; i < PROPERTY_COUNT; ++i)
            {
                if (m_train_properties[i] > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false at the first property below its template limit. Properties with no train
        /// template are skipped, so when none is found the pet counts as full. The attack lookup
        /// uses the main player's job.
        /// </summary>
        public bool IsTrainFull()
        {
            for (ushort i = PROPERTY_HP; i < PROPERTY_COUNT; ++i)
            {
                RideTrainTemplate rtt = RideTrainData.Instance().GetTrainTemplate(PetTemplateID, TrainProperty2UnitProperty(i, AoI.MainPlayer.Instance().GetJob()));
                if (rtt == null)
                {
                    continue;
                }
                if (m_pet_properties[i] < rtt.LimitValue)
                {
                    return false;
                }
            }
            return true;
        }

        public bool CanRide()
        {
            if(m_petTemplate == null)
            {
                return false;
            }
            return m_petTemplate.CanRide();
        }

        public bool CanFight()
        {
            if (m_petTemplate == null)
            {
                return false;
            }
            return m_petTemplate.CanFight();
        }

        public void SetRideRemakeListener(IRideRemakeListener l)
        {
            m_rlistener = l;
        }

        public bool GetCanRideStrengthen()
        {
            return m_canRideStrengthen;
        }
        public bool GetCanRideStar()
        {
            return m_canRideStar;
        }
        public bool GetCanRideTrain()
        {
            return m_canRideTrain;
        }
        public bool GetCanRideImprove()
        {
            return m_canRideImprove;
        }

        /// <summary>
        /// Only bit 2u of the improve mask is touched here. The flag is then recomputed from the
        /// whole mask, so other causes still block improvement.
        /// </summary>
        public void SetCanRideImproveByMaterial(bool enough)
        {
            if (enough)
            {
                BitHelper.ClearBit(ref m_cantRideImproveCause, 2u);
            }
            else
            {
                BitHelper.SetBit(ref m_cantRideImproveCause, 2u);
            }
            _SetCanRideImprove(m_cantRideImproveCause == 0);
        }

        //设置是否可以进阶(所有原因)
        private void _SetCanRideImprove(bool canImprove)
        {
            // Like the other _SetCanRide* methods, it notifies the ride listener only when the
            // flag actually flips.
            if (m_canRideImprove == canImprove)
            {
                return;
            }
            m_canRideImprove = canImprove;

            if (m_rlistener != null)
            {
                m_rlistener.OnRideCanImprove(this, m_canRideImprove);
            }
        }

        //设置是否可以强化(所有原因)
        private void _SetCanRideStrengthen(bool value)
        {
            if (m_canRideStrengthen == value)
            {
                return;
            }
            m_canRideStrengthen = value;

            if (m_rlistener != null)
            {
                m_rlistener.OnRideCanStrengthen(this, m_canRideStrengthen);
            }
        }

        private void _SetCanRideStar(bool canStar)
        {
            if (m_canRideStar == canStar)
            {
                return;
            }
            m_canRideStar = canStar;

            if (m_rlistener != null)
            {
                m_rlistener.OnRideCanStar(this, m_canRideStar);
            }
        }

        //刷新骑乘某项原因(强化)
        private void _RefreshRideRemakeStrengthen(uint cause = 51u)
        {
            // Works on a copy of the stored mask: the bits named by cause go through
            // BitHelper.ClearBit, and then what RideRemakeHelper reports for the same mask is ORed
            // in. Bits outside cause keep their earlier result, so a cause set by another refresh
            // still blocks the action.
            uint value = m_cantRideStrengthenCause;
            BitHelper.ClearBit(ref value, cause);
            uint thisValue = RideRemakeHelper.CantStrengthen(this, cause);
            value |= thisValue;//增加原因
            m_cantRideStrengthenCause = value;
            _SetCanRideStrengthen(value == 0);
        }

        //刷新骑乘某项原因(升星)
        private void _RefreshRideRemakeStar(uint cause = 51u)
        {
            uint value = m_cantRideStarCause;
            BitHelper.ClearBit(ref value, cause);
            uint thisValue = RideRemakeHelper.CantRideStar(this, cause);
            value |= thisValue;//增加原因
            m_cantRideStarCause = value;
            // The template is dereferenced without a null check. That is only safe because
            // RefreshAllRideRemake reaches this only when CanRide is true, which requires a
            // template.
            _SetCanRideStar(value == 0 && m_petTemplate.CanRideStar());
        }

        //刷新骑乘某项原因(培养)
        private void _RefreshRideRemakeTrain(uint cause = 307u)
        {
            uint value = m_cantRideTrainCause;
            BitHelper.ClearBit(ref value, cause);
            uint thisValue = RideRemakeHelper.CantTrain(this, cause);
            value |= thisValue;//增加原因
            m_cantRideTrainCause = value;
            bool canTrain = value == 0 || IsTraining();
            if (IsTrainFull())
            {
                canTrain = false;
            }
            _SetCanRideTrain(canTrain);
        }

        //刷新骑乘某项原因(进阶)
        private void _RefreshRideRemakeImprove(uint cause = 51u)
        {
            //需要材料进制清掉，由材料数量改变事件激发(做特化处理面向对外的接口是可用的任何时候)
            BitHelper.ClearBit(ref cause, 2u);

            // Bit 2u was removed from cause above, so this refresh leaves the material bit as
            // SetCanRideImproveByMaterial last set it.
            uint value = m_cantRideImproveCause;
            BitHelper.ClearBit(ref value, cause);
            uint thisValue = RideRemakeHelper.CantRideImprove(this, cause);
            value |= thisValue;//增加原因
            m_cantRideImproveCause = value;
            _SetCanRideImprove(value == 0 && IsMaxRideImprove() == false);
        }

        //设置训练标记
        private void _SetCanRideTrain(bool canTrain)
        {
            if (m_canRideTrain == canTrain)
            {
                return;
            }
            m_canRideTrain = canTrain;

            if (m_rlistener != null)
            {
                m_rlistener.OnRideCanTrain(this, m_canRideTrain);
            }
        }

        //是否最大的进阶等级
        public bool IsMaxRideImprove()
        {
            // The improve level is the pet's Level, compared with a global cap.
            return GetRideImproveLevel() >= GlobalValueData.MAX_RIDE_IMPROVE_LEVEL;
        }

        /// <summary>
        /// Does nothing for pets that cannot be ridden. Otherwise it runs the four partial
        /// refreshes with the same mask, and each updates its own flag.
        /// </summary>
        public void RefreshAllRideRemake(uint cause = 4095u)
        {
            if(CanRide() == false)
            {
                return;
            }
            _RefreshRideRemakeStrengthen(cause);
            _RefreshRideRemakeStar(cause);
            _RefreshRideRemakeTrain(cause);
            _RefreshRideRemakeImprove(cause);
        }

        #region POOL

        /// ---------------对象池部分------------------
        public static PetInst FromPool()
        {
            // The most recently pooled pet is reused first. A brand-new pet is Reset, so it also
            // starts with the StarLevel sentinel.
            PetInst inst;
            if (s_pool.Count > 0)
            {
                inst = s_pool[s_pool.Count - 1];
                s_pool.RemoveAt(s_pool.Count - 1);
            }
            else
            {
                inst = new PetInst();
                inst.Reset();
            }

            return inst;
        }

        public static void ToPool(PetInst inst)
        {
            if (inst == null)
            {
                return;
            }
            // The soul instances keep their listeners for the pet's next use from the pool.
            inst.Reset();
            // Reset has already run, so returning the same pet twice wipes it again without adding
            // a second pool entry.
            if (s_pool.IndexOf(inst) != -1)
            {
                return;//可能为重复放回池子的Inst
            }
            s_pool.Add(inst);
        }

        /// <summary>
        /// 重置
        /// </summary>
        /// <returns></returns>
        public PetInst Reset()
        {
            // Listeners are not cleared; PetInstManager sets them again before each reuse.
            m_petTemplate = null;
            m_petDisplay = null;
            m_expireCountdown = 0.0f;

            m_locked = false;

            PetInstID = 0;//宠物编号
            PetTemplateID = 0;//宠物模板编号
            // An out-of-range star level acts as a "nothing loaded" marker, so the next
            // SetStarLevel with any real level counts as a change.
            StarLevel = 65535;
            Level = 0;
            SeatID = 0;//携带编号 - 0，未携带，1，骑乘，2-n，携带编号
            SkillSlotsExpandCount = 0;
            EmptySkillSlotsCount = 0;
            if (Skills != null)
            {
                // Clears the existing list in place when there is one.
                Skills.Clear();
            }
            InitSocialLevel = 0;//初始社交阶级
            SocialLevel = 0;
            Exp = 0;//经验
            //强化，升星，培养，强化
            m_canRideStrengthen = false;
            m_canRideStar = false;
            m_canRideTrain = false;
            m_canRideImprove = false;
            m_cantRideStarCause = 0;
            m_cantRideStrengthenCause = 0;
            m_cantRideStarCause = 0;
            m_cantRideImproveCause = 0;
            for (int i = 0; i < PROPERTY_COUNT; ++i)
            {
                m_pet_properties[i] = 0;
                m_train_properties[i] = 0;
            }
            // The soul objects and their pet links are kept; only their levels are zeroed here.
            foreach (PetSoulInst tSoulInst in m_soul_inst_array)
            {
                if (tSoulInst != null)
                {
                    tSoulInst.level = 0;
                }
            }

            return this;
        }

        private static System.Collections.Generic.List<PetInst> s_pool = new System.Collections.Generic.List<PetInst>();
        #endregion//POOL

        #region 魔宠部分

        public PetSoulInst GetSoulInst(int soulIndex)
        {
            // Indices at or beyond MAX_SOUL_COUNT are logged and give null, which SetPetSoul
            // treats as "ignore".
            if (soulIndex >= MAX_SOUL_COUNT)
            {
                Log.Error("PetInst.GetSoulInst index out of range:" + soulIndex);
                return null;
            }

            return m_soul_inst_array[soulIndex];
        }

        public void RefreshPetRemake(uint cause = 4095u)
        {
            // Passes the caller's mask on to every soul's level-up refresh.
            _RefreshSoulRemakeLevelUp(cause);
        }

        /// <summary>
        /// 刷新魔宠某项原因(升级)
        /// </summary>
        private void _RefreshSoulRemakeLevelUp(uint cause = 291u)
        {
            foreach (PetSoulInst tInst in m_soul_inst_array)
            {
                if (tInst != null)
                {
                    tInst.RefreshCantLevelUp(cause);
                }
            }
        }

        /// <summary>
        /// True if any soul is currently flagged as able to level up. The constructor fills every
        /// array slot, so none is null here.
        /// </summary>
        public bool CanAnySoulLevelUp()
        {
            foreach(PetSoulInst tInst in m_soul_inst_array)
            {
                if (tInst.GetCanLevelUp())
                {
                    return true;
                }
            }
            return false;
        }

        public PetSoulInst[] soul_inst_array
        {
            get
            {
                return m_soul_inst_array;
            }
        }
        #endregion//魔宠部分

        /// <summary>
        /// These are array indices into the two property arrays. PROPERTY_COUNT sizes those arrays
        /// and bounds the loops in IsTraining, IsTrainFull and Reset.
        /// </summary>
        public const ushort PROPERTY_HP = 0;
        public const ushort PROPERTY_POWER = 1;
        public const ushort PROPERTY_ATTACK = 2;//近战攻击，远程攻击都读这个值
        public const ushort PROPERTY_MELEE_ARMOR = 3;
        public const ushort PROPERTY_MAGIC_ARMOR = 4;
        public const ushort PROPERTY_COUNT = 5;

        public const int MAX_SOUL_COUNT = 5;
    }//class PetInst

}//namespace World
