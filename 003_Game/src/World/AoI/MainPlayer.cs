/*
 * MainPlayer is the locally controlled player: a Player subclass that becomes the static singleton
 * in Awake, holds the role data record that property updates are written into, and keeps many
 * account counters and bit flags. Each frame, Update advances the online-time counter, the ancient
 * countdown, the move-forbid timeout and the direction-restore timer. Direction movement probes
 * walkability ahead and, when blocked, tries rotated headings, turns the player, and later tries
 * to restore the heading in opDir. Target movement walks straight along the current heading and
 * snaps to the target on arrival. A NavMeshAgent is attached after the entity loads and is kept
 * pointed at the current position, and listeners hear about can-move changes, blocks, arrival, job
 * level and the ancient countdown.
 */
using UnityEngine;
using Engine;
using TELNERIO.Common;

namespace World.AoI
{
    public class MainPlayer : Player
    {
        /// <summary>
        /// Set true in Awake and false in Dispose. _instance is not cleared by Dispose, so this
        /// flag, not Instance(), is what changes when the main player is torn down.
        /// </summary>
        public static bool isValid = false;
        /// <summary>
        /// Written only by IsValidNavAgent. While it is false, UpdatePosition does not re-target
        /// the nav agent.
        /// </summary>
        public static bool isNavValid = false;
        /// <summary>
        /// Scratch vectors shared by the movement and nav-agent methods. Each method writes them
        /// before reading them, so no value is meant to carry over between calls.
        /// </summary>
        static Vector3 _directionTemp = Vector3.zero;
        static Vector3 _targetPosTemp = Vector3.zero;
        /// <summary>
        /// Step and bound for the bump search. The loop tests 25, 50 and 75 degrees, because 100 is
        /// not below 90, and tries each angle on both sides, for six probes in all.
        /// </summary>
        private const float BUMP_SEARCH_ANGLE = 25f;
        private const float BUMP_SEARCH_MAXANGLE = 90f;

        /// <summary>
        /// Assigned in Awake, so the most recent MainPlayer to wake is the one Instance() returns.
        /// </summary>
        private static MainPlayer _instance;
        private TELNERIO.Common.RoleDef.RoleData _roleData;
        /// <summary>
        /// Bitmask read by HasGetFirstPayGift (bit value 1) and HasGetWeakFactionGift (bit value
        /// 32).
        /// </summary>
        private uint _onceFlag;
        /// <summary>
        /// Bitmask read by CanGetFirstPayGift (bit value 1), CanGetGrowthFund (bit value 64) and
        /// AltToNotBindingMoney (bit value 4, true when that bit is clear).
        /// </summary>
        private uint _onceStatus;
        private int _speedIndex;
        private uint _monthSign;
        private uint _loginData;
        private uint _signTime;
        private float _thew;
        private uint _onlineTime;
        /// <summary>
        /// Update adds one to this value for every second of game time it accumulates, so it keeps
        /// rising between server updates.
        /// </summary>
        private uint _todayOnlineTime;
        private uint _addSignCount;
        /// <summary>
        /// Counted down by one per accumulated second in Update while _inAncient is set. Update
        /// stops it at zero.
        /// </summary>
        private int _ancientRemainTime;
        private uint _createRoleTime;
        private bool _jobSkillClickFalg;
        private bool _researchSpellInfo;
        private NavMeshAgent _navMeshAgent;
        private IMainPlayerMoveLister _moveMainPlayerListener;
        private IMainPlayerListener _mainPlayerListener;
        /// <summary>
        /// Seconds during which movement stays forbidden. SetLogicForbidMove sets it, and Update
        /// counts it down.
        /// </summary>
        private float _canMoveTimeout;
        protected int _combatValue;
        private int _consumableScore;
        private int _roleCreateTime;
        private bool _inAncient;
        /// <summary>
        /// Holds the fraction of a second toward the next ancient countdown tick. SetInAncient
        /// resets it.
        /// </summary>
        private float _ancientDeltaTime;
        private uint _userMoney;
        private uint _activeDegree;
        /// <summary>
        /// Holds the fraction of a second toward the next increment of _todayOnlineTime.
        /// </summary>
        private float _onlineTimeDeltaTime;
        /// <summary>
        /// Derived from the job and the job_credit field through InitJobLevel. Listeners hear about
        /// it only when it changes.
        /// </summary>
        private ushort _jobLevel;
        /// <summary>
        /// Cached result of RefreshCanMove. OnCanMoveChange fires only when this value flips.
        /// </summary>
        private bool _canMove = true;
        /// <summary>
        /// A negative value means no direction restore is pending. UpdateMoveByDir arms it after a
        /// bump turn, and SetMoveByStop clears it back to -1.
        /// </summary>
        private float _resetDirDelay = -1f;

        public MainPlayer()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            // The object type is set before the singleton is published, so code that reaches the
            // object through Instance() sees it already typed as the main player.
            SetAoIObjectType(TELNERIO.Common.ObjectDef.ObjectType.MAIN_PLAYER);
            _instance = this;
            isValid = true;
            // Gives the getters a record to read before SetRoleData supplies the real one.
            _roleData = new TELNERIO.Common.RoleDef.RoleData();
            _entity.SetTriggerListener(this);

            // Only the entity's own GameObject is searched. If it has no capsule collider, the
            // step is skipped.
            CapsuleCollider cc = _entity.gameObject.GetComponent<CapsuleCollider>();
            if (cc != null)
            {
                cc.enabled = false;
            }
        }
        public NavMeshAgent GetNavMeshAgent()
        {
            return _navMeshAgent;
        }

        public override void Dispose()
        {
            base.Dispose();
            // Instance() keeps returning this object after disposal; only isValid changes.
            isValid = false;
        }

        public static MainPlayer Instance()
        {
            return _instance;
        }

        public void SetConsumableScore(int value)
        {
            _consumableScore = value;
        }

        public int GetConsumableScore()
        {
            return _consumableScore;
        }

        public void SetMainPlayerMoveListener(IMainPlayerMoveLister listener)
        {
            _moveMainPlayerListener = listener;
        }

        public void SetMainPlayerListener(IMainPlayerListener listener)
        {
            _mainPlayerListener = listener;
        }

        /// <summary>
        /// Replaces the whole record and then re-derives state from it. Speed, role id and job
        /// level are read from the new data before the avatar and HUD are rebuilt.
        /// </summary>
        public void SetRoleData(TELNERIO.Common.RoleDef.RoleData roleData)
        {
            _roleData = roleData;

            // The PVP mode resets to NOT_TEAM each time a record is installed.
            _pvpModel = TELNERIO.Common.PVP.PVPModeModule.NOT_TEAM;
            // move_speed is scaled by 0.001 here. For example, 5000 becomes a speed of 5.
            SetSpeed(_roleData.move_speed * 0.001f);
            SetRoleID(_roleData.id);
            // This must come after the record swap, because InitJobLevel reads the job and
            // job_credit from _roleData.
            InitJobLevel();

            InitRawAvatar();

            UpdateHudComponentFlag();
            UpdateHudAllInfo();
        }

        public void SetSpeedIndex(int index)
        {
            _speedIndex = index;
        }

        public int GetSpeedIndex()
        {
            return _speedIndex;
        }

        public void SetLoginData(uint data)
        {
            _loginData = data;
        }

        public uint GetLoginData()
        {
            return _loginData;
        }

        public uint GetCreateRoleTime()
        {
            return _createRoleTime;
        }

        public void SetCreateRole(uint data)
        {
            _createRoleTime = data;
        }

        public void SetJobSkillFlag(bool flag)
        {
            _jobSkillClickFalg = flag;
        }

        public bool hasJobSkillFlag()
        {
            return _jobSkillClickFalg;
        }

        //每日奖励领取标示
        public void SetOnceFlag(uint flag)
        {
            _onceFlag = flag;
        }
        //每日奖励领取标示
        public uint GetOnceFlag()
        {
            return _onceFlag;
        }

        public void SetMonthSign(int flag)
        {
            _monthSign = (uint)flag;
        }
        public uint GetMonthSign()
        {
            return _monthSign;
        }

        //每日一次性奖励
        public void SetOnceStatus(uint status)
        {
            _onceStatus = status;
        }
        //每日一次性奖励
        public uint GetOnceStatus()
        {
            return _onceStatus;
        }

        public void SetOnlineTime(uint time)
        {
            _onlineTime = time;
        }

        public void SetTodayOnlineTime(uint time)
        {
            _todayOnlineTime = time;
        }

        public uint GetOnlineTime()
        {
            return _onlineTime;
        }

        public uint GetTodayOnlineTime()
        {
            return _todayOnlineTime;
        }


        public void SetSignTime(uint time)
        {
            _signTime = time;
        }

        public uint GetSignTime()
        {
            return _signTime;
        }


        public void SetAddSignCount(uint _count)
        {
            _addSignCount = _count;
        }

        public uint GetAddSignCount()
        {
            return _addSignCount;
        }

        public void SetRoleCreateTime(int time)
        {
			_roleCreateTime = time;
        }

        /// <summary>
        /// Counts started days since role creation using ceiling division. With D = SECOND_PER_DAY,
        /// an elapsed time of 0 gives 0, 1 second gives 1, exactly D gives 1, and D+1 gives 2. A
        /// creation time later than the server time also gives 0.
        /// </summary>
        public int GetLoginDayCount()
        {
            if(_roleCreateTime > WorldSingleton<ServerTime>.Instance().GetRealTime())
            {
                return 0;
            }
            int dayCount = WorldSingleton<ServerTime>.Instance().GetRealTime() - _roleCreateTime;
            return (dayCount + GlobalValue.SECOND_PER_DAY - 1) / GlobalValue.SECOND_PER_DAY;
        }

        public bool GetResearchSpellStatus()
        {
            return _researchSpellInfo;
        }

        public void SetResearchSpellStatus(bool bEnable)
        {
            _researchSpellInfo = bEnable;
        }

        /// <summary>
        /// Resetting the accumulator makes the first countdown tick come one full second of game
        /// time after this call.
        /// </summary>
        public void SetInAncient(bool bFlag)
        {
            _inAncient = bFlag;
            _ancientDeltaTime = 0;
        }

        public int GetAncientRemainTime()
        {
            return _ancientRemainTime;
        }

        /// <summary>
        /// Notifies only when the value really changes. Update's own per-second decrements do not
        /// call this, so listeners hear from Update only when the countdown reaches zero.
        /// </summary>
        public void SetAncientRemainTime(int t)
        {
            if (_ancientRemainTime == t)
            {
                return;
            }
            _ancientRemainTime = t;
            if (_mainPlayerListener != null)
            {
                _mainPlayerListener.OnAncientRemainTimeChange(_ancientRemainTime);
            }
        }

        /// <summary>
        /// Each of these bit checks counts any non-zero result of CheckBit as set.
        /// </summary>
        public bool CanGetFirstPayGift()
        {
            return BitHelper.CheckBit(_onceStatus, 1u) != 0;
        }

        public bool CanGetGrowthFund()
        {
            return BitHelper.CheckBit(_onceStatus, 64u) != 0;
        }

        public bool HasGetFirstPayGift()
        {
            return BitHelper.CheckBit(_onceFlag, 1u) != 0;
        }

        public bool HasGetWeakFactionGift()
        {
            return BitHelper.CheckBit(_onceFlag, 32u) != 0;
        }

        public void SetUserMoney(uint userMoney)
        {
            _userMoney = userMoney;
        }

        public uint GetUserMoney()
        {
            return _userMoney;
        }

        public void SetActiveDegree(uint activeDegree)
        {
            _activeDegree = activeDegree;
        }

        public uint GetActiveDegress()
        {
            return _activeDegree;
        }

        public float GetThew()
        {
            return _thew;        
        }//体力

        /// <summary>
        /// The float is kept as is for GetThew, but the role data and property listeners receive
        /// the value truncated to an int. For example, 12.9 is stored as 12 in _roleData.thew.
        /// </summary>
        public void SetThew(float value)
        {
            _thew = value;
            UpdateProperty((int)RolePropID.THEW, (int)value);
        }

        /// <summary>
        /// The base class runs first. Then the value is copied into the matching role data field,
        /// and UpdatePropertyImpl returns the previous value through oldValue. HP and power entries
        /// also refresh the HUD, move speed resets the speed, and job credit re-derives the job
        /// level.
        /// </summary>
        public override void UpdateProperty(int prop, int value)
        {
            base.UpdateProperty(prop, value);

            // Stays 0 for RPID_EXP and for unknown ids, so the listener below receives 0 as the
            // old value in those cases.
            int oldValue = 0;

            switch (prop)
            {
                case (int)RolePropID.RPID_STR: UpdatePropertyImpl(value, ref _roleData.STR, out oldValue); break;
                case (int)RolePropID.RPID_AGI: UpdatePropertyImpl(value, ref _roleData.AGI, out oldValue); break;
                case (int)RolePropID.RPID_VIT: UpdatePropertyImpl(value, ref _roleData.VIT, out oldValue); break;
                case (int)RolePropID.RPID_SPI: UpdatePropertyImpl(value, ref _roleData.SPI, out oldValue); break;
                case (int)RolePropID.RPID_INT: UpdatePropertyImpl(value, ref _roleData.INT, out oldValue); break;
                case (int)RolePropID.RPID_MAG: UpdatePropertyImpl(value, ref _roleData.MAG, out oldValue); break;
                case (int)RolePropID.RPID_HP: UpdatePropertyImpl(value, ref _roleData.hp, out oldValue); UpdateHudHP(); break;
                case (int)RolePropID.RPID_HP_MAX: UpdatePropertyImpl(value, ref _roleData.hp_max, out oldValue); UpdateHudHP(); break;
                case (int)RolePropID.RPID_HP_REGEN: UpdatePropertyImpl(value, ref _roleData.hp_regen, out oldValue); break;
                case (int)RolePropID.RPID_MP: UpdatePropertyImpl(value, ref _roleData.mp, out oldValue); break;
                case (int)RolePropID.RPID_MP_MAX: UpdatePropertyImpl(value, ref _roleData.mp_max, out oldValue); break;
                case (int)RolePropID.RPID_MP_REGEN: UpdatePropertyImpl(value, ref _roleData.mp_regen, out oldValue); break;
                case (int)RolePropID.RPID_POWER: UpdatePropertyImpl(value, ref _roleData.power, out oldValue); UpdateHudPower(); break;
                case (int)RolePropID.RPID_POWER_MAX: UpdatePropertyImpl(value, ref _roleData.power_max, out oldValue); UpdateHudPower(); break;
                case (int)RolePropID.RPID_POWER_REGEN: UpdatePropertyImpl(value, ref _roleData.power_regen, out oldValue); break;
                case (int)RolePropID.RPID_EF: UpdatePropertyImpl(value, ref _roleData.EF, out oldValue); break;
                case (int)RolePropID.RPID_EF_MAX: UpdatePropertyImpl(value, ref _roleData.EF_max, out oldValue); break;
                case (int)RolePropID.RPID_EF_REGEN: UpdatePropertyImpl(value, ref _roleData.EF_regen, out oldValue); break;

                case (int)RolePropID.THEW: UpdatePropertyImpl(value, ref _roleData.thew, out oldValue); break;
                case (int)RolePropID.RPID_THEW_MAX: UpdatePropertyImpl(value, ref _roleData.thew_max, out oldValue); break;

                case (int)RolePropID.GENERGY: UpdatePropertyImpl(value, ref _roleData.vigour, out oldValue); break; //精力
                case (int)RolePropID.RPID_GENERGY_MAX: UpdatePropertyImpl(value, ref _roleData.vigour_max, out oldValue); break;

                case (int)RolePropID.NEIGONG: UpdatePropertyImpl(value, ref _roleData.vim, out oldValue); break; //内功
                case (int)RolePropID.RPID_NEIGONG_MAX: UpdatePropertyImpl(value, ref _roleData.vim_max, out oldValue); break;

                case (int)RolePropID.RPID_MELEE_ATTACK: UpdatePropertyImpl(value, ref _roleData.melee_attack, out oldValue); break;
                case (int)RolePropID.RPID_MAGIC_ATTACK: UpdatePropertyImpl(value, ref _roleData.magic_attack, out oldValue); break;
                case (int)RolePropID.RPID_MAGIC_CURE: UpdatePropertyImpl(value, ref _roleData.magic_cure, out oldValue); break;
                case (int)RolePropID.MAGIC_CURE_REDUCE_RATE: UpdatePropertyImpl(value, ref _roleData.magic_cure_reduce_rate, out oldValue); break;
                case (int)RolePropID.RPID_MELEE_ARMOR: UpdatePropertyImpl(value, ref _roleData.melee_armor, out oldValue); break;
                case (int)RolePropID.RPID_MAGIC_ARMOR: UpdatePropertyImpl(value, ref _roleData.magic_armor, out oldValue); break;
                case (int)RolePropID.RPID_MELEE_ATTACK_HIT_VALUE: UpdatePropertyImpl(value, ref _roleData.melee_attack_hit_value, out oldValue); break;
                case (int)RolePropID.RPID_MAGIC_ATTACK_HIT_VALUE: UpdatePropertyImpl(value, ref _roleData.magic_attack_hit_value, out oldValue); break;
                case (int)RolePropID.RPID_DODGE_VALUE: UpdatePropertyImpl(value, ref _roleData.dodge_value, out oldValue); break;
                case (int)RolePropID.RPID_MELEE_CRITICAL_VALUE: UpdatePropertyImpl(value, ref _roleData.melee_critical_value, out oldValue); break;
                case (int)RolePropID.RPID_MAGIC_CRITICAL_VALUE: UpdatePropertyImpl(value, ref _roleData.magic_critical_value, out oldValue); break;
                case (int)RolePropID.RPID_CRITICAL_REDUCE_VALUE: UpdatePropertyImpl(value, ref _roleData.critical_reduce_value, out oldValue); break;
                case (int)RolePropID.RPID_CRITICAL_DAMAGE_VALUE: UpdatePropertyImpl(value, ref _roleData.critical_damage_value, out oldValue); break;
                case (int)RolePropID.RPID_CRITICAL_DAMAGE_REDUCR_VALUE: UpdatePropertyImpl(value, ref _roleData.critical_damage_reduce_value, out oldValue); break;
                case (int)RolePropID.RPID_CHALLENGE_VALUE: UpdatePropertyImpl(value, ref _roleData.challenge_value, out oldValue); break;
                // Unlike SetRoleData, which scales by 0.001, this path scales the new speed by
                // HUD_ORIGINAL_SCALE.
                case (int)RolePropID.RPID_MOVE_SPEED: UpdatePropertyImpl(value, ref _roleData.move_speed, out oldValue); SetSpeed((float)value * HUD_ORIGINAL_SCALE); break;
                case (int)RolePropID.RPID_ATTACK_FREQUENCY: UpdatePropertyImpl(value, ref _roleData.attack_frequency, out oldValue); break;

                case (int)RolePropID.RPID_LEVEL: UpdatePropertyImpl(value, ref _roleData.level, out oldValue); break;
                case (int)RolePropID.RPID_INJURY_VALUE: UpdatePropertyImpl(value, ref _roleData.injury_value, out oldValue); break;
                case (int)RolePropID.RPID_JUSTICE_VALUE: UpdatePropertyImpl(value, ref _roleData.justice_value, out oldValue); break;
                case (int)RolePropID.RPID_PRE_JUSTICE_VALUE: UpdatePropertyImpl(value, ref _roleData.pre_justice_value, out oldValue); break;
                // Experience is a long and goes through SetExp instead. Here the id is only
                // logged.
                case (int)RolePropID.RPID_EXP: Module.Log.Error("MainPlayer.UpdateProperty exp:" + prop); break;
                case (int)RolePropID.RPID_FAME: UpdatePropertyImpl(value, ref _roleData.fame, out oldValue); break;
                case (int)RolePropID.RPID_SOCIAL: UpdatePropertyImpl(value, ref _roleData.social, out oldValue); break;
                case (int)RolePropID.RPID_LUCKY: UpdatePropertyImpl(value, ref _roleData.lucky, out oldValue); break;
                case (int)RolePropID.RPID_MONEY: UpdatePropertyImpl(value, ref _roleData.money, out oldValue); break;
                case (int)RolePropID.RPID_SMONEY: UpdatePropertyImpl(value, ref _roleData.smoney, out oldValue); break;
                case (int)RolePropID.RPID_CONTRIBUTION: UpdatePropertyImpl(value, ref _roleData.contribution, out oldValue); break;
                case (int)RolePropID.RPID_CRIME_VALUE: UpdatePropertyImpl(value, ref _roleData.crime_value, out oldValue); break;
                case (int)RolePropID.RPID_BINDING_MONEY: UpdatePropertyImpl(value, ref _roleData.bind_money, out oldValue); break;
                case (int)RolePropID.RPID_BINDING_SMONEY: UpdatePropertyImpl(value, ref _roleData.bind_smoney, out oldValue); break;
                case (int)RolePropID.RPID_FACTION_CONTRIBUTION_VALUE: UpdatePropertyImpl(value, ref _roleData.faction_contribution_value, out oldValue); break;
                case (int)RolePropID.RPID_FACTION_CREDIT_VALUE: UpdatePropertyImpl(value, ref _roleData.faction_credit_value, out oldValue); break;
                case (int)RolePropID.RPID_LADDER_CREDIT: UpdatePropertyImpl(value, ref _roleData.ladder_credit, out oldValue); break;

                // The job level depends on job_credit, so it is looked up again whenever that
                // value changes.
                case (int)RolePropID.RPID_JOB_CREDIT: UpdatePropertyImpl(value, ref _roleData.job_credit, out oldValue); InitJobLevel(); break;
                case (int)RolePropID.RPID_JOB_CONTRIBUTION: UpdatePropertyImpl(value, ref _roleData.job_contribution, out oldValue); break;

                case (int)RolePropID.RPID_LOGIN_DAY_COUNT: UpdatePropertyImpl(value, ref _roleData.login_day_count, out oldValue); break;

                default: Module.Log.Error("MainPlayer.UpdateProperty unhandle:" + prop); break;
            }

            // The listener is called for every id, including the two that were only logged.
            if (_propListener != null)
            {
                _propListener.OnPropertyChange(_AoIID, this, prop, oldValue);
            }
        }

        public bool CanMove()
        {
            return _canMove;
        }

        /// <summary>
        /// The can-move state is re-checked after the base class applies the new status.
        /// </summary>
        override public void SetLogicStatus(uint showFlag)
        {
            base.SetLogicStatus(showFlag);
            RefreshCanMove();
        }

        override protected void OnLogicStatusChange(uint oldStatus, uint newStatus)
        {
            base.OnLogicStatusChange(oldStatus, newStatus);
            RefreshCanMove();
        }

        /// <summary>
        /// The timeout is taken from a per-job table indexed by GetJob(). Movement stays locked
        /// until Update counts the timeout below zero.
        /// </summary>
        public void SetLogicForbidMove()
        {
            _canMoveTimeout = Data.GlobalValueData.ATTACK_FORBIT_MOVE_TIME[GetJob()];
            RefreshCanMove();
        }
        
        /// <summary>
        /// Movement is allowed only when no forbid-move status is set, no timeout is pending and
        /// the map is not loading. For example, with a timeout of 0.3 the result is false, and it
        /// turns true once Update drives the timeout below zero and the other two checks are clear.
        /// </summary>
        public void RefreshCanMove()
        {
            bool canMove = true;
            if (IsForbidMove())
            {
                canMove = false;
            }
            if (_canMoveTimeout > 0f)
            {
                canMove = false;
            }
            if (WorldSingleton<MapManager>.Instance().IsLoading())
            {
                canMove = false;
            }
            // An unchanged result returns here, so OnCanMoveChange fires only on transitions.
            if (canMove == _canMove)
            {
                return;
            }
            _canMove = canMove;
            if (_moveMainPlayerListener != null)
            {
                _moveMainPlayerListener.OnCanMoveChange(_canMove);
            }
        }
        override protected void Update()
        {
            base.Update();

            float dt = _gameTime.deltaTime;

            // Subtracting 1 instead of zeroing keeps the remainder, and at most one second is
            // added per frame. For example, a 2.5-second frame adds 1, and the next frame adds
            // another 1 from the carried 1.5.
            _onlineTimeDeltaTime += dt;
            if (_onlineTimeDeltaTime >= 1.0f)
            {
                _todayOnlineTime += 1;
                _onlineTimeDeltaTime -= 1.0f;
            }


            // When the delay crosses below zero, the code tries to restore the requested heading.
            // If the way is still blocked, the delay is re-armed, so the restore is retried
            // periodically until it succeeds or a stop sets the delay to -1.
            if (_resetDirDelay > 0f)
            {
                _resetDirDelay -= _gameTime.deltaTime;
                if (_resetDirDelay < 0f)
                {
                    if (!CheckSetDirBack())
                    {
                        _resetDirDelay = Data.GlobalValueData.RESET_MOVE_DIR_TIME;
                    }
                }
            }

            // RefreshCanMove runs only on the frame the timeout crosses below zero, so movement is
            // re-enabled once.
            if (_canMoveTimeout > 0f)
            {
                _canMoveTimeout -= Time.deltaTime;
                if (_canMoveTimeout < 0f)
                {
                    RefreshCanMove();
                }
            }

            // Decrements once per accumulated second and notifies only when the countdown hits
            // zero. Intermediate values are read through GetAncientRemainTime.
            if (_inAncient)
            {
                _ancientDeltaTime += dt;
                if (_ancientDeltaTime >= 1.0f)
                {
                    _ancientDeltaTime -= 1.0f;
                    if (_ancientRemainTime > 0)
                    {
                        _ancientRemainTime -= 1;
                        if (_ancientRemainTime <= 0)
                        {
                            _ancientRemainTime = 0;
                            if (_mainPlayerListener != null)
                            {
                                _mainPlayerListener.OnAncientRemainTimeChange(0);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Probes along opDir with searchTime 10, which is ten times the normal per-frame step, so
        /// the original heading must be clear over a longer reach before it is restored. On success
        /// it switches the move direction back to opDir and reports the old and new directions. It
        /// does not move the position.
        /// </summary>
        bool CheckSetDirBack()
        {
            MathLib.GetDirection3DFromYaw(_moveData.location.opDir, ref _directionTemp);
            _directionTemp.Normalize();
            float x, z;
            float dt = _gameTime.deltaTime;
            // For example, at speed 5 and dt 0.02 the probe tests a point 1.0 unit ahead, while
            // the ordinary step in UpdateMoveByDir tests 0.1.
            if(CalcMoveByDirection(10f, dt, ref _directionTemp, out x, out z))
            {
                float old = _moveData.location.dir;
                SetMoveByDir(_moveData.location.opDir, true);
                if (_moveMainPlayerListener != null)
                {
                    _moveMainPlayerListener.OnMoveDirChangeOnBlock(old, _moveData.location.opDir);
                }
                return true;
            }
            return false;
        }

        public override int GetCurMP()
        {
            return _roleData.mp;
        }

        public override int GetMaxMP()
        {
            return _roleData.mp_max;
        }

        public override int GetCurThew()
        {
            return _roleData.thew;
        }

        public override int GetMaxThew()
        {
            return _roleData.thew_max;
        }

        public override ushort GetSex()
        {
            return _roleData.sex;
        }

        public override string GetName()
        {
            return _roleData.name;
        }

        public override ulong GetRoleID()
        {
            return _roleData.id;
        }

        public override void SetRoleID(ulong id)
        {
            _roleData.id = id;
        }

        public override int GetCurHP()
        {
            return _roleData.hp;
        }

        public override int GetMaxHP()
        {
            return _roleData.hp_max;
        }

        public override int GetCurPower()
        {
            return _roleData.power;
        }

        public override int GetMaxPower()
        {
            return _roleData.power_max;
        }

        /// <summary>
        /// The level is narrowed to ushort here, while the role data keeps its own type.
        /// </summary>
        public override ushort GetLevel()
        {
            return (ushort)_roleData.level;
        }

        public TELNERIO.Common.RoleDef.RoleData GetRoleData()
        {
            return _roleData;
        }

        public override ushort GetJob()
        {
            return _roleData.job;
        }

        /// <summary>
        /// Equal values return early, so OnJobLevelChange fires only on real changes.
        /// </summary>
        public void SetJobLevel(ushort value)
        {
            if (_jobLevel == value)
            {
                return;
            }
            _jobLevel = value;
            if (_mainPlayerListener != null)
            {
                _mainPlayerListener.OnJobLevelChange(_jobLevel);
            }
        }

        public ushort GetJobLevel()
        {
            return _jobLevel;
        }

        /// <summary>
        /// The lookup uses the job and GetJobFame(), which reads job_credit. Both SetRoleData and
        /// the job credit property update call this.
        /// </summary>
        void InitJobLevel()
        {
            ushort jobLevel = Data.JobLevelData.Instance().GetJobLevelByFame(GetJob(), GetJobFame());
            SetJobLevel(jobLevel);
        }

        /// <summary>
        /// Reports the difference instead of the new total. For example, going from 1000 to 1250
        /// reports 250, a decrease reports a negative delta, and an equal value reports nothing.
        /// </summary>
        public void SetExp(long exp)
        {
            if (_roleData.exp == exp)
            {
                return;
            }
            long deltaExp = exp - _roleData.exp;
            _roleData.exp = exp;
            if(_propListener != null)
            {
                _propListener.OnExpChange(_AoIID, this, deltaExp);
            }
        }

        /// <summary>
        /// Stored directly in the role data map_id, so SetRoleData overwrites it with whatever the
        /// new record holds.
        /// </summary>
        public ushort lastNormalMapID
        {
            set
            {
                _roleData.map_id = value;
            }
            get
            {
                return _roleData.map_id;
            }
        }

        public override int GetCombatRelation()
        {
            return (int)CombatRelation.PLAYERS;
        }

        /// <summary>
        /// When the headroom test passes, this returns the sum of money and bound money cast to
        /// uint. Otherwise it returns the fixed fallback value.
        /// </summary>
        public uint GetTotalMoney()
        {
            if (68719476735L - GetMoney() >= GetBindingMoney())
            {
                return (uint)(GetMoney() + GetBindingMoney());
            }
            return 268435455u;
        }

        public string GetTotalMoneyText()
        {
            return TextParser.FormatMoney(GetTotalMoney());
        }

        public int GetMoney()
        {
            return _roleData.money;
        }
        
        public string GetMoneyText()
        {
            return TextParser.FormatMoney(_roleData.money);
        }

        public int GetBindingMoney()
        {
            return _roleData.bind_money;
        }

        /// <summary>
        /// Reads job_credit, which is the same field InitJobLevel passes to the job-level lookup.
        /// </summary>
        public int GetJobFame()
        {
            return _roleData.job_credit;
        }

        /// <summary>
        /// Reads job_contribution, not job_credit.
        /// </summary>
        public int GetJobCredit()
        {
            return _roleData.job_contribution;
        }

        /// <summary>
        /// A saturating sum. Subtracting an int from uint.MaxValue is done in long arithmetic, so
        /// the headroom test cannot wrap, and any sum beyond uint.MaxValue returns uint.MaxValue.
        /// </summary>
        public uint GetTotalSMoney()
        {
            if (uint.MaxValue - GetSMoney() >= GetBindingSMoney())
            {                
                return (uint)(GetSMoney() + GetBindingSMoney());
            }
            return uint.MaxValue;
        }

        public int GetSMoney()
        {
            return _roleData.smoney;
        }

        public int GetBindingSMoney()
        {
            return _roleData.bind_smoney;
        }

        public string GetBindingSMoneyText()
        {
            return TextParser.FormatMoney(_roleData.bind_smoney);
        }

        public bool AltToNotBindingMoney()
        {
            return BitHelper.CheckBit(_onceStatus, 4u) == 0;
        }

        /// <summary>
        /// The nav agent is set up only after the entity has loaded, so it attaches to the loaded
        /// GameObject and reads its scale.
        /// </summary>
        override public void OnEntityLoadComplete(Entity entityNode)
        {
            base.OnEntityLoadComplete(entityNode);
            InitNavMeshAgent();
        }

        override protected void OnFirstLoadComplete()
        {
            base.OnFirstLoadComplete();
            AddAttachmentFX(false, "SELF:", Data.GlobalStringData.FX_MAINPLAYER_FOOT, false, 1.0f);
        }

        /// <summary>
        /// Each newly loaded component gets the trans look again, so parts that arrive late match
        /// the rest of the model.
        /// </summary>
        override public void OnComponentLoadComplete(EntityComponent component)
        {
            base.OnComponentLoadComplete(component);
            if (_transLook)
            {
                SetTransLook(true);
            }
        }

        /// <summary>
        /// Reuses an existing agent or adds one, then configures it with zero acceleration and
        /// angular speed and with rotation updates off. Movement itself is driven by the direction
        /// and target code, and the agent is only pointed at the current position.
        /// </summary>
        public void InitNavMeshAgent()
        {
            if (_navMeshAgent == null)
            {
                _navMeshAgent = gameObject.GetComponent<NavMeshAgent>();
                if (_navMeshAgent == null)
                {
                    _navMeshAgent = gameObject.AddComponent<NavMeshAgent>();
                }
            }
            if (_navMeshAgent != null)
            {
                _navMeshAgent.autoRepath = false;
                _navMeshAgent.autoBraking = true;
                _navMeshAgent.stoppingDistance = 1f;
                _navMeshAgent.radius = 0f;

                _navMeshAgent.speed = GetSpeed();
                // This offsets the object's scale. For example, with a localScale.x of 2 the agent
                // height becomes 1.
                _navMeshAgent.height = 2f / gameObject.transform.localScale.x;
                _navMeshAgent.baseOffset = 0;
                _navMeshAgent.acceleration = 0f;
                _navMeshAgent.angularSpeed = 0f;
                _navMeshAgent.updatePosition = true;
                _navMeshAgent.updateRotation = false;
                _navMeshAgent.walkableMask = WorldSingleton<MapManager>.Instance().GetWalkableMask();

                float height = 0;
                // The agent's first destination is the current ground point, with the height taken
                // from the map at the stored X and Z.
                WorldSingleton<MapManager>.Instance().GetHeight(_moveData.location.pos.x, _moveData.location.pos.z, out height,true);
                _targetPosTemp.Set(_moveData.location.pos.x, height, _moveData.location.pos.z);
                bool flag = _navMeshAgent.SetDestination(_targetPosTemp);

                // Switching the agent off and on again re-adds it to the NavMesh at its current
                // position, so the next SetDestination has a chance to succeed.
                if(!flag)
                {
                    _navMeshAgent.enabled = false;
                    _navMeshAgent.enabled = true;
                }
            } 
        }

        /// <summary>
        /// First probes straight ahead at the normal step. If that point is not walkable, the bump
        /// search tries side headings, moves there, turns by the found angle, arms the restore
        /// timer and notifies the listener. If both fail, the player is stopped after the position
        /// update and a block is reported.
        /// </summary>
        override protected void UpdateMoveByDir(float dt)
        {            
            float mvSpeed = GetSpeed();
            MathLib.GetDirection3DFromYaw(_moveData.location.dir, ref _directionTemp);
            _directionTemp.Normalize();
            float x,z;
            bool block = false;
            if (CalcMoveByDirection(1.0f, dt, ref _directionTemp, out x, out z))
            {
                block = true;                
                _moveData.location.pos.Set(x, 0.1f, z);
            }
            else
            {
                float degree = 0f;               
                if(BumpSearchDirection(dt,out degree, out x, out z))
                {
                    block = true;
                    _moveData.location.pos.Set(x, 0.1f, z);


                    // The bump angle is in degrees and is converted before it is added to the
                    // radian heading. For example, -25 degrees subtracts about 0.436 radians.
                    float toDir = _moveData.location.dir + Mathf.Deg2Rad * degree;
                    float old = _moveData.location.dir;
                    SetMoveByDir(toDir, true);
                    _resetDirDelay = Data.GlobalValueData.RESET_MOVE_DIR_TIME;

                    if (_moveMainPlayerListener != null)
                    {
                        _moveMainPlayerListener.OnMoveDirChangeOnBlock(old, toDir);
                    }
                }
            }
            // The position update also runs on the blocked path, before the stop that follows.
            UpdatePosition(dt, false);
            if (!block)
            {
                SetMoveDirBlock();
            }
        }

        /// <summary>
        /// Probes -25, +25, -50, +50, -75 and +75 degrees around the current heading, and the first
        /// walkable one wins with its angle reported in degrees. If none is walkable, it returns
        /// false with angle left at 75 and x and z at zero.
        /// </summary>
        bool BumpSearchDirection(float dt, out float angle, out float x, out float z)
        {
            x = z = 0;
            angle = 0;
            MathLib.GetDirection3DFromYaw(_moveData.location.dir,ref _directionTemp);
            _directionTemp.Normalize();
            // Side probes use the same one-step reach as the straight-ahead probe in
            // UpdateMoveByDir.
            float searchTime = 1.0f;
            for (float searchAngle = BUMP_SEARCH_ANGLE; searchAngle < BUMP_SEARCH_MAXANGLE; searchAngle += BUMP_SEARCH_ANGLE)
            {
                angle = -searchAngle;
                Quaternion q = Quaternion.Euler(0f, angle, 0f);
                Vector3 direction = q * _directionTemp;
                direction.Normalize();

                if (CalcMoveByDirection(searchTime,dt,ref direction,out x,out z))
                {
                    return true;
                }
                angle = searchAngle;
                q = Quaternion.Euler(0f, angle, 0f);
                direction = q * _directionTemp;
                direction.Normalize();

                if (CalcMoveByDirection(searchTime, dt, ref direction,out x,out z))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The candidate point is pos + direction * GetSpeed() * searchTime * dt, on X and Z only,
        /// and only that endpoint is tested for walkability. For example, speed 4, searchTime 1 and
        /// dt 0.05 test a point 0.2 units away. x and z stay zero when the point is not walkable.
        /// </summary>
        bool CalcMoveByDirection(float searchTime, float dt, ref Vector3 direction, out float x, out float z)
        {
            x = z = 0f;
            float speed = GetSpeed() * searchTime;
            float distance = speed * dt;
            float toX = _moveData.location.pos.x + direction.x * distance;
            float toZ = _moveData.location.pos.z + direction.z * distance;
            bool walkable = WorldSingleton<MapManager>.Instance().IsWalkable(toX, toZ);
            if (walkable)
            {
                x = toX;
                z = toZ;
            }
            return walkable;
        }

        /// <summary>
        /// Steps along the current heading, which is not recomputed toward targetPos, and clamps
        /// the step to the remaining distance. For example, with 0.3 remaining, speed 5 and dt 0.1,
        /// the 0.5 step is cut to 0.3 and arrival fires. No walkability test is made on this path.
        /// </summary>
        override protected void UpdateMoveByTarget(float dt)
        {
            float mvSpeed = GetSpeed();
            // A remaining distance that is already zero arrives immediately, without moving or
            // updating the position.
            if (_moveData.distance <= float.Epsilon)
            {
                SetMoveToArrive();
                return;
            }
            MathLib.GetDirection3DFromYaw(_moveData.location.dir, ref _directionTemp);
            _directionTemp.Normalize();
            float mvDistance = mvSpeed * dt;
            bool arrive = false;
            if (mvDistance >= _moveData.distance)
            {
                arrive = true;
                mvDistance = _moveData.distance;
            }
            float x = _moveData.location.pos.x + _directionTemp.x * mvDistance;
            float z = _moveData.location.pos.z + _directionTemp.z * mvDistance;
            _moveData.location.pos.x = x;
            _moveData.location.pos.z = z;

            _moveData.distance -= mvDistance;

            UpdatePosition(dt, false);
            if (arrive)
            {
                SetMoveToArrive();
            }
        }

        /// <summary>
        /// When skipNavAgent is set, the agent is disabled; otherwise it is re-enabled. While it is
        /// enabled and isNavValid holds, its destination is reset to the transform position each
        /// update, so it stays with the character.
        /// </summary>
        override protected void UpdatePosition(float dt, bool skipNavAgent = false)
        {
            base.UpdatePosition(dt, skipNavAgent);

            if (_navMeshAgent != null)
            {
                if (skipNavAgent)
                {
                    _navMeshAgent.enabled = false;
                }


                else if (!_navMeshAgent.enabled)
                {
                    _navMeshAgent.enabled = true;
                }
            }

            if (_navMeshAgent != null && _navMeshAgent.enabled && isNavValid)
            {
                bool flag = _navMeshAgent.SetDestination(gameObject.transform.position);
                if (!flag)
                {
                    _navMeshAgent.enabled = false;
                    _navMeshAgent.enabled = true;
                }
            }

        }

        /// <summary>
        /// Tests the agent by setting its destination to its own position, and stores the result in
        /// isNavValid, which gates UpdatePosition. A failure toggles the agent to re-add it, but
        /// false is still returned for this call.
        /// </summary>
        public bool IsValidNavAgent()
        {
            if (_navMeshAgent != null && _navMeshAgent.enabled)
            {
                bool flag = _navMeshAgent.SetDestination(gameObject.transform.position);
                if (!flag)
                {
                    _navMeshAgent.enabled = false;
                    _navMeshAgent.enabled = true;
                }
                isNavValid = flag;
                return flag;
            }
            isNavValid = false;
            return false;
        }

        public void DisableNavAgent()
        {
            if (_navMeshAgent != null)
            {
                _navMeshAgent.enabled = false;
            }
        }

        public void EnableNavAgent()
        {
            if (_navMeshAgent != null)
            {
                _navMeshAgent.enabled = true;
            }
        }

        /// <summary>
        /// Stopping also cancels any pending restore of the heading.
        /// </summary>
        override public void SetMoveByStop()
        {
            base.SetMoveByStop();
            _resetDirDelay = -1f;
        }

        /// <summary>
        /// Stops and reports a block. The body is the same as SetMoveToBlock, and this is the
        /// version UpdateMoveByDir calls.
        /// </summary>
        protected void SetMoveDirBlock()
        {
            SetMoveByStop();
            if (_moveMainPlayerListener != null)
            {
                _moveMainPlayerListener.OnMoveDirBlock();
            }
        }

        /// <summary>
        /// Returns false when there is no agent or it is disabled. Otherwise the computed path is
        /// written into rootpath.
        /// </summary>
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath rootpath)
        {
            if (_navMeshAgent == null || !_navMeshAgent.enabled)
            {
                return false;
            }
            return _navMeshAgent.CalculatePath(targetPosition, rootpath);
        }

        /// <summary>
        /// Snaps X and Z exactly onto the target before stopping, which removes any leftover from
        /// the stepwise movement.
        /// </summary>
        protected void SetMoveToArrive()
        {
            _moveData.location.pos.x = _moveData.targetPos.x;
            _moveData.location.pos.z = _moveData.targetPos.z;
            SetMoveByStop();
            if (_moveMainPlayerListener != null)
            {
                _moveMainPlayerListener.OnMoveToArrive();
            }
        }

        protected void SetMoveToBlock()
        {
            SetMoveByStop();
            if (_moveMainPlayerListener != null)
            {
                _moveMainPlayerListener.OnMoveDirBlock();
            }
        }

        override protected void UpdateAutoFaceToTarget(float dt)
        {
            SetFaceToTarget(GetAutoFaceToTarget(), false);
        }

        override protected void UpdateHudComponentFlagImpl()
        {
            UpdateHudNameFlag();
            UpdateHudHPFlag();
            UpdateHudGuildFlag();
            UpdateHudFactionFlag();
            UpdateHudTitleFlag();
        }

        /// <summary>
        /// Always notifies, passing the same value as both old and new. SetCombatValue, by
        /// contrast, skips equal values and passes the real previous value.
        /// </summary>
        public void InitCombatValue(int value)
        {
            _combatValue = value;
            if (_propListener != null)
            {
                _propListener.OnCombatValueChange(_AoIID, this, _combatValue, _combatValue);
            }
        }

        public void SetCombatValue(int value)
        {
            if (_combatValue == value)
            {
                return;
            }
            int oldValue = _combatValue;
            _combatValue = value;
            if (_propListener != null)
            {
                _propListener.OnCombatValueChange(_AoIID, this, oldValue, _combatValue);
            }
        }

        public override int GetCombatValue()
        {
            return _combatValue;
        }

        public override int GetHudNameColorIndex()
        {
            int nameColorIndex;

            if (IsFirstAttack())
            {
                nameColorIndex = 5;
            }
            else
            {
                nameColorIndex = 0;
            }
            return nameColorIndex;
        }        

        /// <summary>
        /// HP bar visibility follows the manager's global HUD setting for the HP bit.
        /// </summary>
        override protected void UpdateHudHPFlag()
        {
            bool flag = WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(AoIObjectManager.HUD_FLAG_BIT_HP);
            SetHudComponentFlag(HUDCOMPONENT_HP, flag);
        }

        /// <summary>
        /// Becoming visible again triggers a full avatar rebuild.
        /// </summary>
        override protected void OnFXVisibleChange(bool visible)
        {
            base.OnFXVisibleChange(visible);
            if (visible)
            {
                RecreateAvatar();
            }
        }       

        /// <summary>
        /// Rebuilds the appearance from the raw avatar list. Parts covered by the dress take the
        /// dress slot's id when the dress is shown and owned, and ids of 0 or uint.MaxValue are
        /// skipped. Wings, gems, buff effects and, when riding, the mount are then re-added.
        /// </summary>
        public override void RecreateAvatar()
        {
            InitRawAvatar();

            _dressVisible = IsShowDress() && HasDress();
            uint avatarId = 0;
            for (int i = 0; i < TELNERIO.Common.ItemDef.EquipSlotType.SLOT_COUNT; i++)
            {
                avatarId = _avatarList[i];
                if (AvatarHelper.IsDressPart(i))
                {
                    // For example, when the dress is visible and slot i is a dress part, slot i is
                    // drawn with _avatarList[SLOT_DRESS] instead of its own entry.
                    avatarId = (_dressVisible ? _avatarList[TELNERIO.Common.ItemDef.EquipSlotType.SLOT_DRESS] : _avatarList[i]);
                }
                if (avatarId == 0||avatarId == uint.MaxValue)
                {
                    continue;
                }
                AvatarHelper.ChangeAvatar(_entity, i, avatarId, GetSex(), GetJob());
            }
            UpdateWingAvatar();
            UpdateGemDisplay();
            AddAllBuffDisplay();
            if (IsRide())
            {
                CreateRidable();
            }
        }
    }
}
