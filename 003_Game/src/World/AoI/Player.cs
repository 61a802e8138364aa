/*
 * Holds the client-side state of a player unit and keeps three outputs in step with it: the avatar
 * built on _entity, the overhead HUD panel, and an optional IPlayerListener that is told after
 * each change. Equipment lives in a 12-slot _avatarList where uint.MaxValue marks an empty slot.
 * The god weapon can cover slot 0, and the dress in slot 11 can cover the dress-part slots.
 * Mounting takes two steps: CreateRidable queues the mount model, and OnComponentLoadComplete
 * seats the rider once the mount skeleton has loaded. The fight pet is a separate AoI object whose
 * id is derived from the player's AoI id, and it is created, reused or removed to match the pet
 * profile.
 */
namespace World.AoI {
    using UnityEngine;
    using System.Collections.Generic;
    using TELNERIO.Common.PetDef;

    public abstract class Player : Unit {
        /// <summary>
        /// Component alias of the mount skeleton; OnComponentLoadComplete matches loaded skeletons
        /// against it, and RemovePrefixComponents uses it to drop mount parts.
        /// </summary>
        public const string RIDE_PREFIX = "M_RIDE";
        private const string RIDE_BODY = "M_RIDE_BODY";
        /// <summary>
        /// Bone on the mount model that the rider skeleton is attached to when seated.
        /// </summary>
        private const string RIDE_SEAT = "V_SEAT0";
        private const string RIDE_FX = "";

        protected short _factionLevel = 0;
        /// <summary>
        /// Titles in use, in the order they were added; HUD title slots follow this order, and
        /// AddUsingTitle keeps duplicates out.
        /// </summary>
        private List<ushort> titles = new List<ushort>();
        protected ushort _wingLevel = 0;

        /// <summary>
        /// God weapon state: it replaces the slot 0 weapon only when the id is non-zero and display
        /// is on, and use_god_wepon caches that result for ChangeAvatar.
        /// </summary>
        private bool god_weapon_show = true;
        private ushort god_weapon_id = 0;
        private ushort god_weapon_level = 0;
        private bool use_god_wepon = true;

        private ulong guild_id = 0;
        private string guild_name;

        private ushort gem_level = 0;
        /// <summary>
        /// Last effect looked up for this job and gem level; UpdateGemDisplay only touches the
        /// avatar when the lookup returns a different object.
        /// </summary>
        private Data.EffectDisplay gem_display = null;

        private ushort total_improve_level = 0;

        private IPlayerListener player_listener;
        protected short _pvpModel;

        /// <summary>
        /// Twelve equipment slots filled in Awake; uint.MaxValue means empty, slot 0 is the weapon
        /// and slot 11 the dress.
        /// </summary>
        protected List<uint> _avatarList;

        /// <summary>
        /// Mount and fight pet profile; a template id of 0 means no mount or no fight pet.
        /// </summary>
        private RolePetProfile ride_pair_pet = new RolePetProfile();
        private IPetSkillCastListener pet_cast_listener = null;

        /// <summary>
        /// Display row of the current mount, refreshed by UpdateCurrentRidePetDisplay; it supplies
        /// HUD height, mount scale and ride pose.
        /// </summary>
        private Data.PetDisplay currentRidePetDisplay = null;
        /// <summary>
        /// Set only once the mount skeleton has loaded and the rider is seated, so ride animations
        /// and the mounted HUD height wait for the model.
        /// </summary>
        private bool isRidable = false;
        public abstract int GetCurMP();
        public abstract int GetMaxMP();
        public abstract int GetCurThew();
        public abstract int GetMaxThew();
        public abstract ushort GetSex();
        public abstract string GetName();
        public abstract ulong GetRoleID();
        public abstract void SetRoleID(ulong read);
        public abstract ushort GetJob();
        public abstract int GetCombatValue();

        protected Player() {
        }

        protected override void Awake() {
            base.Awake();

            // Every slot starts as uint.MaxValue, so GetDressID and HasDress report no dress and
            // RecreateAvatar skips each slot until ChangeAvatar fills it.
            _avatarList = new List<uint>();
            for (int i = 0; i < 12; i++) {
                _avatarList.Add(uint.MaxValue);
            }
        }

        public void SetPlayerListener(IPlayerListener listener) {
            player_listener = listener;
        }

        public override void DestroyAvatar() {
            base.DestroyAvatar();
            // Cleared so the next UpdateGemDisplay sees a change and applies the effect to the new
            // avatar instead of skipping it.
            gem_display = null;
        }

        public string GetGuildName() {
            return guild_name;
        }

        public ulong GetGuildID() {
            return guild_id;
        }

        /// <summary>
        /// A title already in use is ignored; otherwise it is appended, the title HUD flag is
        /// recomputed before the slots are redrawn, and the listener is told last.
        /// </summary>
        public void AddUsingTitle(ushort title_id) {
            if (titles.Contains(title_id)) {
                return;
            }

            titles.Add(title_id);
            UpdateHudTitleFlag();
            UpdateHudTitle();

            if (player_listener != null) {
                player_listener.OnAddUsingTitle(this, title_id);
            }
        }

        public void RemoveAllUsingTitle() {
            titles.Clear();
            UpdateHudTitleFlag();
            UpdateHudTitle();

            if (player_listener != null) {
                player_listener.OnRemoveAllUsingTitle(this);
            }
        }

        /// <summary>
        /// Removing a title shifts the titles after it down one HUD slot, because UpdateHudTitle
        /// redraws by list index.
        /// </summary>
        public void RemoveUsingTitle(ushort title_id) {
            if (!titles.Contains(title_id)) {
                return;
            }

            titles.Remove(title_id);
            UpdateHudTitleFlag();
            UpdateHudTitle();

            if (player_listener != null) {
                player_listener.OnRemoveUsingTitle(this, title_id);
            }
        }

        public bool HasTitle() {
            return titles.Count > 0;
        }

        public bool IsUsingTitle(ushort title) {
            return titles.Contains(title);
        }

        /// <summary>
        /// Returns the list itself, not a copy.
        /// </summary>
        public List<ushort> GetAllUsingTitle() {
            return titles;
        }

        /// <summary>
        /// Gives -1 when the title is not in use.
        /// </summary>
        public int GetUsingTitleIndex(ushort title_id) {
            return titles.IndexOf(title_id);
        }

        /// <summary>
        /// An equal level returns early, so neither the display lookup nor the listener runs.
        /// </summary>
        public void SetTotalGemLevel(ushort gem_level) {
            if (this.gem_level == gem_level) {
                return;
            }

            this.gem_level = gem_level;
            UpdateGemDisplay();

            if (player_listener != null) {
                player_listener.OnTotalGemLevelChange(this, gem_level);
            }
        }

        public ushort GetTotalGemLevel() {
            return this.gem_level;
        }

        protected void UpdateGemDisplay() {
            // The effect depends on job as well as gem level, so the same level can show different
            // effects for different jobs.
            Data.EffectDisplay ed = Data.EffectDisplayData.Instance().GetGemDisplay(GetJob(), gem_level);
            if (gem_display != ed) {
                gem_display = ed;

                if (gem_display != null) {
                    AvatarHelper.ChangeGemDisplay(_entity, ed.Resource);
                } else {
                    // A null resource removes the gem effect when no entry exists for this job and
                    // level.
                    AvatarHelper.ChangeGemDisplay(_entity, null);
                }
            }
        }

        /// <summary>
        /// Stores the level and notifies the listener; no display here depends on it.
        /// </summary>
        public void SetTotalImproveLevel(ushort tol) {
            if (this.total_improve_level == tol) {
                return;
            }

            this.total_improve_level = tol;

            if (player_listener != null) {
                player_listener.OnTotalImproveLevelChange(this, tol);
            }
        }

        public ushort GetTotalImproveLevel() {
            return this.total_improve_level;
        }

        /// <summary>
        /// The flag is refreshed before the text because UpdateHudGuild only writes text while the
        /// guild component (4u) is visible.
        /// </summary>
        public void SetGuildID(ulong guild_id) {
            this.guild_id = guild_id;
            UpdateHudGuildFlag();
            UpdateHudGuild();
        }

        public void SetGuildName(string guild_name) {
            this.guild_name = guild_name;
            UpdateHudGuildFlag();
            UpdateHudGuild();
        }

        public void SetFactionLevel(short faction_level) {
            this._factionLevel = faction_level;
            UpdateHudFactionFlag();
            UpdateHudFaction();
        }

        public short GetFactionLevel() {
            return _factionLevel;
        }

        /// <summary>
        /// The sign of the faction level picks the name: 0 gives none, above 0 justice, below 0
        /// evil; for example -3 gives FACTION_EVIL.
        /// </summary>
        public string GetFactionName() {
            if (_factionLevel == 0) {
                return Data.GlobalStringData.FACTION_NONE;
            } 

            if (_factionLevel > 0) {
                return Data.GlobalStringData.FACTION_JUSTICE;
            }

            return Data.GlobalStringData.FACTION_EVIL;
        }

        public void SetPvPMode(short pvp_mode) {
            _pvpModel = pvp_mode;
        }

        public short GetPvPMode() {
            return _pvpModel;
        }

        /// <summary>
        /// The guild row (flag 4u) shows only with a non-zero guild id and with the manager's HUD
        /// setting 1u on; nothing changes while this unit's HUD is hidden.
        /// </summary>
        protected override void UpdateHudGuildFlag() {
            if (!IsHudVisible()) {
                return;
            }

            bool gvisible = true;
            if (this.guild_id == 0) {
                gvisible = false;
            }

            if (!AoIObjectManager.Instance().IsHudVisible(1u)) {
                gvisible = false;
            }
            SetHudComponentFlag(4u, gvisible);

            UpdateHudHeightValue(4u);
        }

        public override void UpdateHudGuild() {
            if (IsHudComponentVisible(4u)) {
                // The guild text uses the same colour index as the name, so both rows match.
                string sguild = string.Format(Data.GlobalStringData.HUD_GUILD_FORMAT, this.guild_name);
                int value_color_index = GetHudNameColorIndex();
                sguild = Data.GlobalStringData.FormatColorText(sguild, Data.GlobalStringData.HUD_COLOR[value_color_index]);
                SetHudGuildNameImpl(sguild);
            }
        }

        /// <summary>
        /// Virtual so subclasses can add to it; an unchanged level skips the avatar update.
        /// </summary>
        public virtual void SetWingLevel(ushort wing_level) {
            if (this._wingLevel == wing_level) {
                return;
            }

            this._wingLevel = wing_level;
            UpdateWingAvatar();
        }

        public ushort GetWingLevel() {
            return this._wingLevel;
        }

        /// <summary>
        /// Skips while there is no entity or the model is hidden; OnShowUnitModelChange and
        /// RecreateAvatar call it again to catch up.
        /// </summary>
        protected void UpdateWingAvatar() {
            if (_entity == null) {
                return;
            }

            if (!IsShowUnitModel()) {
                return;
            }

            AvatarHelper.ChangeWing(_entity, GetJob(), GetSex(), _wingLevel);
        }

        /// <summary>
        /// The faction row (flag 2u) shows only for a non-zero faction level and with the manager's
        /// HUD setting 1u on.
        /// </summary>
        protected override void UpdateHudFactionFlag() {
            if (!IsHudVisible()) {
                return;
            }

            short factionLevel = GetFactionLevel();
            bool fvisible = true;
            if (factionLevel == 0) {
                fvisible = false;
            }

            if (!AoIObjectManager.Instance().IsHudVisible(1u)) {
                fvisible = false;
            }

            SetHudComponentFlag(2u, fvisible);
            UpdateHudHeightValue(2u);
        }

        /// <summary>
        /// The title row (flag 32u) shows when at least one title is in use, under the same manager
        /// setting.
        /// </summary>
        protected override void UpdateHudTitleFlag() {
            if (!IsHudVisible()) {
                return;
            }

            bool tvisible = HasTitle();
            if (!AoIObjectManager.Instance().IsHudVisible(1u)) {
                tvisible = false;
            }

            SetHudComponentFlag(32u, tvisible);
            UpdateHudHeightValue(32u);
        }

        /// <summary>
        /// Puts a component's new visibility on the panel at once, so its stacked rows close up or
        /// open.
        /// </summary>
        protected void UpdateHudHeightValue(uint flag) {
            ShowHudComponent(flag);
        }

        /// <summary>
        /// Title id 0 clears the slot; an id with no template leaves the slot as it was.
        /// </summary>
        protected void UpdateHudTitleByIndex(int index, ushort title_id) {
            if (title_id == 0) {
                SetHudTitleImpl(index, string.Empty, 0);
            } else {
                Data.TitleTemplate tip = Data.TitleTemplateData.Instance().GetTitleTemplate(title_id);
                if (tip != null) {
                    SetHudTitleImpl(index, tip.Picture, tip.HeightValue);
                }
            }
        }

        /// <summary>
        /// The faction prefix is set for any level, but the level text is drawn only when a
        /// template exists and the faction row (2u) is visible.
        /// </summary>
        public override void UpdateHudFaction() {
            if (_hudPanel != null) {
                string prefix = string.Empty;
                if (_factionLevel < 0) {
                    prefix = Data.GlobalStringData.HUD_FACTION_EVIL;
                } else if (_factionLevel > 0) {
                    prefix = Data.GlobalStringData.HUD_FACTION_JUSTICE;
                }

                _hudPanel.SetFaction(prefix);

                if (_factionLevel != 0) {
                    Data.FactionLevelTemplate flt = Data.FactionLevelData.Instance().GetFactionLevelTemplate(_factionLevel, true);
                    if (flt != null && IsHudComponentVisible(2u)) {
                        string color_code;
                        if (_factionLevel > 0) {
                            color_code = Data.GlobalStringData.FACTION_JUSTICE_COLOR;
                        } else {
                            color_code = Data.GlobalStringData.FACTION_EVIL_COLOR;
                        }

                        string fname = string.Format(Data.GlobalStringData.HUD_FACTION_FORMAT, flt.LevelName);
                        fname = Data.GlobalStringData.FormatColorText(fname, color_code);
                        fname = flt.FactionLevelPicture;

                        SetHudFactionNameImpl(fname);
                    }
                }
            }
        }

        /// <summary>
        /// Redraws every slot up to MAX_USE_TITLE_COUNT and clears slots past the list end; with
        /// two titles and a maximum of three, slots 0 and 1 get them and slot 2 is cleared.
        /// </summary>
        public override void UpdateHudTitle() {
            if (_hudPanel != null) {
                ushort title = 0;
                for (int i = 0; i < Data.GlobalValueData.MAX_USE_TITLE_COUNT; ++i) {
                    if (i >= titles.Count) {
                        title = 0;
                    } else {
                        title = titles[i];
                    }

                    UpdateHudTitleByIndex(i, title);
                }
            }
        }

        /// <summary>
        /// Builds the bare body from job and sex before any equipment goes on; a job outside 1 to 6
        /// or a sex other than 1 or 2 logs an error and adds nothing.
        /// </summary>
        protected void InitRawAvatar() {
            ushort job = GetJob();
            if (job <= 0 || job > 6) {
                Module.Log.Error("Player.InitRawAvatar invalid job:" + job);
                return;
            }

            ushort sex = GetSex();
            string raw_avatar = null;
            switch (sex) {
                case 2: {
                    // The job indexes the avatar arrays directly, so each array needs at least
                    // seven entries to reach job 6.
                    raw_avatar = Data.GlobalStringData.PLAYER_RAWAVATARS_FEMALE[job];
                    break;
                }

                case 1: {
                    raw_avatar = Data.GlobalStringData.PLAYER_RAWAVATARS_MALE[job];
                    break;
                }

                default: {
                    Module.Log.Error("Player.InitRawAvatar invalid sex:" + sex);
                    return;
                }
            }

            _entity.AddPartials(DEFAULT_SKELETON_NAME, raw_avatar, 4);
            // Marks the skeleton as loaded so OnShowUnitModelChange does not build the body again.
            SetHasLoadSekeleton(true);
            AddShadowFX();
        }

        /// <summary>
        /// Jobs 1, 3 and 5 map to sex 1; every other value, including 0 and jobs past 6, maps to 2.
        /// </summary>
        public static ushort GetSexByJob(ushort job) {
            switch (job) {
                case 1:
                case 3:
                case 5: {
                    return 1;
                }

                default: {
                    return 2;
                }
            }
        }

        public override void UpdateHudName() {
            if (!IsHudVisible()) {
                return;
            }

            int colorIndex = GetHudNameColorIndex();
            // Wraps the name in colour markup: with colour entry X and name N the text is [X]N[-].
            string fullname = string.Format("[{0}]{1}[-]", Data.GlobalStringData.HUD_COLOR[colorIndex], GetName());
            SetHudNameImpl(fullname);
        }

        protected override bool IsIgnoreWoundAnimation() {
            return true;
        }

        /// <summary>
        /// Returns the chant target only while the unit is chanting and free to move; 0 means no
        /// automatic facing.
        /// </summary>
        public override ulong GetAutoFaceToTarget() {
            if (IsForbidMove()) {
                return 0;
            }

            if (!IsChanting()) {
                return 0;
            }

            return _chantInst.targetAoIID;
        }

        /// <summary>
        /// Each god weapon setter skips an unchanged value, refreshes the weapon, then tells the
        /// listener.
        /// </summary>
        public void SetGodWeponID(ushort godid) {
            if (god_weapon_id == godid) {
                return;
            }
            god_weapon_id = godid;
            UpdateGodWeapon();

            if (player_listener != null) {
                player_listener.OnGodWeaponIDChange(this, god_weapon_id);
            }
        }

        public void SetGodWeaponLevel(ushort lv) {
            if (god_weapon_level == lv) {
                return;
            }
            god_weapon_level = lv;
            UpdateGodWeapon();

            if (player_listener != null) {
                player_listener.OnGodWeaponLevelChange(this, god_weapon_level);
            }
        }

        public void ShowGodWeapon(bool show) {
            if (god_weapon_show == show) {
                return;
            }
            god_weapon_show = show;
            UpdateGodWeapon();

            if (player_listener != null) {
                player_listener.OnShowGodWeaponChange(this, god_weapon_show);
            }
        }

        private bool IsShowGodWeapon() {
            return this.god_weapon_id != 0 && this.god_weapon_show;
        }

        private void UpdateGodWeapon() {
            // Recomputed before the entity checks, so ChangeAvatar and RecreateAvatar see the
            // current choice even before the model exists.
            use_god_wepon = IsShowGodWeapon();

            if (_entity == null) {
                return;
            }

            if (!IsShowUnitModel()) {
                return;
            }

            if (use_god_wepon) {
                AvatarHelper.ChangeGodWeapon(_entity, god_weapon_id, god_weapon_level, GetSex());
            } else {
                // With the god weapon off, the ordinary weapon in slot 0 is put back.
                uint godBlerdID = _avatarList[0];
                AvatarHelper.ChangeAvatar(_entity, 0, godBlerdID, GetSex(), GetJob());
            }

            // Applied again so the newly attached parts get the _transLook state as well.
            if (_transLook) {
                SetTransLook(true);
            }
        }

        /// <summary>
        /// An index at or past the slot count is ignored, and only a changed id updates the slot;
        /// slot 11 also refreshes the dress and tells the listener.
        /// </summary>
        public void ChangeAvatar(int index, uint avatar_id) {
            if (index >= _avatarList.Count) {
                return;
            }

            if (_avatarList[index] != avatar_id) {
                _avatarList[index] = avatar_id;

                if (index == 11) {
                    ChangeDress();
                    if (player_listener != null) {
                        player_listener.OnDressIDChange(this, avatar_id);
                    }
                }

                // The part is drawn only with an entity present, slot 0 not covered by the god
                // weapon, and the slot not hidden under a visible dress; a stored but hidden id
                // shows later through UpdateGodWeapon or UpdateDressDisplay.
                if (_entity != null && !(index == 0 && use_god_wepon) && (!IsDressVisible() || !AvatarHelper.IsDressPart(index))) {
                    AvatarHelper.ChangeAvatar(_entity, index, avatar_id, GetSex(), GetJob());
                    // Weapon and model visibility are applied again so the new part matches the
                    // unit's current visibility.
                    SetWeaponVisible(IsWeaponVisible());
                    ShowUnitModel(IsShowUnitModel());
                }
            }

            if (_entity != null && _transLook) {
                SetTransLook(true);
            }
        }

        public uint GetDressID() {
            if (11 >= _avatarList.Count) {
                Module.Log.Error("Player.GetDressID dress index out of range:" + _avatarList.Count);
                return 0;
            }

            uint dress_id = _avatarList[11];
            // An empty slot (uint.MaxValue) is reported as 0.
            if (dress_id == uint.MaxValue) {
                return 0;
            }

            return dress_id;
        }

        /// <summary>
        /// Acts only while dress display is switched on; otherwise the new dress id waits in slot
        /// 11.
        /// </summary>
        public void ChangeDress() {
            if (IsShowDress()) {
                UpdateDressDisplay();
            }
        }

        private bool _isShowDress;
        public bool IsShowDress() {
            return _isShowDress;
        }

        protected bool _dressVisible = false;
        public bool IsDressVisible() {
            return _dressVisible;
        }

        /// <summary>
        /// Redraws only when a dress exists, so with no dress turning display on changes nothing on
        /// the avatar.
        /// </summary>
        public void SetShowDress(bool show) {
            if (_isShowDress == show) {
                return;
            }
            _isShowDress = show;

            if (HasDress()) {
                UpdateDressDisplay();
            }

            if (player_listener != null) {
                player_listener.OnShowDressChange(this, _isShowDress);
            }
        }

        /// <summary>
        /// Needs a dress id in slot 11 that is neither 0 nor uint.MaxValue.
        /// </summary>
        public bool HasDress() {
            if (_avatarList.Count < 12) {
                return false;
            }

            uint dressID = _avatarList[11];
            return dressID != 0 && dressID != uint.MaxValue;
        }

        public void UpdateDressDisplay() {
            // Recomputed before the entity checks, so ChangeAvatar's dress test stays right even
            // while there is no model.
            _dressVisible = IsShowDress() && HasDress();

            if (_entity == null) {
                return;
            }

            if (!IsShowUnitModel()) {
                return;
            }

            for (int i = 0; i < 12; ++i) {
                if (AvatarHelper.IsDressPart(i)) {
                    // A visible dress puts slot 11's model on every dress part; otherwise each
                    // part uses its own slot.
                    uint avatarID = this._dressVisible ? _avatarList[11] : _avatarList[i];
                    // An empty own slot clears the part with 0 so no dress piece stays behind;
                    // while the dress is visible HasDress ensures slot 11 is set, so this branch
                    // does not run then.
                    if (avatarID == 0 || avatarID == uint.MaxValue) {
                        if (!_dressVisible) {
                            AvatarHelper.ChangeAvatar(_entity, i, 0, GetSex(), GetJob());
                        }
                    } else {
                        AvatarHelper.ChangeAvatar(_entity, i, avatarID, GetSex(), GetJob());
                    }
                }
            }

            if (_transLook) {
                SetTransLook(true);
            }
        }

        /// <summary>
        /// On show, the body is built if it never was and the wings are applied again, since
        /// UpdateWingAvatar skips while the model is hidden.
        /// </summary>
        protected override void OnShowUnitModelChange(bool show) {
            base.OnShowUnitModelChange(show);

            if (show) {
                if (!HasLoadSekeleton()) {
                    InitRawAvatar();
                }

                UpdateWingAvatar();
            }
        }

        protected override void OnFirstLoadComplete() {
            base.OnFirstLoadComplete();
        }

        protected override float GetHudHeight() {
            // While seated on a mount, the HUD sits at the mount's TopInfoHeight instead of
            // HUD_DEFAULT_HEIGHT.
            if (isRidable && currentRidePetDisplay != null) {
                return currentRidePetDisplay.TopInfoHeight;
            }

            return HUD_DEFAULT_HEIGHT;
        }

        public void SetPetSkillCastListener(IPetSkillCastListener listener) {
            pet_cast_listener = listener;
        }

        /// <summary>
        /// Returns the mount template id; 0 means no mount.
        /// </summary>
        public ushort GetRidable() {
            return ride_pair_pet.ride_pet_template_id;
        }

        public string GetPetName() {
            return ride_pair_pet.fight_pet_name;
        }

        public ushort GetPetTemplateID() {
            return ride_pair_pet.fight_pet_template_id;
        }

        /// <summary>
        /// Writes the fight pet fields only; unlike SetPetFightData, no pet object is created or
        /// updated.
        /// </summary>
        public void SetPet(ushort petTemplateID, string petName) {
            ride_pair_pet.fight_pet_template_id = petTemplateID;
            ride_pair_pet.fight_pet_name = petName;
        }

        public RolePetProfile GetPetData() {
            return ride_pair_pet;
        }

        public bool HasRidePet() {
            return ride_pair_pet.ride_pet_template_id != 0;
        }

        public override void OnEntityLoadComplete(Engine.Entity entity) {
            base.OnEntityLoadComplete(entity);
        }

        /// <summary>
        /// Second step of mounting: when the mount skeleton (alias RIDE_PREFIX) finishes loading,
        /// the rider skeleton is attached to its seat bone.
        /// </summary>
        public override void OnComponentLoadComplete(Engine.EntityComponent comp) {
            base.OnComponentLoadComplete(comp);

            if (comp.IsSkeleton()) {
                if (comp.GetAliasName() == RIDE_PREFIX) {
                    _entity.MoveComponent(DEFAULT_SKELETON_NAME, RIDE_PREFIX, RIDE_SEAT);
                    // The mount is scaled up and the rider by the inverse, so that when attached
                    // under the seat its scale cancels out: a scale of 2 gives mount 2 and rider
                    // 0.5.
                    float scale = GetRidableScale();
                    _entity.SetComponentScale(RIDE_PREFIX, scale);
                    _entity.SetComponentScale(DEFAULT_SKELETON_NAME, 1.0f / scale);
                    // Ride animations and the mounted HUD height start only from here.
                    isRidable = true;
                    UpdateBaseAnimation();
                    CheckHudHeight();
                    ShowUnitModel(IsShowUnitModel());
                }
            }
        }

        /// <summary>
        /// A full status set rebuilds mount state from scratch: mount when riding, dismount
        /// otherwise, then fight pet visibility.
        /// </summary>
        public override void SetLogicStatus(uint data) {
            base.SetLogicStatus(data);

            CancelWaitAnimation();

            if (IsRide()) {
                CreateRidable();
            } else {
                RemoveRidable();
            }

            UpdateAvatarByPet();
        }

        protected override void OnLogicStatusChange(uint oldData, uint newData) {
            base.OnLogicStatusChange(oldData, newData);

            // Only the edges of status bit 16u change the mount: turning on creates it, turning
            // off removes it, and any other status change only refreshes pet visibility.
            if (Unit.CheckStatusTrigger(oldData, newData, 16u)) {
                CancelWaitAnimation();
                CreateRidable();
            } else if (Unit.CheckStatusReset(oldData, newData, 16u)) {
                CancelWaitAnimation();
                RemoveRidable();
            }

            UpdateAvatarByPet();
        }

        /// <summary>
        /// First step of mounting: it needs a mount template, a shown model, a display row and a
        /// usable model name, and the rider is seated later in OnComponentLoadComplete.
        /// </summary>
        protected void CreateRidable() {
            if (ride_pair_pet.ride_pet_template_id == 0 || !IsShowUnitModel()) {
                return;
            }

            Data.PetDisplay display = Data.PetDisplayData.Instance().GetPetDisplay(ride_pair_pet.ride_pet_template_id, ride_pair_pet.ride_pet_star_lv);
            if (display == null) {
                Module.Log.Error("Player.CreateRidable not found:" + ride_pair_pet.ride_pet_template_id);
                return;
            }

            string ride_model_name = display.RideModel_male;
            if (string.IsNullOrEmpty(ride_model_name) || ride_model_name.ToUpperInvariant() == FX_NULL) {
                Module.Log.Error("Player.CreateRidable invalid mode");
                return;
            }

            if (_entity == null) {
                return;
            }

            int emitLevel = 4;

            // The rider is detached and set back to scale 1 before old mount parts are removed, so
            // it is free of any previous mount and at normal size.
            _entity.MoveComponent(DEFAULT_SKELETON_NAME, string.Empty, string.Empty);
            _entity.SetComponentScale(DEFAULT_SKELETON_NAME, 1.0f);

            _entity.RemovePrefixComponents(RIDE_PREFIX);
            // The same model is added under two aliases; only the RIDE_PREFIX skeleton matches the
            // seating check in OnComponentLoadComplete.
            _entity.AddPartials(RIDE_PREFIX, ride_model_name, emitLevel);
            _entity.AddPartials(RIDE_BODY, ride_model_name, emitLevel);

            if (_transLook) {
                SetTransLook(true);
            }

            _entity.SetComponentVisible(RIDE_PREFIX, IsShowUnitModel());
        }

        /// <summary>
        /// Undoes mounting: detaches and rescales the rider, drops mount parts, and clears
        /// isRidable before HUD height and base animation are recomputed.
        /// </summary>
        protected void RemoveRidable() {
            if (_entity == null) {
                return;
            }

            _entity.MoveComponent(DEFAULT_SKELETON_NAME, string.Empty, string.Empty);

            _entity.RemovePrefixComponents(RIDE_PREFIX);

            _entity.SetComponentScale(DEFAULT_SKELETON_NAME, 1.0f);

            isRidable = false;
            CheckHudHeight();
            UpdateBaseAnimation();
        }

        private void UpdateCurrentRidePetDisplay() {
            if (ride_pair_pet.ride_pet_template_id != 0) {
                currentRidePetDisplay = Data.PetDisplayData.Instance().GetPetDisplay(ride_pair_pet.ride_pet_template_id, ride_pair_pet.ride_pet_star_lv);
            } else {
                currentRidePetDisplay = null;
            }
        }

        /// <summary>
        /// Null is ignored; otherwise the given profile object replaces the current one, and the
        /// mount display is refreshed first so the later seating step reads the new scale.
        /// </summary>
        public void SetPetData(RolePetProfile pet_data) {
            if (pet_data == null) {
                return;
            }

            ride_pair_pet = pet_data;

            UpdateCurrentRidePetDisplay();
            CreateFightPetByPetData();
            if (IsRide()) {
                CancelWaitAnimation();
                CreateRidable();
            }

            UpdateAvatarByPet();
        }

        /// <summary>
        /// The star level selects the mount display row, so a riding player gets the mount model
        /// rebuilt.
        /// </summary>
        public void SetPetStarLevel(ushort lv) {
            if (ride_pair_pet == null) {
                return;
            }

            if (ride_pair_pet.ride_pet_star_lv == lv) {
                return;
            }

            ride_pair_pet.ride_pet_star_lv = lv;
            UpdateCurrentRidePetDisplay();

            if (IsRide()) {
                CreateRidable();
            }
        }

        public void SetPetFightData(ushort templateID, string petName, bool isPair) {
            ride_pair_pet.fight_pet_template_id = templateID;
            ride_pair_pet.fight_pet_name = petName;
            ride_pair_pet.is_pair_pets = isPair;

            CreateFightPetByPetData();
            UpdateAvatarByPet();
        }

        /// <summary>
        /// Changing mount removes the old mount model but does not build the new one; that waits
        /// for a later CreateRidable call, such as on a ride status change.
        /// </summary>
        public void SetRiable(ushort templateID) {
            if (ride_pair_pet.ride_pet_template_id == templateID) {
                return;
            }

            if (ride_pair_pet.ride_pet_template_id != 0) {
                RemoveRidable();
            }

            ride_pair_pet.ride_pet_template_id = templateID;
            UpdateCurrentRidePetDisplay();
            UpdateAvatarByPet();
        }

        public void SetFightRidePair(bool is_pair) {
            ride_pair_pet.is_pair_pets = is_pair;
            UpdateAvatarByPet();
        }

        /// <summary>
        /// Keeps the fight pet AoI object in step with the profile. An existing pet object is
        /// assigned again, or leaves AoI when the fight template is 0; with no object and a
        /// non-zero template, a left pet object re-enters with ReEnterAoI or a new one is created.
        /// </summary>
        public void CreateFightPetByPetData() {
            // Without an AoI id no pet id can be derived, so nothing happens.
            if (GetAoIID() == 0) {
                return;
            }

            AoIObject aoiObj = AoIObjectManager.Instance().GetAoIObject(GetPetAoIID());
            if (aoiObj != null) {
                if (!aoiObj.IsPet()) {
                    Module.Log.Error("Player.CreateFightPetByPetData not a pet");
                    return;
                }

                if (ride_pair_pet.fight_pet_template_id == 0) {
                    AoIObjectManager.Instance().LeaveAoI(GetPetAoIID());
                    return;
                }

                Pet aoiPet = aoiObj as Pet;
                if (aoiPet == null) {
                    Module.Log.Error("Player.CreateFightPetByPetData not a pet");
                    return;
                }

                aoiPet.Assign(GetAoIID(), ride_pair_pet.fight_pet_template_id, ride_pair_pet.fight_pet_name);
                aoiPet.SetCastListener(pet_cast_listener);

                if (IsCombat()) {
                    aoiPet.EnterCombat();
                }

                aoiPet.SetHudVisible(IsHudVisible());
                aoiPet.ShowUnitModel(IsShowUnitModel());
            } else {
                if (ride_pair_pet.fight_pet_template_id != 0) {
                    Pet pet = null;
                    aoiObj = AoIObjectManager.Instance().GetLeaveAoIObject(GetPetAoIID());
                    if (aoiObj != null && aoiObj.IsPet()) {
                        pet = aoiObj as Pet;
                    }

                    if (pet == null) {
                        pet = AoIObjectManager.Instance().CreateAoIObject<Pet>(GetPetAoIID());
                        pet.name = string.Format("Pet {0}", GetAoIID());
                    } else {
                        AoIObjectManager.Instance().ReEnterAoI(pet.GetAoIID());
                    }

                    // A new or re-entered pet copies every visibility flag from the player,
                    // including the cut-scene ones.
                    pet.SetHudVisible(_hudVisible);
                    pet.SetHudVisibleByCutScene(_hudVisibleByCutScene);
                    pet.ShowUnitModel(_showUnitModel);
                    pet.ShowUnitModelByCutScene(_showUnitModelByCutScene);

                    pet.Assign(GetAoIID(), ride_pair_pet.fight_pet_template_id, ride_pair_pet.fight_pet_name);
                    pet.SetCastListener(pet_cast_listener);

                    if (IsCombat()) {
                        pet.EnterCombat();
                    }
                }
            }
        }

        /// <summary>
        /// The pet object id is derived from the owner's AoI id, so one player maps to one pet id.
        /// </summary>
        private ulong GetPetAoIID() {
            return Pet.PetOwnerID2AoIID(GetAoIID());
        }

        private void Relocate2PetAoI() {
            Pet pet = GetPlayerPet();
            if (pet == null) {
                return;
            }

            pet.Relocate(this);
        }

        /// <summary>
        /// Returns null when no fight pet is set or the object at the pet id is not a pet.
        /// </summary>
        public Pet GetPlayerPet() {
            if (ride_pair_pet.fight_pet_template_id != 0) {
                AoIObject aoiObj = AoIObjectManager.Instance().GetAoIObject(GetPetAoIID());
                if (aoiObj != null && aoiObj.IsPet()) {
                    return aoiObj as Pet;
                }
            }

            return null;
        }

        /// <summary>
        /// Hides the fight pet while the player rides that same pet template, unless the profile
        /// marks the pets as a pair; for example mount 12, fight pet 12, not paired hides it.
        /// </summary>
        private void UpdateAvatarByPet() {
            bool visible = true;
            if (IsRide() && ride_pair_pet.ride_pet_template_id == ride_pair_pet.fight_pet_template_id && !ride_pair_pet.is_pair_pets) {
                visible = false;
            }

            SetPetVisisble(visible);
        }

        /// <summary>
        /// With no fight pet, or no pet object yet, visibility is left alone.
        /// </summary>
        private void SetPetVisisble(bool visible) {
            if (ride_pair_pet.fight_pet_template_id == 0) {
                return;
            }

            AoIObject aoiObj = AoIObjectManager.Instance().GetAoIObject(GetPetAoIID());
            if (aoiObj == null) {
                return;
            }

            aoiObj.SetVisible(visible);
        }

        /// <summary>
        /// Ride animation ids add the mount's RidePose to a base: pose 3 gives 2043 here, 2013 for
        /// standing and 2023 for waiting; each returns 0 until the rider is seated.
        /// </summary>
        protected override int GetRideAnimation() {
            if (!isRidable) {
                return 0;
            }

            int pose = currentRidePetDisplay != null ? currentRidePetDisplay.RidePose : 0;
            return 2040 + pose;
        }

        protected override int GetRideStandAnimation() {
            if (!isRidable) {
                return 0;
            }

            int pose = currentRidePetDisplay != null ? currentRidePetDisplay.RidePose : 0;
            return 2010 + pose;
        }

        protected override int GetRideWaitAnimation() {
            if (!isRidable) {
                return 0;
            }

            int pose = currentRidePetDisplay != null ? currentRidePetDisplay.RidePose : 0;
            return 2020 + pose;
        }

        /// <summary>
        /// Virtual; without a display row the mount keeps scale 1.
        /// </summary>
        protected virtual float GetRidableScale() {
            return currentRidePetDisplay != null ? currentRidePetDisplay.RideModelScale : 1.0f;
        }

        /// <summary>
        /// Rebuilds the avatar in dependency order: the bare body, then equipment slots with dress
        /// parts taking slot 11 when the dress shows, then weapon, wings, gem, buffs, animation and
        /// mount.
        /// </summary>
        public override void RecreateAvatar() {
            base.RecreateAvatar();

            if (IsShowUnitModel()) {
                InitRawAvatar();
                _dressVisible = IsShowDress() && HasDress();
                use_god_wepon = IsShowGodWeapon();

                uint avatarID = 0;
                for (int i = 0; i < 12; ++i) {
                    avatarID = _avatarList[i];
                    if (AvatarHelper.IsDressPart(i)) {
                        avatarID = _dressVisible ? _avatarList[11] : _avatarList[i];
                    }

                    // Slot 0 is skipped because UpdateGodWeapon draws it just after.
                    if (use_god_wepon && i == 0) {
                        avatarID = 0;
                    }

                    if (avatarID == 0 || avatarID == uint.MaxValue) {
                        continue;
                    }

                    AvatarHelper.ChangeAvatar(_entity, i, avatarID, GetSex(), GetJob());
                }

                UpdateGodWeapon();
                UpdateWingAvatar();
                UpdateGemDisplay();
                AddAllBuffDisplay();
                UpdateBaseAnimation();

                if (IsRide()) {
                    CreateRidable();
                }
            }
        }
    }
}
