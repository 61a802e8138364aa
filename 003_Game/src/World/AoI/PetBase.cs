/*
 * Drives a pet that belongs to a player: Assign binds it to its owner, loads its template and
 * display data, places it next to the owner and copies the owner's visibility settings.
 * UpdateNoCombat then runs each tick as a three-state machine (idle, follow, walk) keyed on the
 * gap between pet and owner. If the owner gets too far away, the pet is placed back beside the
 * owner. HUD overrides show the pet's name and the owner's guild in the owner's name colour and
 * hide HP and faction. Subclasses supply the ID mapping, owner lookup, guild text and the three
 * follow distances.
 */
using System;
using Ark;
using TELNERIO.Common.Define;
using UnityEngine;

namespace World.AoI
{
    public abstract class PetBase : Unit
    {
        protected enum PetStatus
        {
            PS_INVALID,
            PS_IDLE,
            PS_FOLLOW,
            PS_WALK,
        }

        /// <summary>
        /// Number of random points GetRandomPosByRadius tries before it falls back to the centre
        /// position.
        /// </summary>
        private const int RAND_RETRY_COUNT = 10;
        /// <summary>
        /// Width of the random part of the idle wait, added on top of a fixed five-second base in
        /// RandomPetIdleTime.
        /// </summary>
        private const float DELAY_WAIT_MAX_TIME = 5.0f;
        protected Data.PetTemplate _petTemplate = null;
        protected Data.PetDisplay _petDisplay = null;
        protected string _petName;
        protected ushort _petTemplateID = 0;

        /// <summary>
        /// Current state for UpdateNoCombat. It stays PS_INVALID, which the switch ignores, until
        /// Assign sets PS_IDLE.
        /// </summary>
        private PetStatus _curStatus = PetStatus.PS_INVALID;
        /// <summary>
        /// Gate for UpdateNoCombat: each tick lowers it by diff, and the state logic runs only once
        /// it is zero or below.
        /// </summary>
        private float _updateNoCombatDelay = 0.0f;
        /// <summary>
        /// Countdown before an idle pet may roll for a wander. RandomPetIdleTime sets it and
        /// UpdateNoCombat lowers it.
        /// </summary>
        private float _delayWaitTimer = 0f;

        /// <summary>
        /// Scratch buffers shared by every pet instance. Each call to GetRandomPosByRadius that
        /// uses one overwrites its x and z, so the values are read straight after that call.
        /// </summary>
        private static Vector3 TEMP_RELOCATE_POS = Vector3.one;
        private static Vector3 TEMP_RANDPOS = Vector3.one;
        protected override void Awake()
        {
            base.Awake();

            SetAoIObjectType(6);
        }

        /// <summary>
        /// Can be called again on a live pet. The model is reloaded only when template_id changes,
        /// but scale, position, speed, name, visibility and state are reapplied on every call.
        /// </summary>
        public void Assign(UInt64 owner_id, UInt16 template_id, String pet_name)
        {
            // A pet that had left the AoI re-enters it here, before any lookup. If a later check
            // fails and returns, the pet stays entered.
            if (true == IsLeaveAoI())
            {
                EnterAoI();
            }

            // Template, display, owner and player-type checks each log and return early, leaving
            // the pet's previous data and position unchanged.
            Data.PetTemplate template = Data.PetTemplateData.Instance().GetPetTemplate(template_id, 0);
            if (null == template)
            {
                Module.Log.Error("PetBase.Assign can't find pet template:" + template_id);
                return;
            }

            Data.PetDisplay pet_display = Data.PetDisplayData.Instance().GetPetDisplay(template_id, 0);
            if (null == pet_display)
            {
                Module.Log.Error("PetBase.Assign can't find the pet display:" + template_id);
                return;
            }

            AoIObject owner = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(owner_id);
            if(null == owner)
            {
                Module.Log.Error("PetBase.Assign can't find the owner:" + owner_id);
                return;
            }

            if(!owner.IsPlayer())
            {
                Module.Log.Error("PetBase.Assign owner not a player:" + owner_id);
                return;
            }

			// Only a new template drops the current entity components and loads the new model.
			// Template and display are stored only here, so a repeat call with the same ID keeps
			// the cached ones.
			if(_petTemplateID != template_id)
			{
				_petTemplateID = template_id;
                _petTemplate = template;
                _petDisplay = pet_display;

                if (null != _entity)
				{
					// Clearing the load flag before removing components marks the model as not
					// ready until the new load completes.
					_loadComplete = false;
					_entity.RemoveAllComponents ();
				}

                //load
                if (true == IsShowUnitModel())
                {
                    _entity.Load(_petDisplay.PetModel_male, 0);
                    AddShadowFX();
                }
            }

			this.SetScale(_petDisplay.PetModelScale);
			
            // Places the pet at a random walkable point 1 unit from the owner, then matches the
            // owner's speed.
            Relocate(owner);
            SetSpeed(owner.GetSpeed());
            SetLogicStatus ( 0);

            if (_petDisplay.TopInfoHeight != 0)
            {
                UpdateHudHeight(_petDisplay.TopInfoHeight);
            }

            // The subclass derives the pet's own AoI ID from the owner's ID.
            SetAoIID(GetAoIIDByOwnerAoIID(owner_id));
            string name = "";
            // A null or empty pet_name falls back to the template's default name.
            if (String.IsNullOrEmpty(pet_name))
            {
                name = _petTemplate.PetName;
            }
            else
            {
                name = pet_name;
            }
            SetPetName(name);
            // The pet copies the owner's model, cut-scene and HUD visibility at creation. The
            // owner was already checked to be a player, so this cast is expected to succeed.
            Player player = owner as Player;
            if (null != player)
            {
                UpdateVisibleOnCreate(player);

                if (player.GetShowUnitModel())
                {
                    ShowUnitModel(true);
                }
                else
                {
                    ShowUnitModel(false);
                }

                if (player.GetShowUnitModelByCutScene() == false)
                {
                    ShowUnitModelByCutScene(false);
                }
                else
                {
                    ShowUnitModelByCutScene(true);
                }

                if (player.GetHudVisibleByCutScene())
                {
                    SetHudVisibleByCutScene(true);
                }
                else
                {
                    SetHudVisibleByCutScene(false);
                }
            }

            
            UpdateHudComponentFlag();
            UpdateHudAllInfo();

            // A fresh pet starts idle with a random wait of 5 to 10 seconds before it may wander.
            SetPetStatus(PetStatus.PS_IDLE);
            RandomPetIdleTime();
            return;
        }

        /// <summary>
        /// Pets carry no stats. HP, power and level all report zero.
        /// </summary>
        public override int GetMaxHP()
        {
            return 0;
        }

        public override int GetCurHP()
        {
            return 0;
        }

        public override int GetMaxPower()
        {
            return 0;
        }
        public override int GetCurPower()
        {
            return 0;
        }

        public override UInt16 GetLevel()
        {
            return 0;
        }

        public override void UpdateHudFaction()
        {

        }

        public override void UpdateHudTitle()
        {
        }

        public override int GetCombatRelation()
        {
            return 1;
        }

        /// <summary>
        /// Skipped entirely while the HUD is hidden. Each flag method below also checks this
        /// itself, so it can be called on its own.
        /// </summary>
        protected override void UpdateHudComponentFlagImpl()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            UpdateHudNameFlag();
            UpdateHudHPFlag();
            UpdateHudGuildFlag();
            UpdateHudFactionFlag();
            UpdateHudTitleFlag();
        }

        protected override void UpdateHudNameFlag()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            bool visible_name = true;
            // The name flag follows the manager-wide HUD setting queried with 4u.
            // UpdateHudGuildFlag queries the same setting, so name and guild show or hide
            // together.
            if (!WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(4u))
            {
                visible_name = false;
            }

            SetHudComponentFlag(1u, visible_name);
        }

        protected override void UpdateHudHPFlag()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            // HP and faction components are always turned off for pets.
            SetHudComponentFlag(24u, false);
        }

        protected override void UpdateHudFactionFlag()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            SetHudComponentFlag(2u, false);
        }

        private void SetPetStatus(PetStatus status)
        {
            _curStatus = status;
        }

        /// <summary>
        /// 5 + 5 × Random.Range(0,1), so the wait falls between 5 and 10 seconds. For example, a
        /// roll of 0.4 gives 7 seconds.
        /// </summary>
        private void RandomPetIdleTime()
        {
            const float DELAY_WAIT_BASE_TIME = 5.0f;
            _delayWaitTimer = DELAY_WAIT_BASE_TIME + DELAY_WAIT_MAX_TIME * UnityEngine.Random.Range(0.0f, 1.0f);
        }

        /// <summary>
        /// Returns false only for a null element. When no walkable point is found, the pet lands on
        /// the element's own x/z instead.
        /// </summary>
        public bool Relocate(AoIObject map_element)
        {
            if (null == map_element)
            {
                return false;
            }
            Vector3 pos = map_element.GetLocationEx().pos;
            // Radius and min_radius are both 1, so the random distance is always exactly 1 and
            // only the angle varies.
            GetRandomPosByRadius(ref pos, 1.0f, ref TEMP_RELOCATE_POS, RAND_RETRY_COUNT, false, 1.0f);

            MoveData move_data = new MoveData();
            move_data.move_op = 0;
            move_data.location = new Location();
            move_data.location.pos = new Vector2D();
            // The world x/z plane maps onto the 2D move location's x/y. The facing is copied from
            // the element.
            move_data.location.pos.x = TEMP_RELOCATE_POS.x;
            move_data.location.pos.y = TEMP_RELOCATE_POS.z;

            move_data.location.dir = map_element.GetLocationEx().dir;

            SetMoveData(move_data);

            return true;
        }

        /// <summary>
        /// Picks a point at a uniform random distance between min_radius and radius, at a random
        /// angle around position. It writes only randompos.x and randompos.z, leaving y untouched.
        /// Returns true for the first walkable point, which must also be reachable from position
        /// when is_connective is set. After retry_count misses it returns false with randompos on
        /// position.
        /// </summary>
        public bool GetRandomPosByRadius(ref Vector3 position, float radius, ref Vector3 randompos, UInt16 retry_count, bool is_connective, float min_radius)
        {
            while (retry_count > 0)
            {
                retry_count--;
                float dist = UnityEngine.Random.Range(0.0f, 1.0f);
                // For example, radius 3, min_radius 1 and a roll of 0.5 give 0.5 × 2 + 1 = 2. If
                // radius is below min_radius the product is negative, is clamped to 0, and the
                // distance becomes exactly min_radius.
                dist = dist * (radius - min_radius);

                if (dist < 0.0f)
                {
                    dist = 0.0f;
                }
                dist = dist + min_radius;
                float angle = UnityEngine.Random.Range(0.0f, 1.0f) * Mathf.PI * 2;
                randompos.x = position.x + (dist * Mathf.Cos(angle));
                randompos.z = position.z + (dist * Mathf.Sin(angle));

                if (false == WorldSingleton<MapManager>.Instance().IsWalkable(randompos.x, randompos.z))
                {
                    continue;
                }
                if (false == is_connective)
                {
                    return true;
                }
                float sx, sz;
                // The sx/sz outputs are not used here; only the connectivity result matters.
                if (WorldSingleton<MapManager>.Instance().CheckConnective(ref position, ref randompos, out sx, out sz))
                {
                    return true;
                }
            }

            // With a retry_count of zero the loop is skipped and the fallback is returned at once.
            randompos.x = position.x;
            randompos.z = position.z;
            return false;

        }

        public void SetPetName(string pet_name)
        {
            if (_petName == pet_name)
            {
                return;
            }
            _petName = pet_name;
            return;
        }

        public string GetPetName()
        {
            return _petName;
        }

        /// <summary>
        /// Stops movement and starts a new random idle wait. It is also the fallback when Walk
        /// finds no point.
        /// </summary>
        protected bool Idle()
        {
            SetPetStatus(PetStatus.PS_IDLE);
            SetMoveByStop();
            RandomPetIdleTime();
            return true;
        }

        /// <summary>
        /// Each call re-targets the owner's current position and speed. UpdateNoCombat calls it
        /// every tick while following, so the pet tracks a moving owner.
        /// </summary>
        private bool Follow(AoIObject target)
        {
            if (null == target)
            {
                return false;
            }
            SetPetStatus(PetStatus.PS_FOLLOW);
            SetSpeed(target.GetSpeed());
            Vector3 pos = target.GetLocationEx().pos;
            SetMoveByTarget(pos.x, pos.z);
            return true;
        }

        /// <summary>
        /// Wanders to a random walkable point between 1 and radius units from the target, at the
        /// display's move speed rather than the owner's. If all retries fail, the pet goes idle and
        /// this returns false.
        /// </summary>
        private bool Walk(AoIObject target, float radius)
        {
            if (null == target)
            {
                return false;
            }
            Vector3 tgt_pos = target.GetLocationEx().pos;
            if (GetRandomPosByRadius(ref tgt_pos, radius, ref TEMP_RELOCATE_POS, RAND_RETRY_COUNT, false, 1.0f))
            {
                SetPetStatus(PetStatus.PS_WALK);
                SetSpeed(_petDisplay.MoveSpeed * HUD_ORIGINAL_SCALE);
                SetMoveByTarget(TEMP_RELOCATE_POS.x, TEMP_RELOCATE_POS.z);
                return true;
            }
            Idle();
            return false;

        }

        public override void UpdateHudName()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            // Returns quietly until Assign has stored display data, because the name comes from
            // there.
            if (null == _petDisplay)
            {
                return;
            }
            if (false == IsHudComponentVisible(1u))
            {
                return;
            }
            AoIObject owner = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(GetOwnerAoIID());
            if (null == owner)
            {
                Module.Log.Error("PetBase.UpdateHudName can't find the owner:" + GetOwnerAoIID());
                return;
            }
            Player player = owner as Player;
            if (null == player)
            {
                Module.Log.Error("PetBase.UpdateHudName not a player:" + GetOwnerAoIID());
                return;
            }
            int name_color_index = player.GetHudNameColorIndex();
            // The owner's colour index picks the entry in HUD_COLOR, so the pet's name matches the
            // owner's name colour.
            string name = Data.GlobalStringData.FormatColorText(GetPetName(), Data.GlobalStringData.HUD_COLOR[name_color_index]);
            SetHudNameImpl(name);
        }

        protected override void UpdateHudGuildFlag()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            bool visible_name = false;

			if(WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(4u))
			{
				visible_name = true;
			}

            SetHudComponentFlag(4u, visible_name);
        }

        public override void UpdateHudGuild()
        {
            if (false == IsHudVisible())
            {
                return;
            }
            if (false == IsHudComponentVisible(4u))
            {
                return;
            }
            AoIObject owner = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(GetOwnerAoIID());
            if (null == owner)
            {
                Module.Log.Error("PetBase.UpdateHudGuild can't find the pet owner:" + GetOwnerAoIID());
                return;
            }
            Player player = owner as Player;
            if (null == player)
            {
                Module.Log.Error("PetBase.UpdateHudGuild not a player:" + GetOwnerAoIID());
                return;
            }
            // Guild text comes from the subclass, is wrapped in the shared guild format and is
            // coloured with the owner's name colour index.
            string guild_name = GetPetGuild(player);
            int guild_color_index = player.GetHudNameColorIndex();
            guild_name = String.Format(Data.GlobalStringData.HUD_GUILD_FORMAT, guild_name);
            guild_name = Data.GlobalStringData.FormatColorText(guild_name, Data.GlobalStringData.HUD_COLOR[guild_color_index]);
            SetHudGuildNameImpl(guild_name);
        }

        /// <summary>
        /// Does nothing until template and display are loaded. Both timers tick down on every call,
        /// even when the delay gate returns early.
        /// </summary>
        protected void UpdateNoCombat(float diff)
        {
            if (null == _petDisplay || null == _petTemplate)
            {
                return;
            }
            _updateNoCombatDelay -= diff;
            _delayWaitTimer -= diff;

            if (_updateNoCombatDelay > 0)
            {
                return;
            }

            UInt64 owner_id = GetOwnerAoIID();
            AoIObject owner = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(owner_id);
            if (null == owner)
            {
                Module.Log.Error("PetBase.UpdateNoCombat can't find the pet owner:" + GetAoIID());
                return;
            }
            // Gap between the two models' edges, not their centres. For example, a centre distance
            // of 10 with model sizes 1 and 0.5 gives 8.5.
            float distance = WorldSingleton<AoIObjectManager>.Instance().CalDistance(this, owner) - owner.GetModelDist() - this.GetModelDist();

            // Beyond the maximum follow distance the pet does not chase. It is placed beside the
            // owner and restarts idle.
            if (distance > GetMaxFollowDistance())
            {
                Relocate(owner);
                SetPetStatus(PetStatus.PS_IDLE);
                RandomPetIdleTime();
                return;
            }
            switch (_curStatus)
            {
                case PetStatus.PS_IDLE:
                    {
                        // An idle pet follows only when it is past the minimum distance and the
                        // owner is moving. Otherwise it waits out _delayWaitTimer.
                        if (distance > GetMinFollowDistance() && true == owner.IsMoving())
                        {
                            Follow(owner);
                        }
                        else
                        {
                            if (_delayWaitTimer < 0)
                            {
                                // The integer overload of Random.Range excludes its upper bound,
                                // so this is 0 or 1: an even chance to wander or to restart the
                                // wait.
                                int idle_status = UnityEngine.Random.Range(0, 2);
                                if (idle_status == 0)
                                {
                                    // If the subclass forbids wandering, the timer is not reset,
                                    // so the roll repeats on the next tick that passes the gate.
                                    if (!IsSecuricar())
                                    {
                                        Walk(owner, _petDisplay.MoveDist);
                                    }
                                }
                                else
                                {
                                    RandomPetIdleTime();
                                }
                            }
                        }
                        break;
                    }
                case PetBase.PetStatus.PS_FOLLOW:
                    {
                        // Once the gap closes to the stop distance, the pet settles at a random
                        // point within that distance of the owner, or goes idle if wandering is
                        // forbidden. Otherwise it keeps re-targeting the owner.
                        if (distance <= GetFollowStopDistance())
                        {
                            if (!IsSecuricar())
                            {
                                Walk(owner, GetFollowStopDistance());
                            }
                            else
                            {
                                Idle();
                            }
                        }
                        else
                        {
                            Follow(owner);
                        }
                        break;
                    }
                case PetBase.PetStatus.PS_WALK:
                    {
                        Unit target = owner as Unit;
                        if(null != target)
                        {
                            // While the owner is a dead Unit, a walking pet keeps its current
                            // state and movement.
                            if(target.IsDead())
                            {
                                return;
                            }
                        }
                        if (distance > GetMinFollowDistance() && owner.IsMoving())
                        {
                            Follow(owner);
                        }
                        else
                        {
                            // A walk ends in idle only once the pet has stopped moving on its own.
                            if (false == IsMoving())
                            {
                                Idle();
                            }
                        }
                        break;
                    }
                default:
                    break;
            }

            return;
        }

        /// <summary>
        /// Returns null when the owner is missing or is not a Player; unlike the HUD methods, it
        /// logs nothing.
        /// </summary>
        public Player GetOwnerObject()
        {
            AoIObject owner = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(GetOwnerAoIID());
            if (null == owner)
            {
                return null;
            }
            Player result = owner as Player;
            return result;
        }

        /// <summary>
        /// Maps an owner's AoI ID to the ID this pet uses; Assign applies it.
        /// </summary>
        protected abstract UInt64 GetAoIIDByOwnerAoIID(UInt64 owner_id);

        protected abstract void UpdateVisibleOnCreate(Player player);

        public abstract UInt64 GetOwnerAoIID();

        protected abstract string GetPetGuild(Player player);

        /// <summary>
        /// When true, the pet never wanders: an idle roll does nothing, and reaching the stop
        /// distance leads to Idle instead of Walk.
        /// </summary>
        protected abstract bool IsSecuricar();
        /// <summary>
        /// Maximum gap before UpdateNoCombat places the pet back beside the owner.
        /// </summary>
        protected abstract float GetMaxFollowDistance();
        /// <summary>
        /// Minimum gap before a moving owner is followed from idle or walk.
        /// </summary>
        protected abstract float GetMinFollowDistance();
        /// <summary>
        /// Gap at which following stops; it is also the radius used for the settling walk.
        /// </summary>
        protected abstract float GetFollowStopDistance();
        protected override void OnShowUnitModelChange(bool show)
        {
            base.OnShowUnitModelChange(show);

			// Covers pets assigned while their model was hidden: the model is loaded the first
			// time it is shown without a loaded skeleton.
			if(show && false == HasLoadSekeleton() && null != _petDisplay)
			{
                _entity.Load(_petDisplay.PetModel_male, 0);
                UpdateBaseAnimation();
			}
        }

        protected override void OnFXVisibleChange(bool fxVisible)
        {
            base.OnFXVisibleChange(fxVisible);
            // A change in effect visibility rebuilds the whole avatar, which reloads the pet
            // model.
            RecreateAvatar();
        }

        public override void RecreateAvatar()
        {
            base.RecreateAvatar();

			// After the base rebuild, the pet model is loaded again only when the unit is shown
			// and display data exists.
			if ( IsShowUnitModel() && null != _petDisplay )
			{
				_entity.Load( _petDisplay.PetModel_male, 0 );
				UpdateBaseAnimation();
			}
        }
    }
}
