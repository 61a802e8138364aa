// Stands in for the game server's pet and ride service: each role's pets (seeded from world.txt)
// and rides, the list, summon and rest (seen by every role in the world), release, the remakes
// (reincarnate, star, soul, skill learn and slots, resolve, the egg draw) paid by the client's
// recipes (Craft_Product, Pet_Resolve, Container_Extend, Public_ActionConsume), and the rides'
// activate, mount, star, strengthen, improve and train.
using System;
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.ContainerDef;
using TELNERIO.Common.CraftProductDef;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.LogDef;
using TELNERIO.Common.PublicActionDef;
using TELNERIO.Common.PetDef;
using TELNERIO.Common.PetInstDef;
using TELNERIO.Proto.C2SS_Common;
using TELNERIO.Proto.C2SS_Pet;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.SS2C_Pet;

namespace GameServer
{
    public sealed partial class RoleState
    {
        /// <summary>The role's pets and rides, in order.</summary>
        public readonly List<PetInst> pets = new List<PetInst>();
        public ulong fightPet;
        public ulong ridePet;
        private static ulong _nextPet = 1;
        /// <summary>The open, empty skill slots a new pet has (world.txt pet_skill_slots).</summary>
        private static ushort _petSkillSlots;

        public PetInst NewPet(ushort template, string name, ushort level)
        {
            var pet = new PetInst {
                PetInstID = _nextPet++, PetTemplateID = template, PetName = name, Level = level, Skills = new List<ushort>(), EmptySkillSlotsCount = _petSkillSlots,
                pet_soul_data = new PetSoulData { pet_soul_list = new List<ushort>() },
            };
            pets.Add(pet);
            return pet;
        }

        public PetInst Pet(ulong id)
        {
            return pets.Find(p => p.PetInstID == id);
        }

        /// <summary>
        /// Takes what a remake costs: items by template, gold and diamonds (the bound ones first,
        /// as PayDiamonds does); false, taking nothing, when the role lacks any of it.
        /// </summary>
        public bool Pay(Dictionary<ushort, int> items, int gold, int diamonds)
        {
            foreach (KeyValuePair<ushort, int> item in items) {
                if (CountItem(item.Key) < item.Value) {
                    return false;
                }
            }
            if (gold > money || diamonds > smoney + bindSmoney) {
                return false;
            }
            foreach (KeyValuePair<ushort, int> item in items) {
                TakeItems(item.Key, item.Value);
            }
            return AddMoney(-gold) && PayDiamonds(diamonds);
        }

        /// <summary>Pays a recipe row (Craft_Product, Ride_Product): ReqItemID1.. with ReqItemCount1.., ReqMoney gold, ReqSMoney diamonds; none below its ReqLevel.</summary>
        public bool PayRecipe(Dictionary<string, string> row)
        {
            if (row == null || Tables.Int(row, "ReqLevel") > ws.level) {
                return false;
            }
            var items = new Dictionary<ushort, int>();
            for (int i = 1; row.ContainsKey("ReqItemID" + i); i++) {
                int id = Tables.Int(row, "ReqItemID" + i);
                if (id != 0) {
                    items[(ushort)id] = (items.TryGetValue((ushort)id, out int had) ? had : 0) + Tables.Int(row, "ReqItemCount" + i);
                }
            }
            return Pay(items, Tables.Int(row, "ReqMoney"), Tables.Int(row, "ReqSMoney"));
        }

        /// <summary>A recipe of that product type and id (and level, for tables keyed by one), or null.</summary>
        public static Dictionary<string, string> Recipe(string table, int type, int id, int level = -1)
        {
            return Tables.Rows(table).Find(r => Tables.Int(r, "ProductType") == type && Tables.Int(r, "ID") == id && (level < 0 || Tables.Int(r, "Level") == level));
        }

        private void SeedPets(WorldConfig world)
        {
            foreach (string[] v in world.All("pet_skill_slots")) {
                _petSkillSlots = ushort.Parse(v[0], CultureInfo.InvariantCulture);
            }
            foreach (string[] v in world.All("pet")) {
                NewPet(ushort.Parse(v[0], CultureInfo.InvariantCulture), v[1], ushort.Parse(v[2], CultureInfo.InvariantCulture));
            }
        }
    }

    public sealed partial class Session
    {
        private const ushort PET_HOUSE_CARRY = 1;
        private static readonly Random _luck = new Random();

        private void ToWorld(PKit.Message msg)
        {
            foreach (Session s in State.online.Values) {
                s.Send(msg);
            }
        }

        private void OnRequestPetList(RequestPetList msg)
        {
            State.online.TryGetValue(msg.owner_aoi_id, out Session owner);
            RoleState r = owner == null ? role : owner.role;
            Send(new ReplyPetList {
                owner_aoi_id = r.id, pet_house_type = PET_HOUSE_CARRY, pet_list = r.pets, fight_pet_id = r.fightPet, ready_ride_pet_id = r.ridePet,
            });
        }

        /// <summary>How many fighting pets a role carries (world.txt pet_slots).</summary>
        private int PetSlots()
        {
            List<string[]> slots = State.world.All("pet_slots");
            return slots.Count == 0 ? 0 : int.Parse(slots[0][0], CultureInfo.InvariantCulture);
        }

        private void EnterPets()
        {
            PetInst fight = role.Pet(role.fightPet), ride = role.Pet(role.ridePet);
            Send(new NotifyRolePetInfo {
                carry_pet_max = (ushort)PetSlots(), role_pet_profile = new RolePetProfile {
                    fight_pet_template_id = fight == null ? (ushort)0 : fight.PetTemplateID, fight_pet_name = fight == null ? "" : fight.PetName,
                    ride_pet_template_id = ride == null ? (ushort)0 : ride.PetTemplateID,
                },
            });
            foreach (Session s in State.online.Values) {
                PetInst pet;
                if (s != this && (pet = s.role.Pet(s.role.fightPet)) != null) {
                    Send(new NotifyPetFightVisible { owner_aoi_id = s.role.id, pet_template_id = pet.PetTemplateID, pet_name = pet.PetName });
                }
            }
        }

        private void OnRequestPetFight(RequestPetFight msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet == null) {
                Send(new NotifyPetOptFail { pet_id = msg.pet_id, result_code = 1 });
                return;
            }
            role.fightPet = msg.is_cancel ? 0 : pet.PetInstID;
            Send(new NotifyPetFight { pet_id = pet.PetInstID, is_cancel = msg.is_cancel });
            ToWorld(new NotifyPetFightVisible {
                owner_aoi_id = role.id, pet_template_id = msg.is_cancel ? (ushort)0 : pet.PetTemplateID, pet_name = msg.is_cancel ? "" : pet.PetName,
            });
        }

        private void RemovePet(PetInst pet)
        {
            if (role.fightPet == pet.PetInstID) {
                role.fightPet = 0;
                Send(new NotifyPetFight { pet_id = pet.PetInstID, is_cancel = true });
                ToWorld(new NotifyPetFightVisible { owner_aoi_id = role.id, pet_name = "" });
            }
            role.pets.Remove(pet);
            Send(new NotifyPetRemove { pet_id = pet.PetInstID });
        }

        private void OnRequestPetFree(RequestPetFree msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet != null) {
                RemovePet(pet);
            }
        }

        /// <summary>
        /// The Pet_Resolve rows of a pet: by its quality, for its star (LevelType 1), its level (2)
        /// and its first five souls (3 to 7), each at that level.
        /// </summary>
        private static List<Dictionary<string, string>> ResolveRows(PetInst pet)
        {
            var found = new List<Dictionary<string, string>>();
            int quality = Tables.Int(PetRow(pet.PetTemplateID, pet.StarLevel), "PetQualityType");
            var levels = new List<int> { pet.StarLevel, pet.Level };
            for (int i = 0; i < 5; i++) {
                levels.Add(i < pet.pet_soul_data.pet_soul_list.Count ? pet.pet_soul_data.pet_soul_list[i] : 0);
            }
            for (int type = 1; type <= levels.Count; type++) {
                int level = levels[type - 1];
                Dictionary<string, string> row = Tables.Rows("Pet_Resolve").Find(r => Tables.Int(r, "PetQualityType") == quality && Tables.Int(r, "LevelType") == type
                    && Tables.Int(r, "MinLevel") <= level && level <= Tables.Int(r, "MaxLevel"));
                if (row != null) {
                    found.Add(row);
                }
            }
            return found;
        }

        /// <summary>The pets resolved pay their rows' costs (ReqType1 gold or diamonds) and give their items (ResultID1, 2).</summary>
        private void OnRequestDividePet(RequestDividePet msg)
        {
            List<PetInst> pets = role.pets.FindAll(p => msg.pets.Contains(p.PetInstID));
            int gold = 0, diamonds = 0;
            var gains = new List<Dictionary<string, string>>();
            foreach (PetInst pet in pets) {
                foreach (Dictionary<string, string> row in ResolveRows(pet)) {
                    int type = Tables.Int(row, "ReqType1"), count = Tables.Int(row, "ReqCount1");
                    gold += type == TELNERIO.Common.PublicConsumeDef.ConsumeType.MONEY ? count : 0;
                    diamonds += type == TELNERIO.Common.PublicConsumeDef.ConsumeType.SMONEY || type == TELNERIO.Common.PublicConsumeDef.ConsumeType.BIND_SMONEY ? count : 0;
                    gains.Add(row);
                }
            }
            if (pets.Count == 0 || !role.Pay(new Dictionary<ushort, int>(), gold, diamonds)) {
                RefusePet(0, PetOptType.DIVIDE, PetOptResultCode.FAIL_OWNER_NO_MONEY_ENOUGH);
                return;
            }
            foreach (PetInst pet in pets) {
                RemovePet(pet);
            }
            foreach (Dictionary<string, string> row in gains) {
                foreach (string i in new[] { "1", "2" }) {
                    if (Tables.Int(row, "ResultID" + i) != 0 && Tables.Int(row, "ResultCount" + i) != 0) {
                        role.AddItem((ushort)Tables.Int(row, "ResultID" + i), (ushort)Tables.Int(row, "ResultCount" + i));
                    }
                }
            }
        }

        private void RefusePet(ulong pet, int op, int code)
        {
            Send(new NotifyPetOptFail { pet_id = pet, pet_opt_type = (ushort)op, result_code = (ushort)code });
        }

        /// <summary>A Pet_Template row of that template and star level, or null.</summary>
        private static Dictionary<string, string> PetRow(ushort template, int star)
        {
            return Tables.Rows("Pet_Template").Find(r => Tables.Int(r, "PetTemplateID") == template && Tables.Int(r, "PetStarLevel") == star);
        }

        /// <summary>A star takes the recipe of the pet's CraftID (Craft_Product 32); the top star has no next row.</summary>
        private void OnRequestPetRaiseStar(RequestPetRaiseStar msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            Dictionary<string, string> row = pet == null ? null : PetRow(pet.PetTemplateID, pet.StarLevel);
            if (row == null || PetRow(pet.PetTemplateID, pet.StarLevel + 1) == null) {
                RefusePet(msg.pet_id, PetOptType.RAISE_STAR, PetOptResultCode.FAIL_FULL_LEVEL);
            } else if (!role.PayRecipe(RoleState.Recipe("Craft_Product", ProductType.PET_STAR, Tables.Int(row, "CraftID")))) {
                RefusePet(msg.pet_id, PetOptType.RAISE_STAR, PetOptResultCode.FAIL_LIMIT_ITEM);
            } else {
                pet.StarLevel++;
                Send(new ReplyPetRaiseStar { pet_id = pet.PetInstID, star_level = pet.StarLevel });
            }
        }

        /// <summary>
        /// A pet at the top of its step (ROLE_REINCARNATE_LEVEL levels, Public_GlobalParameter 236)
        /// and below its owner pays the step's recipe (Craft_Product 31) and starts the next step.
        /// </summary>
        private void OnRequestPetReincarnate(RequestPetReincarnate msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            int span = Math.Max(1, Tables.Int("Public_GlobalParameter", 236, "Parameter"));
            int step = pet == null ? 0 : (pet.Level + span - 1) / span * span;
            if (pet == null || pet.Level < 100 + pet.InitSocialLevel - 1) {
                RefusePet(msg.pet_id, PetOptType.REINCARNATE, PetOptResultCode.FAIL_PET_LEVEL_LIMIT);
            } else if (pet.Level >= role.ws.level) {
                RefusePet(msg.pet_id, PetOptType.REINCARNATE, PetOptResultCode.FAIL_PET_LEVEL_GT_OWNER);
            } else if (!role.PayRecipe(RoleState.Recipe("Craft_Product", ProductType.PET_REINCARNATE, step))) {
                RefusePet(msg.pet_id, PetOptType.REINCARNATE, PetOptResultCode.FAIL_LIMIT_ITEM);
            } else {
                pet.Level = (ushort)(step + 1);
                Send(new ReplyPetReincarnate { pet_id = pet.PetInstID, pet_inst_data = pet });
            }
        }

        /// <summary>A soul (type 1 to 5) rises a level by the recipe Craft_Product 33 + type - 1 at its level; none at the top.</summary>
        private void OnRequestPetRaiseSoul(RequestPetRaiseSoul msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet == null || msg.pet_soul_type < 1) {
                return;
            }
            List<ushort> souls = pet.pet_soul_data.pet_soul_list;
            while (souls.Count < msg.pet_soul_type) {
                souls.Add(0);
            }
            if (!role.PayRecipe(RoleState.Recipe("Craft_Product", ProductType.PET_SOUL_1 + msg.pet_soul_type - 1, souls[msg.pet_soul_type - 1]))) {
                RefusePet(msg.pet_id, PetOptType.UPGRADE, PetOptResultCode.FAIL_SOUL_FULL_LEVEL);
                return;
            }
            souls[msg.pet_soul_type - 1]++;
            Send(new NotifyPetSoulChange { pet_id = pet.PetInstID, pet_soul_type = msg.pet_soul_type, soul_level = souls[msg.pet_soul_type - 1] });
        }

        /// <summary>Each slot bought costs its Container_Extend row (container PET_SKILL, the nth slot).</summary>
        private void OnRequestExpandPetSkillSlots(RequestExpandPetSkillSlots msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet == null) {
                return;
            }
            int diamonds = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("Container_Extend")) {
                int n = Tables.Int(row, "ContainerExtendCount");
                if (Tables.Int(row, "ContainerType") == ContainerType.PET_SKILL && n > pet.SkillSlotsExpandCount && n <= pet.SkillSlotsExpandCount + msg.operation_num) {
                    diamonds += Tables.Int(row, "ExtendConsumeCount1") + Tables.Int(row, "ExtendConsumeCount2");
                }
            }
            if (!role.Pay(new Dictionary<ushort, int>(), 0, diamonds)) {
                RefusePet(msg.pet_id, PetOptType.EXPAND_SKILL_SLOTS, PetOptResultCode.FAIL_OWNER_NO_SMONEY_ENOUGH);
                return;
            }
            pet.SkillSlotsExpandCount += msg.operation_num;
            pet.EmptySkillSlotsCount += msg.operation_num;
            Send(new NotifyPetSkillSlotsExpand { pet_id = pet.PetInstID, expand_count = pet.SkillSlotsExpandCount, empty_slots_count = pet.EmptySkillSlotsCount });
        }

        /// <summary>
        /// A book (its item's CommonField1 is the skill) is used up: the skill takes an empty slot,
        /// or replaces the same skill line's lower level, or the first skill not locked.
        /// </summary>
        private void OnRequestLearnSkill(RequestLearnSkill msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            ItemInstData book;
            if (pet == null || !role.items.TryGetValue(msg.bag_item_slot_id, out book)) {
                RefusePet(msg.pet_id, PetOptType.LEARN_SKILL, PetOptResultCode.FAIL_NOT_FOUND_ITEM);
                return;
            }
            ushort skill = (ushort)Tables.Int("Item_Template", book.template_id, "CommonField1");
            Dictionary<string, string> learn = Tables.Row("Skill_Template", skill);
            int place = pet.Skills.FindIndex(s => Tables.Int("Skill_Template", s, "SkillTemplateBase") == Tables.Int(learn, "SkillTemplateBase"));
            bool up = place >= 0;
            if (place < 0 && pet.EmptySkillSlotsCount == 0) {
                place = pet.Skills.FindIndex(s => msg.lock_skill_list == null || !msg.lock_skill_list.Contains(s));
            }
            int locks = msg.lock_skill_list == null ? 0 : msg.lock_skill_list.Count;
            int lockPrice = Tables.Formula(1002, locks);
            if (learn == null || (place < 0 && pet.EmptySkillSlotsCount == 0) || !role.Pay(new Dictionary<ushort, int>(), 0, lockPrice)) {
                RefusePet(msg.pet_id, PetOptType.LEARN_SKILL, PetOptResultCode.FAIL_INVALID_SKILL_UP);
                return;
            }
            role.TakeItem(msg.bag_item_slot_id, 1);
            if (place < 0) {
                pet.Skills.Add(skill);
                pet.EmptySkillSlotsCount--;
            } else {
                pet.Skills[place] = skill;
            }
            Send(new ReplyLearnSkill {
                pet_id = pet.PetInstID, is_skill_up = up, place_skill_idx = (short)place, new_skill_id = skill, is_learn_successful = true,
                empty_skill_slots_count = pet.EmptySkillSlotsCount,
            });
        }

        /// <summary>A ride not yet had is activated for its Ride_Product activate row's cost.</summary>
        private void OnRequestActivateRide(RequestActivateRide msg)
        {
            if (role.pets.Exists(p => p.PetTemplateID == msg.ride_template_id)) {
                Send(new NotifyPetOptFail { result_code = 1 });
                return;
            }
            if (!role.PayRecipe(RoleState.Recipe("Ride_Product", RideProductType.RIDE_ACTIVATE, msg.ride_template_id, 0))) {
                RefusePet(0, PetOptType.RIDE_ACTIVATE, PetOptResultCode.FAIL_LIMIT_ITEM);
                return;
            }
            PetInst ride = role.NewPet(msg.ride_template_id, "", 1);
            Send(new NotifyPetNew { pet_inst = ride, src_log_type = LogEventActiveType.RIDE_ACTIVATE });
        }

        private void OnRequestPetSetRide(RequestPetSetRide msg)
        {
            PetInst ride = role.Pet(msg.pet_id);
            if (ride == null) {
                Send(new NotifyPetOptFail { pet_id = msg.pet_id, result_code = 1 });
                return;
            }
            role.ridePet = msg.is_cancel ? 0 : ride.PetInstID;
            Send(new ReplyPetSetRide { pet_id = ride.PetInstID, is_cancel = msg.is_cancel });
            ToWorld(new NotifyPetSetRide { owner_aoi_id = role.id, pet_template_id = msg.is_cancel ? (ushort)0 : ride.PetTemplateID, pet_star_lv = ride.StarLevel });
        }

        /// <summary>A ride's recipe (Ride_Product by type, ride template and level) is paid; its ResultLevel is the new level.</summary>
        private int PayRide(PetInst ride, int type, int level)
        {
            Dictionary<string, string> row = ride == null ? null : RoleState.Recipe("Ride_Product", type, ride.PetTemplateID, level);
            return row != null && role.PayRecipe(row) ? Tables.Int(row, "ResultLevel") : -1;
        }

        private void OnRequestRideStar(RequestRideStar msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            int level = PayRide(ride, RideProductType.RIDE_STAR, ride == null ? 0 : ride.StarLevel);
            if (level < 0) {
                RefusePet(msg.ride_id, PetOptType.RIDE_STAR, PetOptResultCode.FAIL_LIMIT_ITEM);
                return;
            }
            ride.StarLevel = (ushort)level;
            Send(new NotifyRideStarData { ride_id = ride.PetInstID, star_lv = ride.StarLevel });
        }

        private void OnRequestRideStrengthen(RequestRideStrengthen msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            int level = PayRide(ride, RideProductType.RIDE_STRENGTHEN, ride == null ? 0 : ride.SocialLevel);
            if (level < 0) {
                RefusePet(msg.ride_id, PetOptType.RIDE_STRENGTHEN, PetOptResultCode.FAIL_LIMIT_ITEM);
                return;
            }
            ride.SocialLevel = (ushort)level;
            Send(new NotifyRideStrengthenData { ride_id = ride.PetInstID, strengthen_lv = ride.SocialLevel });
        }

        /// <summary>
        /// Feeding: each item's RideImproveExp (Item_Template) adds to the ride's exp; a full level
        /// (Ride_Improve UpperExp of the ride and its level) rolls over to the next.
        /// </summary>
        private void OnRequestImproveRide(RequestImproveRide msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            ItemInstData feed;
            if (ride == null || msg.count == 0 || !role.items.TryGetValue(msg.bag_global_idx, out feed) || feed.stack_count < msg.count
                || Tables.Int("Item_Template", feed.template_id, "RideImproveExp") <= 0) {
                RefusePet(msg.ride_id, PetOptType.RIDE_IMPROVE, PetOptResultCode.FAIL_NOT_FOUND_ITEM);
                return;
            }
            ride.Exp += Tables.Int("Item_Template", feed.template_id, "RideImproveExp") * msg.count;
            role.TakeItem(msg.bag_global_idx, msg.count);
            Dictionary<string, string> row;
            while ((row = Tables.Rows("Ride_Improve").Find(r => Tables.Int(r, "ID") == ride.PetTemplateID && Tables.Int(r, "Level") == ride.Level)) != null
                && ride.Exp >= Tables.Int(row, "UpperExp") && Tables.Rows("Ride_Improve").Exists(r => Tables.Int(r, "ID") == ride.PetTemplateID && Tables.Int(r, "Level") == ride.Level + 1)) {
                ride.Exp -= Tables.Int(row, "UpperExp");
                ride.Level++;
            }
            Send(new NotifyImproveRideData { ride_id = ride.PetInstID, improve_lv = ride.Level, improve_exp = (ushort)ride.Exp });
        }

        /// <summary>
        /// A train pays Ride_Product 4 and rolls each stat's change within its Ride_Train row
        /// (MinValue..MaxValue, kept within 0..LimitValue); agreeing keeps the changes, refusing drops them.
        /// </summary>
        private void OnRequestTrainRide(RequestTrainRide msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            if (ride == null || PayRide(ride, RideProductType.RIDE_TRAIN, 0) < 0) {
                RefusePet(msg.ride_id, PetOptType.TRAIN, PetOptResultCode.FAIL_LIMIT_ITEM);
                return;
            }
            RideTrainData t = ride.ride_train_data ?? (ride.ride_train_data = new RideTrainData());
            t.hp_max_delta = TrainDelta(ride, t.pre_hp_max, 7);
            t.power_max_delta = TrainDelta(ride, t.pre_power_max, 13);
            t.attack_delta = TrainDelta(ride, t.pre_attack, 18, 19);
            t.magic_armor_delta = TrainDelta(ride, t.pre_magic_armor, 23);
            t.melee_armor_delta = TrainDelta(ride, t.pre_melee_armor, 22);
            Send(new NotifyRideTrainResult { pet_id = ride.PetInstID, train_data = t, pet_opt_type = PetOptType.TRAIN });
        }

        private int TrainDelta(PetInst ride, int had, params int[] properties)
        {
            Dictionary<string, string> row = Tables.Rows("Ride_Train").Find(r => Tables.Int(r, "ID") == ride.PetTemplateID && Array.IndexOf(properties, Tables.Int(r, "PropertyType")) >= 0);
            if (row == null) {
                return 0;
            }
            int to = had + _luck.Next(Tables.Int(row, "MinValue"), Tables.Int(row, "MaxValue") + 1);
            return Math.Max(0, Math.Min(Tables.Int(row, "LimitValue"), to)) - had;
        }

        private void OnRequestRideTrainResult(RequestRideTrainResult msg)
        {
            PetInst ride = role.Pet(msg.pet_id);
            RideTrainData t = ride == null ? null : ride.ride_train_data;
            if (t == null) {
                return;
            }
            if (msg.is_agree) {
                t.pre_hp_max += t.hp_max_delta;
                t.pre_power_max += t.power_max_delta;
                t.pre_attack += t.attack_delta;
                t.pre_magic_armor += t.magic_armor_delta;
                t.pre_melee_armor += t.melee_armor_delta;
            }
            t.hp_max_delta = t.power_max_delta = t.attack_delta = t.magic_armor_delta = t.melee_armor_delta = 0;
            Send(new NotifyRideTrainResult { pet_id = ride.PetInstID, train_data = t, pet_opt_type = PetOptType.TRAIN });
        }

        /// <summary>The price of a public action (Public_ActionConsume at the role's level, its Public_ActionFormula for count) and its consume type.</summary>
        private int ActionPrice(int action, int count, out int consumeType)
        {
            Dictionary<string, string> price = ActionRow("Public_ActionConsume", action);
            consumeType = Tables.Int(price, "ConsumeType");
            return Tables.Formula(Tables.Int(price, "FormulaID"), count);
        }

        /// <summary>
        /// The pet egg draws (DRAW_PET_EGG_1, _5, _10): paid by their price, each draw one of the
        /// world's pet_egg lines (a pet template or an item and count), the pets carried; refused
        /// (no room, code 6) when the pets drawn would pass the role's pet slots. False for
        /// another public action (Guild.cs answers those).
        /// </summary>
        private bool DrawPetEgg(ushort action)
        {
            int draws = action == PublicActionType.DRAW_PET_EGG_1 ? 1 : action == PublicActionType.DRAW_PET_EGG_5 ? 5 : action == PublicActionType.DRAW_PET_EGG_10 ? 10 : 0;
            if (draws == 0) {
                return false;
            }
            List<string[]> egg = State.world.All("pet_egg"), drawn = new List<string[]>();
            for (int i = 0; i < draws && egg.Count > 0; i++) {
                drawn.Add(egg[_luck.Next(egg.Count)]);
            }
            int consumeType, price = ActionPrice(action, 0, out consumeType);
            int code = egg.Count == 0 ? 3
                : role.pets.FindAll(p => Tables.Int(PetRow(p.PetTemplateID, 0), "PetFunctionType") != 1).Count + drawn.FindAll(v => v[0] == "pet").Count > PetSlots() ? 6
                : !PayIn(consumeType, price) ? (consumeType == PublicActionConsumeType.MONEY ? 2 : 1) : 0;
            Send(new ReplyPublicAction { public_action_type = action, public_action_result_code = (ushort)code });
            if (code != 0) {
                return true;
            }
            var result = new NotifyDrawPetEggResult { pets = new List<ushort>(), items = new List<DrawPetEggResultItem>() };
            foreach (string[] v in drawn) {
                ushort template = ushort.Parse(v[1], CultureInfo.InvariantCulture);
                if (v[0] == "pet") {
                    result.pets.Add(template);
                    Send(new NotifyPetNew { pet_inst = role.NewPet(template, Tables.Row("Pet_Template", template)["PetName"], 1), src_log_type = (ushort)(LogEventActiveType.PET_DRAW_EGG1 + draws / 5) });
                } else {
                    ushort count = ushort.Parse(v[2], CultureInfo.InvariantCulture);
                    result.items.Add(new DrawPetEggResultItem { item_template_id = template, stack = count });
                    role.AddItem(template, count);
                }
            }
            Send(result);
            return true;
        }
    }
}
