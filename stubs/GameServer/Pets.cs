// Stands in for the game server's pet and ride service: each role's pets (seeded from world.txt)
// and rides, the list, summon and rest (seen by every role in the world), release, the remakes
// (reincarnate, star, soul, skill slots, resolve) and the rides' activate, mount, star,
// strengthen, improve and train.
using System.Collections.Generic;
using System.Globalization;
using TELNERIO.Common.PetDef;
using TELNERIO.Common.PetInstDef;
using TELNERIO.Proto.C2SS_Pet;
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

        public PetInst NewPet(ushort template, string name, ushort level)
        {
            var pet = new PetInst {
                PetInstID = _nextPet++, PetTemplateID = template, PetName = name, Level = level, Skills = new List<ushort>(),
                pet_soul_data = new PetSoulData { pet_soul_list = new List<ushort>() },
            };
            pets.Add(pet);
            return pet;
        }

        public PetInst Pet(ulong id)
        {
            return pets.Find(p => p.PetInstID == id);
        }

        private void SeedPets(WorldConfig world)
        {
            foreach (string[] v in world.All("pet")) {
                NewPet(ushort.Parse(v[0], CultureInfo.InvariantCulture), v[1], ushort.Parse(v[2], CultureInfo.InvariantCulture));
            }
        }
    }

    public sealed partial class Session
    {
        private const ushort PET_HOUSE_CARRY = 1, PET_SOUL_MAX = 10, RIDE_ACTIVATE_LOG = 21;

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

        private void EnterPets()
        {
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

        private void OnRequestDividePet(RequestDividePet msg)
        {
            foreach (ulong id in msg.pets) {
                PetInst pet = role.Pet(id);
                if (pet != null) {
                    RemovePet(pet);
                }
            }
        }

        private void OnRequestPetRaiseStar(RequestPetRaiseStar msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet != null) {
                pet.StarLevel++;
                Send(new ReplyPetRaiseStar { pet_id = pet.PetInstID, star_level = pet.StarLevel });
            }
        }

        private void OnRequestPetReincarnate(RequestPetReincarnate msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet != null) {
                pet.Level++;
                Send(new ReplyPetReincarnate { pet_id = pet.PetInstID, pet_inst_data = pet });
            }
        }

        private void OnRequestPetRaiseSoul(RequestPetRaiseSoul msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            List<ushort> souls = pet == null ? null : pet.pet_soul_data.pet_soul_list;
            if (pet == null || msg.pet_soul_type < 1) {
                return;
            }
            while (souls.Count < msg.pet_soul_type) {
                souls.Add(0);
            }
            if (souls[msg.pet_soul_type - 1] < PET_SOUL_MAX) {
                souls[msg.pet_soul_type - 1]++;
            }
            Send(new NotifyPetSoulChange { pet_id = pet.PetInstID, pet_soul_type = msg.pet_soul_type, soul_level = souls[msg.pet_soul_type - 1] });
        }

        private void OnRequestExpandPetSkillSlots(RequestExpandPetSkillSlots msg)
        {
            PetInst pet = role.Pet(msg.pet_id);
            if (pet != null) {
                pet.SkillSlotsExpandCount += msg.operation_num;
                pet.EmptySkillSlotsCount += msg.operation_num;
                Send(new NotifyPetSkillSlotsExpand { pet_id = pet.PetInstID, expand_count = pet.SkillSlotsExpandCount, empty_slots_count = pet.EmptySkillSlotsCount });
            }
        }

        private void OnRequestActivateRide(RequestActivateRide msg)
        {
            if (role.pets.Exists(p => p.PetTemplateID == msg.ride_template_id)) {
                Send(new NotifyPetOptFail { result_code = 1 });
                return;
            }
            PetInst ride = role.NewPet(msg.ride_template_id, "", 1);
            Send(new NotifyPetNew { pet_inst = ride, src_log_type = RIDE_ACTIVATE_LOG });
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

        private void OnRequestRideStar(RequestRideStar msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            if (ride != null) {
                ride.StarLevel++;
                Send(new NotifyRideStarData { ride_id = ride.PetInstID, star_lv = ride.StarLevel });
            }
        }

        private void OnRequestRideStrengthen(RequestRideStrengthen msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            if (ride != null) {
                ride.SocialLevel++;
                Send(new NotifyRideStrengthenData { ride_id = ride.PetInstID, strengthen_lv = ride.SocialLevel });
            }
        }

        private void OnRequestImproveRide(RequestImproveRide msg)
        {
            PetInst ride = role.Pet(msg.ride_id);
            if (ride != null) {
                ride.Level++;
                Send(new NotifyImproveRideData { ride_id = ride.PetInstID, improve_lv = ride.Level, improve_exp = 0 });
            }
        }
    }
}
