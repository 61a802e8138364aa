/*
 * Connects the server's pet and ride messages to the local pet records, and sends pet requests
 * back to the server. The constructor registers one handler per message type with MessageCenter
 * and installs this object as PetManager's instance and manager listener. Incoming messages are
 * written into PetManager or into individual PetInst objects, or straight onto visible Player
 * objects. The listener callbacks further down route each change to one side or the other. If a
 * pet's template can fight, the change goes to the pet remake views; otherwise it goes to the ride
 * remake and check views. Instance() must run once before any pet message can be handled, because
 * that is the only place the registrations happen.
 */
using Data;
using Module;
using PKit;
using System;
using System.Collections.Generic;
using TELNERIO.Common.PetInstDef;
using TELNERIO.Proto.C2SS_Pet;
using TELNERIO.Proto.SS2C_Pet;
using UnityEngine;
using World;
using World.AoI;
using PetInst = World.PetInst;

namespace Game.GameLogic
{
    /// <summary>
    /// A singleton that consumes network messages and implements both listener interfaces. The
    /// fight-or-ride routing in the callbacks depends on the template's CanFight. When the instance
    /// returns no template, the template is looked up by its id instead.
    /// </summary>
    public class PetLogic : LogicBase, IPetInstListener, IPetManagerListener
    {
        /// <summary>
        /// Created on the first call to Instance() and then reused. Clear() does not reset it, so
        /// the constructor's registrations are made only once.
        /// </summary>
        private static PetLogic s_instance;
        //--------------------------------------------------------------------------------------------------
        public PetLogic()
        {
            // Every handler is registered inside the constructor. No pet message is dispatched
            // here until Instance() has been called at least once.
            MessageCenter.Instance().Register<NotifyRolePetInfo>(new MessageHandler<NotifyRolePetInfo>(this.OnNetNotifyRolePetInfo));
            MessageCenter.Instance().Register<NotifyPetOptFail>(new MessageHandler<NotifyPetOptFail>(this.OnNetNotifyPetOptFail));
            MessageCenter.Instance().Register<ReplyPetList>(new MessageHandler<ReplyPetList>(this.OnNetReplyPetList));
            MessageCenter.Instance().Register<NotifyPetFightVisible>(new MessageHandler<NotifyPetFightVisible>(this.OnNetNotifyPetFightVisible));
            MessageCenter.Instance().Register<NotifyPetNew>(new MessageHandler<NotifyPetNew>(this.OnNetNotifyPetNew));
            MessageCenter.Instance().Register<NotifyPetFight>(new MessageHandler<NotifyPetFight>(this.OnNetNotifyPetFight));
            MessageCenter.Instance().Register<NotifyPetSetRide>(new MessageHandler<NotifyPetSetRide>(this.OnNetNotifyPetSetRide));
            MessageCenter.Instance().Register<NotifyReadyCastSkill>(new MessageHandler<NotifyReadyCastSkill>(this.OnNetNotifyReadyCastSkill));
            MessageCenter.Instance().Register<NotifyPetRemove>(new MessageHandler<NotifyPetRemove>(this.OnNetNotifyPetRemove));
            MessageCenter.Instance().Register<NotifyPetUpgrade>(new MessageHandler<NotifyPetUpgrade>(this.OnNetNotifyPetUpgrade));
            MessageCenter.Instance().Register<ReplyPetRaiseStar>(new MessageHandler<ReplyPetRaiseStar>(this.OnNetReplyPetRaiseStar));
            MessageCenter.Instance().Register<NotifyPetSkillSlotsExpand>(new MessageHandler<NotifyPetSkillSlotsExpand>(this.OnNetNotifyPetSkillSlotsExpand));
            MessageCenter.Instance().Register<ReplyLearnSkill>(new MessageHandler<ReplyLearnSkill>(this.OnNetReplyLearnSkill));
            MessageCenter.Instance().Register<ReplyPetReincarnate>(new MessageHandler<ReplyPetReincarnate>(this.OnNetReplyPetReincarnate));
            MessageCenter.Instance().Register<NotifyRideStrengthenData>(new MessageHandler<NotifyRideStrengthenData>(this.OnNetNotifyRideStrengthenData));
            MessageCenter.Instance().Register<NotifyRideStarData>(new MessageHandler<NotifyRideStarData>(this.OnNetNotifyRideStarData));
            MessageCenter.Instance().Register<NotifyImproveRideData>(new MessageHandler<NotifyImproveRideData>(this.OnNetNotifyImproveRideData));
            MessageCenter.Instance().Register<NotifyRideTrainResult>(new MessageHandler<NotifyRideTrainResult>(this.OnNetNotifyRideTrainResult));
            MessageCenter.Instance().Register<ReplyPetSetRide>(new MessageHandler<ReplyPetSetRide>(this.OnNetReplyPetSetRide));
            MessageCenter.Instance().Register<NotifyPetSoulChange>(new MessageHandler<NotifyPetSoulChange>(this.OnNetNotifyPetSoulChange));
            MessageCenter.Instance().Register<NotifyPetRideStrengthenFailCount>(new MessageHandler<NotifyPetRideStrengthenFailCount>(this.OnNetNotifyPetRideStrengthenFailCount));
            MessageCenter.Instance().Register<NotifyPetRideStarFailCount>(new MessageHandler<NotifyPetRideStarFailCount>(this.OnNetNotifyPetRideStarFailCount));
            // Setting this object as both listeners lets PetManager and its PetInst objects report
            // changes back through the IPetInstListener and IPetManagerListener methods below.
            PetManager.Instance().SetPetInstListener(this);
            PetManager.Instance().SetPetManagerListener(this);
        }
        public static PetLogic Instance()
        {
            if (s_instance == null)
            {
                s_instance = new PetLogic();
            }
            return s_instance;
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// The base state is cleared first and then PetManager's data. The message registrations
        /// and listener links made in the constructor are left in place.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            PetManager.Instance().Clear();
        }
        //网络监听 start----------------------------------------------------------------------------------
		/// <summary>
		/// 网络监听 坐骑性格更变
		/// </summary>
        private void OnNetNotifyPetSoulChange(NotifyPetSoulChange msg)
        {
            PetInst pet = PetManager.Instance().GetPetInst(msg.pet_id);
            if (pet == null)
            {
                // An unknown pet id is logged as an error and the message is dropped. Several
                // later handlers drop the same case silently.
                Log.Error("PetLogic.OnNetNotifyPetSoulChange can't find the ride:" + msg.pet_id);
                return;
            }

            // The soul type from the message is passed minus one, so a message type of 1 reaches
            // SetPetSoul as 0.
            pet.SetPetSoul(msg.pet_soul_type - 1, msg.soul_level);
        }
        /// <summary>
        /// 处理网络消息 坐骑训练反馈
        /// </summary>
        private void OnNetNotifyRideTrainResult(NotifyRideTrainResult data)
        {
            PetInst ride = PetManager.Instance().GetPetInst(data.pet_id);
            if (ride == null)
            {
                Log.Error("PetLogic.OnNetNotifyRideTrainResult can't find the ride:" + data.pet_id);
                return;
            }
            // The whole train_data block is handed to SetPetProperty in one call, without
            // per-field checks here.
            ride.SetPetProperty(data.train_data);
        }
		/// <summary>
		/// 处理网络消息 坐骑强化信息
		/// </summary>
        private void OnNetNotifyImproveRideData(NotifyImproveRideData data)
        {
            PetInst ride = PetManager.Instance().GetPetInst(data.ride_id);
            if (ride == null)
            {
                Log.Error("PetLogic.OnNetNotifyImproveRideData can't find the ride:" + data.ride_id);
                return;
            }

            // Level and experience both come from the message and replace the local values. Level
            // is written before experience.
            ride.SetPetLevel(data.improve_lv);
            ride.SetPetExp(data.improve_exp);      
        }
		/// <summary>
		/// 处理网络消息 坐骑升星信息
		/// </summary>
        private void OnNetNotifyRideStarData(NotifyRideStarData data)
        {
            PetInst ride = PetManager.Instance().GetPetInst(data.ride_id);
            if (ride == null)
            {
                Log.Error("PetLogic.OnNetNotifyRideStarData can't find the ride:" + data.ride_id);
                return;
            }
            // The old star level is read before the setter so that success can be found by
            // comparison. With an old level of 3 and a message level of 4 the branch runs. With a
            // message level of 3 it does not, and the fail count is left as it was.
            ushort oldStarLevel = ride.GetRideStarLevel();          
            ride.SetStarLevel(data.star_lv);
			// 成功
            if (data.star_lv > oldStarLevel)
            {
                // A successful rise resets the star fail count to 0. Otherwise the count changes
                // only through OnNetNotifyPetRideStarFailCount.
                ride.SetStarFailCount(0);
                SystemInfoManager.Instance().ShowSystemInfo(9310);
                // The main player's displayed star level is updated only when the upgraded ride
                // has the same template id as the main player's current ridable. The comparison
                // uses the template id, not the instance id.
                if (MainPlayer.Instance().GetRidable() == ride.PetTemplateID)
                {
                    MainPlayer.Instance().SetPetStarLevel(data.star_lv);
                }
            }
        }
		/// <summary>
		/// 处理网络消息 坐骑洗练信息
		/// </summary>
        private void OnNetNotifyRideStrengthenData(NotifyRideStrengthenData msg)
        {
            PetInst ride = PetManager.Instance().GetPetInst(msg.ride_id);
            if (ride == null)
            {
                Log.Error("PetLogic.OnNetNotifyRideStrengthenData can't find the ride:" + msg.ride_id);
                return;
            }
            // The same before-and-after comparison as the star handler: a strengthen level above
            // the old one counts as success, resets the fail count and shows notice 9307. Unlike
            // the star handler, nothing on MainPlayer is updated.
            ushort oldStrengthenLevel = ride.GetRideStrengthenLevel();
            ride.SetStrengthenLevel(msg.strengthen_lv);
			// 成功
            if (msg.strengthen_lv > oldStrengthenLevel)
            {
                ride.SetStrengthenFailCount(0);
                SystemInfoManager.Instance().ShowSystemInfo(9307);
            }
        }
		/// <summary>
		/// 处理网络消息 坐骑转生结果
		/// </summary>
        private void OnNetReplyPetReincarnate(ReplyPetReincarnate data)
        {
            // The reply carries a full instance record. It is given to AddPetInst as a whole
            // instead of being applied field by field to an existing PetInst.
            PetManager.Instance().AddPetInst(data.pet_inst_data);
        }
		/// <summary>
		/// 处理网络消息 请求学习技能的结果
		/// </summary>
        private void OnNetReplyLearnSkill(ReplyLearnSkill msg)
        {
			// 示例SS2C_Pet.ReplyLearnSkill
            PetInst pet = PetManager.Instance().GetPetInst(msg.pet_id);
            // Unlike the ride handlers, an unknown pet id here is dropped without logging.
            if (pet == null)
            {
                return;
            }
            // On failure, only the skill currently at place_skill_idx is named in notice 9121. The
            // index is bounds-checked against pet.Skills, so -1 or an index past the end shows
            // nothing. In every failure case the pet's skills stay unchanged.
            if (!msg.is_learn_successful)
            {
                if (msg.place_skill_idx >= 0 && msg.place_skill_idx < pet.Skills.Count)
                {
                    ushort forgetSkillId = pet.Skills[msg.place_skill_idx];
                    SkillTemplate skill = SkillTemplateData.Instance().GetSkillTemplate(forgetSkillId);
                    if (skill != null)
                    {
                        SystemInfoArgs args = new SystemInfoArgs(1);
                        args.SetValue(0, skill.Name);
                        SystemInfoManager.Instance().ShowSystemInfo(9121, args);
                    }
                }
                return;
            }
			// 学习技能成功
            SkillTemplate learnSkill = SkillTemplateData.Instance().GetSkillTemplate(msg.new_skill_id);
            // Without a template for the new skill, no notice is shown. The pet is not updated
            // either, because this return comes before UpdatePetSkill.
            if (learnSkill == null)
            {
                return;
            }
            // An index inside the list means an existing slot's old skill can be named. When
            // is_skill_up is set, notice 9120 gets the old name then the new name. Otherwise
            // notice 9118 gets the new name then the old one, so the argument order differs
            // between the two.
            if ((msg.place_skill_idx != -1) && msg.place_skill_idx < pet.Skills.Count)
            {
                ushort oldSkillId = pet.Skills[msg.place_skill_idx];
                SkillTemplate skill = SkillTemplateData.Instance().GetSkillTemplate(oldSkillId);
                if (skill != null)
                {
                    if (msg.is_skill_up)
                    {
                        SystemInfoArgs args = new SystemInfoArgs(2);
                        args.SetValue(0, skill.Name);
                        args.SetValue(1, learnSkill.Name);
                        SystemInfoManager.Instance().ShowSystemInfo(9120, args);
                    }
                    else
                    {
                        SystemInfoArgs args = new SystemInfoArgs(2);
                        args.SetValue(0, learnSkill.Name);
                        args.SetValue(1, skill.Name);
                        SystemInfoManager.Instance().ShowSystemInfo(9118, args);
                    }
                }
            }
            // Index -1 has its own notice, which names only the new skill. An index at or past the
            // list length matches neither branch, so no notice is shown, yet that index is still
            // passed to UpdatePetSkill.
            if (msg.place_skill_idx == -1)
            {
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, learnSkill.Name);
                SystemInfoManager.Instance().ShowSystemInfo(9119, args);
            }
            // The skill list is written only after the notices, so the branches above still read
            // the old skill id from pet.Skills before UpdatePetSkill overwrites it.
            pet.UpdatePetSkill(msg.place_skill_idx, msg.new_skill_id);
            pet.SetEmptySkillCount(msg.empty_skill_slots_count);
        }
        //网络监听 技能槽数量通知
        private void OnNetNotifyPetSkillSlotsExpand(NotifyPetSkillSlotsExpand msg)
        {
            PetInst pet = PetManager.Instance().GetPetInst(msg.pet_id);
            if (pet == null)
            {
                return;
            }
            // The extended slot count is set first, then the empty slot count. Both replace the
            // local values as sent.
            pet.SetSkillExtendCount(msg.expand_count);
            pet.SetEmptySkillCount(msg.empty_slots_count);
        }
        //网络监听 升星信息通知
        private void OnNetReplyPetRaiseStar(ReplyPetRaiseStar cmd)
        {
            PetInst pet = PetManager.Instance().GetPetInst(cmd.pet_id);
            if (pet == null)
            {
                return;
            }
            // Unlike OnNetNotifyRideStarData, this reply always shows notice 9113 without
            // comparing the old and new levels. It also leaves the star fail count untouched.
            pet.SetStarLevel(cmd.star_level);
            SystemInfoManager.Instance().ShowSystemInfo(9113);
            if (MainPlayer.Instance().GetRidable() == pet.PetTemplateID)
            {
                MainPlayer.Instance().SetPetStarLevel(cmd.star_level);
            }
        }
        //网络监听 宠物升级通知
        private void OnNetNotifyPetUpgrade(NotifyPetUpgrade msg)
        {
            // Gained experience is shown as HUD text over the main player's pet object. This
            // happens only when delta_exp is positive and MainPlayer is valid, and it runs even if
            // the pet id below turns out to be unknown.
            if (msg.delta_exp > 0)
            {
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, msg.delta_exp);
                string text = TextParser.Instance().ParseText(6018, args);
                if (MainPlayer.isValid)
                {
                    Pet pet = MainPlayer.Instance().GetPlayerPet();
                    if (pet != null)
                    {
                        pet.AddHudSystemInfo(text);
                    }
                }
            }
            PetInst wPet = PetManager.Instance().GetPetInst(msg.pet_id);
            if (wPet == null)
            {
                return;
            }
            // preLevel is captured before SetPetLevel so that the level-up effect and the step
            // check below run only when the level really changed.
            ushort preLevel = wPet.Level;
            wPet.SetPetExp(msg.exp);
            wPet.SetPetLevel(msg.level);
            //宠物升级重设自动断线
            AoILogic.Instance().ResetAutoDisconnectTimer();
            if (preLevel != msg.level)
            {
                // The effect plays on the main player's pet object, which is not looked up from
                // msg.pet_id. It plays only while that object's model is shown.
                Pet pet = MainPlayer.Instance().GetPlayerPet();
                if (pet != null && pet.IsShowUnitModel())
                {
                    pet.PlayAttachFX(GlobalStringData.FX_PET_LEVELUP,true);
                }
                // 突破状态
                ushort preStep = RoleDataLogic.GetCurReincarnateStep(preLevel);
                // Both levels are mapped to a reincarnate step. If a step boundary lies between
                // preLevel and msg.level, the two steps differ and notice 9110 is shown. A
                // level-up that stays inside one step shows nothing.
                ushort step = RoleDataLogic.GetCurReincarnateStep(msg.level);
                if (preStep != step)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(9110);
                }
            }
        }

        private void OnNetNotifyPetRemove(NotifyPetRemove msg)
        {
            // There is no lookup or logging here, so an unknown id goes straight to RemovePetInst.
            PetManager.Instance().RemovePetInst(msg.pet_id);
        }
		// 坐骑列表信息（运行阶段）
        private void OnNetNotifyRolePetInfo(NotifyRolePetInfo cmd)
        {
            // The slot limit, the carried count and the fight and ride template ids are copied
            // into PetManager. The same profile is also handed to MainPlayer, so both hold values
            // from one message.
            PetManager.Instance().SetOpenSlotCount(cmd.carry_pet_max);
            PetManager.Instance().SetPetCount(cmd.carry_pet_num);
            PetManager.Instance().SetFightPetID(cmd.role_pet_profile.fight_pet_template_id);
            PetManager.Instance().SetRidePetID(cmd.role_pet_profile.ride_pet_template_id);
            MainPlayer.Instance().SetPetData(cmd.role_pet_profile);
        }
		// 收到上马/下马/切换成功
        private void OnNetReplyPetSetRide(ReplyPetSetRide cmd)
        {
            PetManager pm = PetManager.Instance();
            // is_cancel maps to id 0, which this class treats as "none". For example, OnPetAdd
            // requests fighting only when GetFightPetID() is 0.
            ulong rideId = cmd.is_cancel ? 0uL : (ulong)cmd.pet_id;
            pm.SetRidePetID(rideId);
        }
		// 收到出战/休息成功
        private void OnNetNotifyPetFight(NotifyPetFight cmd)
        {
            PetManager pm = PetManager.Instance();
            // The same mapping as the ride reply: a rest result stores 0 as the fight pet id, and
            // anything else stores the pet id from the message.
            ulong fightId = cmd.is_cancel ? 0uL : (ulong)cmd.pet_id;
            pm.SetFightPetID(fightId);
        }
		// 技能冷却通知
        private void OnNetNotifyReadyCastSkill(NotifyReadyCastSkill cmd)
        {
            // This applies to any player found by AoI id among the managed objects, not only the
            // main player. The message is dropped silently if that player or its pet object is
            // absent.
            Player player = WorldSingleton<AoIObjectManager>.Instance().GetPlayerObject(cmd.role_aoi_id);
            if (player == null)
            {
                return;
            }
            Pet pet = player.GetPlayerPet();
            if (pet == null)
            {
                return;
            }
            pet.SetPetSkill(cmd.skill_id);
        }
		// 坐骑切换
        private void OnNetNotifyPetSetRide(NotifyPetSetRide cmd)
        {
            // Only the Player object is updated: ridable template, star level and pair flag.
            // PetManager's ride id is left as it is.
            Player player = WorldSingleton<AoIObjectManager>.Instance().GetPlayerObject(cmd.owner_aoi_id);
            if (player == null)
            {
                return;
            }
            player.SetRiable(cmd.pet_template_id);
            player.SetPetStarLevel(cmd.pet_star_lv);
            player.SetFightRidePair(cmd.is_pair_pets);
        }
		// 出战坐骑显示
        private void OnNetNotifyPetFightVisible(NotifyPetFightVisible cmd)
        {
            // Unlike OnNetNotifyPetSetRide, a missing player is logged as an error here.
            Player player = WorldSingleton<AoIObjectManager>.Instance().GetPlayerObject(cmd.owner_aoi_id);
            if (player == null)
            {
                Log.Error("PetLogic.OnNetNotifyPetFightVisible can't find player:" + cmd.owner_aoi_id);
                return;
            }
            player.SetPetFightData(cmd.pet_template_id, cmd.pet_name, cmd.is_pair_pets);
            // When the player is already in combat, the player's pet object, if any, is put into
            // combat at once. Otherwise nothing more happens.
            if (player.IsCombat())
            {
                Pet pet = player.GetPlayerPet();
                if (pet != null)
                {
                    pet.EnterCombat();
                }
            }
        }
		// 获取房间内宠物信息
        public void RequestPetList()
        {
            // The HasRequest flag makes this a one-shot request. The flag is set before sending,
            // so later calls send nothing until the flag is cleared elsewhere, and a lost reply is
            // not retried here.
            if (!PetManager.Instance().GetHasRequest())
            {
                PetManager.Instance().SetHasRequest(true);
				// 示例C2SS_Pet.RequestPetList
                RequestPetList req = new RequestPetList();
                req.owner_aoi_id = MainPlayer.Instance().GetAoIID();
                req.pet_house_type = (ushort)1;
                CommManager.Instance().Send(req);
            }
        }
		// 显示宠物界面
        public void OnTriggerPetButton()
        {
            // RequestPetList repeats the same check, so this outer test only skips a call. The
            // dialog opens immediately whether or not the list has arrived yet.
            if (!PetManager.Instance().GetHasRequest())
            {
                RequestPetList();
            }
            PetRemakeLogic.Instance().OpenPetRemakeDialog();
        }
		// 获取第一个宠物，设置战斗或休息
        private void InitPetFight()
        {
            // Acts on the first listed pet only. If any pet is fighting, pets[0] gets a rest
            // request; otherwise it gets a fight request. This holds even when the fighting pet is
            // not pets[0], and an empty list sends nothing.
            List<PetInst> pets = PetManager.Instance().pet_inst_list;
            if (pets.Count > 0)
            {
                if (PetManager.Instance().GetFightPetID() != 0uL)
                {
                    RequestSetPetFight(pets[0].PetInstID, false);
                }
                else
                {
                    RequestSetPetFight(pets[0].PetInstID, true);
                }
            }
        }
		// 操作失败
        private void OnNetNotifyPetOptFail(NotifyPetOptFail msg)
        {
            // Code 1 returns before the switch and code 10 is swallowed inside it. Every other
            // code is passed to HandlePetResultCode.
            if (msg.result_code == 1)
            {
                return;
            }

            switch (msg.result_code)
            {
                case 10:
                    break;
                default:
                    HandlePetResultCode(msg.pet_id, msg.pet_opt_type, msg.result_code);
                    break;
            }
        }
		/// <summary>
		/// 分类处理错误消息，按操作类型
		/// </summary>
        private void HandlePetResultCode(ulong id, ushort opType, ushort errorCode)
        {
            // Every code that reaches here is logged. Only code 35 also shows a notice, chosen by
            // operation type: 9311 for a star request, and 9308 for a strengthen request or any
            // other operation.
            Log.Error(string.Format("PetLogic.HandlePetResultCode opType:{0} errorCode:{1}", opType, errorCode));
            switch (errorCode)
            {
                case 35:
                    switch (opType)
                    {
                        case (ushort)TELNERIO.Common.PetDef.PetOptType.RIDE_STRENGTHEN://请求：宠物强化 
                            SystemInfoManager.Instance().ShowSystemInfo(9308);
                            break;
                        case (ushort)TELNERIO.Common.PetDef.PetOptType.RIDE_STAR://请求：宠物升阶
                            SystemInfoManager.Instance().ShowSystemInfo(9311);
                            break;
                        default:
                            SystemInfoManager.Instance().ShowSystemInfo(9308);
                            break;
                    }
                    
                    break;
            }
        }

		/// <summary>
		/// 处理新增宠物
		/// </summary>
        private void OnNetNotifyPetNew(NotifyPetNew cmd)
        {
            // The add prompt is skipped when the log type is ride activation. Notice 9302 below is
            // shown for any new pet whose template can ride, regardless of that check.
            if (cmd.src_log_type != (ushort)TELNERIO.Common.LogDef.LogEventActiveType.RIDE_ACTIVATE)
            {
                PromptAddPet(cmd.pet_inst.PetTemplateID);
            }
            // The instance is added before the template lookup. If petTem comes back null, IsRide
            // looks the template up again by id and returns false when that fails too.
            PetManager.Instance().AddPetInst(cmd.pet_inst);
            PetTemplate petTem = PetTemplateData.Instance().GetPetTemplate(cmd.pet_inst.PetTemplateID);
            if (IsRide(cmd.pet_inst.PetTemplateID, petTem))
            {
                SystemInfoManager.Instance().ShowSystemInfo(9302);
            }
        }
		// 全部宠物信息
        private void OnNetReplyPetList(ReplyPetList cmd)
        {
            // Only a carry-house list for the main player is accepted; any other house type or
            // owner leaves man null and the reply is ignored. The fight and ride ids are set
            // before any pet is added, so an OnPetAdd raised while adding already sees the
            // server's fight id.
            PetInstManager man = null;
            if (cmd.pet_house_type == (ushort)TELNERIO.Common.PetDef.PetHouseType.CARRY)
            {
                if (cmd.owner_aoi_id == MainPlayer.Instance().GetAoIID())
                {
                    man = PetManager.Instance();
                    PetManager.Instance().InitFightPetID(cmd.fight_pet_id);
                    PetManager.Instance().InitRidePetID(cmd.ready_ride_pet_id);
                }
            }
            if (man == null)
            {
                return;
            }
            // An empty list adds nothing, but the fight and ride ids above have already been
            // applied.
            foreach (var data in cmd.pet_list)
            {
                man.AddPetInst(data);
            }
        }
		/// <summary>
		/// 是否已达最大转生等级
		/// </summary>
        public static bool IsMaxReincarnateLevel(ushort level)
        {
            // The level is mapped to a reincarnation level and looked up as a PET_REINCARNATE
            // craft product. A missing product row is read as "no further reincarnation", so null
            // means the maximum has been reached.
            ushort reincarnateLvl = RoleDataLogic.GetReincarnateRequireLevel(level);
            CraftProductTemplate craftTem = CraftProductData.Instance().GetCraftProductTemplate((ushort)TELNERIO.Common.CraftProductDef.ProductType.PET_REINCARNATE, reincarnateLvl);
            return (craftTem == null);
        }
        public static bool IsMaxStar(ushort star)
        {
            // The comparison is inclusive: a star equal to MAX_PET_STAR already counts as the
            // maximum.
            return star >= GlobalValueData.MAX_PET_STAR;
        }
		/// <summary>
		/// 请求 宠物出战
		/// </summary>
        private void RequestSetPetFight(ulong id, bool isFight)
        {
            // Only fight requests are checked; a rest request is sent without looking the pet up.
            // An unknown id with isFight true yields a null pet, which fails CanSetPetFight while
            // the pre-check is on, so nothing is sent.
            if (isFight)
            {
                PetInst pet = PetManager.Instance().GetPetInst(id);
                if (!CanSetPetFight(pet))
                {
                    return;
                }
            }
			// 示例C2SS_Pet.RequestPetFight
            RequestPetFight cmd = new RequestPetFight();
            cmd.pet_id = id;
            cmd.is_cancel = (!isFight);
            CommManager.Instance().Send(cmd);
        }
        //请求宠物出战
        public void RequestSetPetFight(PetInst petInst, bool isFight)
        {
            // Same flow as the private overload, but petInst is read for its id even on rest
            // requests, so it must not be null here.
            if (isFight)
            {
                if (!CanSetPetFight(petInst))
                {
                    return;
                }
            }
			// 示例C2SS_Pet.RequestPetFight
            RequestPetFight cmd = new RequestPetFight();
            cmd.pet_id = petInst.PetInstID;
            cmd.is_cancel = (!isFight);
            CommManager.Instance().Send(cmd);
        }
		/// <summary>
		/// 请求 上马/下马/切换
		/// </summary>
        public void RequestSetPetRide(ulong id, bool isRide)
        {
			// 示例C2SS_Pet.RequestPetSetRide
            RequestPetSetRide cmd = new RequestPetSetRide();
            // Sent without client-side checks. The result comes back through OnNetReplyPetSetRide,
            // which stores the new ride id or 0.
            cmd.pet_id = id;
            cmd.is_cancel = (!isRide);
            CommManager.Instance().Send(cmd);
        }
		// 是否可出战
        private bool CanSetPetFight(PetInst pet, bool tipError = true)
        {
            // When DebugLogic's pre-check is off, this returns true for any pet, null included.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }
            if (pet == null)
            {
                return false;
            }
            // A pet may be at most PET_OVER_LEVEL levels above the player. With a player level of
            // 30 and PET_OVER_LEVEL of 5, level 35 passes and level 36 fails with notice 9103 when
            // tipError is set.
            if (pet.Level > (MainPlayer.Instance().GetLevel() + GlobalValueData.PET_OVER_LEVEL))
            {
                if (tipError)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(9103);
                }
                return false;
            }
            PetTemplate template = pet.GetPetTemplate();
            if (template == null)
            {
                return false;
            }
            if (!template.CanFight())
            {
                if (tipError)
                {
                    Log.Error("PetLogic.CanSetPetFight can't fight ");
                }
                return false;
            }
            return true;
        }
		// 是否可骑乘
        private bool CanSetPetRide(PetInst pet, bool tipError)
        {
            // With the pre-check on, pet and its template must both be non-null, because CanRide
            // is called on them directly.
            if (!DebugLogic.Instance().GetClientPreCheck())
            {
                return true;
            }
            if (!pet.GetPetTemplate().CanRide())
            {
                if (tipError)
                {
                    Log.Error("PetLogic.CanSetPetFight can't ride ");
                }
                return false;
            }
            return true;
        }
		/// <summary>
		/// 请求 随机放生-请求放生宠物-请求放生多个-请求坐骑放生
		/// </summary>
        public void RequestDropPet(ulong id)
        {
			// 示例C2SS_Pet.RequestPetFree
            RequestPetFree req = new RequestPetFree();
            // Only the id is sent. No local check is made, and the local list is not changed here;
            // removal happens when NotifyPetRemove arrives.
            req.pet_id = id;
            CommManager.Instance().Send(req);
        }
        //IPetInstListener 方法
        public void OnPetExpired(PetInst remove)
        {

        }
        /// <summary>
        /// Skill changes first refresh RoleImprove_Pet. They then go to the pet remake views for
        /// fight-capable templates and to the ride remake views for all others.
        /// </summary>
        public void OnPetSkillAdd(PetInst pet, int petSkillIdx, ushort skillId)
        {
            RoleImprove_Pet.Instance().OnPetSkillChange();
            if (IsFight(pet))
            {
                PetRemakeLogic.Instance().OnPetSkillUpdate(pet, petSkillIdx);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetSkillUpdate(pet, petSkillIdx);
            }
        }
        /// <summary>
        /// Same routing as OnPetSkillAdd. The old skill id is received but not used in this
        /// routing.
        /// </summary>
        public void OnPetSkillUpdate(PetInst pet, int petSkillIdx, ushort oldSkillId)
        {
            RoleImprove_Pet.Instance().OnPetSkillChange();
            if (IsFight(pet))
            {
                PetRemakeLogic.Instance().OnPetSkillUpdate(pet, petSkillIdx);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetSkillUpdate(pet, petSkillIdx);
            }
        }
        public void OnPetLockChange(PetInst pet)
        {

        }
        public void OnPetLevelChange(PetInst pet)
        {
            // The pet remake views get every level change. The branches below decide what else is
            // notified.
            PetRemakeLogic.Instance().OnPetLevelChange(pet);
            // pet.IsFight() is the instance's own method, while IsFight(pet) is the static
            // template test below. The warning needs both to hold.
            if (pet.IsFight())
            {
                RoleImprove_Pet.Instance().OnPetPropertyChange();
                if (IsFight(pet))
                {
                    // The warning uses >=, so it fires at exactly the level CanSetPetFight still
                    // allows. With player 30 and offset 5, it shows at 35, one level before
                    // fighting is refused at 36.
                    if (pet.Level >= MainPlayer.Instance().GetLevel() + GlobalValueData.PET_OVER_LEVEL)
                    {
                        SystemInfoManager.Instance().ShowSystemInfo(9105);
                    }
                }
            }
            // Non-fight templates also notify the ride views. The red point refresh at the end
            // runs for every pet.
            if (!IsFight(pet))
            {
                RideRemakeLogic.Instance().OnPetLevelChange(pet);
                RideRemakeCheckLogic.Instance().OnPetLevelChange(pet);
            }
            PetRemakeLogic.Instance().OnPetRedPointFactorChange();
        }
        public void OnPetCanReincarnate(PetInst pet)
        {
            // Only the instance's IsFight state matters here; the template test is not used.
            if (pet.IsFight())
            {
                TutorialLogic.Instance().OnTriggerPetCanReincarnate();
                SystemInfoManager.Instance().ShowSystemInfo(9106);
            }
        }
        public void OnPetExpChange(PetInst pet)
        {
            // Experience changes go to exactly one side: the pet remake views for fight templates,
            // or both ride view classes otherwise.
            if (IsFight(pet))
            {
                PetRemakeLogic.Instance().OnPetExpChange(pet);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetExpChange(pet);
                RideRemakeCheckLogic.Instance().OnPetExpChange(pet);
            }
        }
        public void OnPetCombatValueChange(PetInst pet)
        {

        }
        public void OnPetAdd(PetInst pet)
        {
            // When no pet is fighting (id 0), each added pet whose CanFight passes triggers a
            // fight request. The id stays 0 until NotifyPetFight arrives, so several pets added
            // before then can each send one.
            if (PetManager.Instance().GetFightPetID() == 0uL)
            {
                if (pet.CanFight())
                {
                    RequestSetPetFight(pet, true);
                }
            }
            else
            {
                if (pet.IsFight())
                {
                    PetRemakeLogic.Instance().OnPetRedPointFactorChange();
                }
            }
            // Routing here uses the template, not the fight state. Fight-capable templates update
            // the pet remake views; others update the ride views and the auto-bot ride visibility.
            if (IsFight(pet.PetTemplateID, pet.GetPetTemplate()))
            {
                PetRemakeCheckLogic.Instance().OnFightPetChange();
                PetRemakeLogic.Instance().OnPetAdd(pet);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetAdd(pet);
                RideRemakeCheckLogic.Instance().OnPetAdd(pet);
                AuxBotLogic.Instance().UpdateRideVisible();
            }
        }

        /// <summary>
        /// When the instance returns no template, it is looked up by id. A template missing in both
        /// places yields false.
        /// </summary>
        private static bool IsRide(ushort petTemplateId, PetTemplate petTem)
        {
            if (petTem == null)
            {
                petTem = PetTemplateData.Instance().GetPetTemplate(petTemplateId);
            }
            return (petTem != null && petTem.CanRide());
        }

        public static bool IsRide(PetInst pet)
        {
            return IsRide(pet.PetTemplateID, pet.GetPetTemplate());
        }

        /// <summary>
        /// Asks the template, not the instance's fight state. A template that can both fight and
        /// ride is treated as the fight side throughout this class.
        /// </summary>
        public static bool IsFight(PetInst pet)
        {
            return IsFight(pet.PetTemplateID, pet.GetPetTemplate());
        }

        /// <summary>
        /// A mount that is out fighting must not be remade, so only rides not in fight pass.
        /// </summary>
        public static bool CheckRidePetState(PetInst pet)
        {
            return IsRide(pet) && !pet.IsFight();
        }

        /// <summary>
        /// Same fallback as IsRide: a null template is looked up by id, and a template that cannot
        /// be found counts as unable to fight.
        /// </summary>
        private static bool IsFight(ushort petTemplateId, PetTemplate petTem)
        {
            if (petTem == null)
            {
                petTem = PetTemplateData.Instance().GetPetTemplate(petTemplateId);
            }
            return (petTem != null && petTem.CanFight());
        }
        public void OnPetUpdate(PetInst pet)
        {

        }
        public void OnPetPropertyChange(PetInst pet, ushort propertyType, int val)
        {
            // Base property changes matter only to the ride views, so fight-capable templates are
            // ignored here.
            if (!IsFight(pet))
            {
                RideRemakeLogic.Instance().OnPetPropertyChange(pet, propertyType, val);
                RideRemakeCheckLogic.Instance().OnPetPropertyChange(pet, propertyType, val);
            }
        }
        public void OnPetTrainPropertyChange(PetInst pet, ushort propertyType, int val)
        {
            // Training changes follow the same rule: only non-fight templates reach the ride
            // views.
            if (!IsFight(pet))
            {
                RideRemakeLogic.Instance().OnPetTrainPropertyChange(pet, propertyType, val);
                RideRemakeCheckLogic.Instance().OnPetTrainPropertyChange(pet, propertyType, val);
            }
        }
        public void OnPetStarLevelChange(PetInst pet)
        {
            // The property summary is refreshed for every star change, before the change is routed
            // to the pet or ride views.
            RoleImprove_Pet.Instance().OnPetPropertyChange();
            if ((IsFight(pet)))
            {
                PetRemakeLogic.Instance().OnPetStarLevelChange(pet);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetStarLevelChange(pet);
                RideRemakeCheckLogic.Instance().OnPetStarLevelChange(pet);
            }
        }
        public void OnPetStrengthenLevelChange(PetInst pet)
        {
            // Strengthen levels exist only on the ride side, so fight templates are not forwarded.
            if (!(IsFight(pet)))
            {
                RideRemakeLogic.Instance().OnPetStrengthenLevelChange(pet);
                RideRemakeCheckLogic.Instance().OnPetStrengthenLevelChange(pet);
            }
        }
        public void OnPetRemove(ulong id, ushort petTemplateId)
        {
            // Only the template id is available after removal, so a null template is passed and
            // the lookup is done by id. If that template is missing, IsFight returns false and the
            // ride views handle the removal.
            if (IsFight(petTemplateId, null))
            {
                PetRemakeLogic.Instance().OnPetRemove(id);
                PetRemakeCheckLogic.Instance().OnFightPetChange();
            }
            else
            {
                RideRemakeLogic.Instance().OnPetRemove(id);
            }
        }
        public void OnPetSkillExtendCountChange(PetInst pet)
        {
            // The skill summary is refreshed for every pet before the change is routed by
            // template.
            RoleImprove_Pet.Instance().OnPetSkillChange();
            if ((IsFight(pet)))
            {
                PetRemakeLogic.Instance().OnPetSkillExtendCountChange(pet);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetSkillExtendCountChange(pet);
            }
        }
        public void OnPetEmptySkillCountChange(PetInst pet)
        {
            if ((IsFight(pet)))
            {
                PetRemakeLogic.Instance().OnPetEmptySkillCountChange(pet);
            }
            else
            {
                RideRemakeLogic.Instance().OnPetEmptySkillCountChange(pet);
            }
        }
        public void OnOpenSlotCountChange(int count)
        {

        }
        public void OnPetCountChange(int count)
        {
            // The count value itself is not forwarded; the pet remake views re-read what they
            // need.
            PetRemakeLogic.Instance().OnPetCountChange();
        }
        public void OnPetRideChange(ulong oldRideId, ulong newRideId)
        {
            // Ride switches go only to the ride remake views, with both the old and new ids, which
            // may be 0.
            RideRemakeLogic.Instance().OnPetRideChange(oldRideId, newRideId);
        }
        public void OnPetFightChange(ulong petInstId, ulong fightId)
        {
            // Both the property and skill summaries are refreshed, then the pet remake views and
            // checks are told about the old and new fight ids.
            RoleImprove_Pet.Instance().OnPetPropertyChange();
            RoleImprove_Pet.Instance().OnPetSkillChange();
            PetRemakeLogic.Instance().OnPetFightChange(petInstId, fightId);
            PetRemakeCheckLogic.Instance().OnFightPetChange();
        }
        public void OnStrengthenFailCountChange(PetInst pet)
        {
            // Fail counters are routed by the instance's CanRide, not by IsFight. A template that
            // can both fight and ride therefore still reaches the ride views here.
            if (pet.CanRide())
            {
                RideRemakeLogic.Instance().OnStrengthenFailCountChange(pet);
            }
        }
        public void OnSoulCanLevelUp(PetInst pet, PetSoulInst soul, bool canLvUp)
        {
            // Every soul level-up signal is forwarded to the pet remake checks, whatever the
            // template.
            PetRemakeCheckLogic.Instance().OnPetSoulCanLevelUpChange(pet, soul, canLvUp);
        }
        public void OnSoulLevelChange(PetInst pet, int soulIdx, PetSoulInst soul)
        {
            // Soul level changes reach only the pet remake views, and only for fight-capable
            // templates.
            if (IsFight(pet))
            {
                PetRemakeLogic.Instance().OnPetSoulLevelChange(pet, soulIdx);
            }
        }
        public void OnStarFailCountChange(PetInst pet)
        {
            if (pet.CanRide())
            {
                RideRemakeLogic.Instance().OnStarFailCountChange(pet);
            }
        }
        public void Ride(bool ride)
        {
            // Returns when the main player is already in the requested state. Otherwise the same
            // UseRideSkill(true) call is made whether ride is true or false.
            if (MainPlayer.Instance().IsRide() == ride)
            {
                return;
            }
            SkillLogic.Instance().UseRideSkill(true);
        }
        public void PromptAddPet(ushort petTemplateId)
        {
            PetTemplate template = PetTemplateData.Instance().GetPetTemplate(petTemplateId);
            if (template == null)
            {
                return;
            }
            // PetQualityType is cast to int and used as an index into PET_QUALITY_COLOR, so it
            // must lie within that array. The coloured name is the single argument of notice 9102.
            string name = GlobalStringData.FormatColorText(template.PetName, GlobalStringData.PET_QUALITY_COLOR[(int)template.PetQualityType]);
            SystemInfoArgs args = new SystemInfoArgs(1);
            args.SetValue(0, name);
            SystemInfoManager.Instance().ShowSystemInfo(9102, args);
        }
        public static bool IsMaxStrengthenLevel(PetInst petInst)
        {
            if (petInst == null)
            {
                return false;
            }
            // The maximum is detected by the absence of a RIDE_STRENGTHEN product row for this
            // template and its current strengthen level. A null pet returns false, meaning "not at
            // the maximum".
            ushort strengthenLv = petInst.GetRideStrengthenLevel();
            RideProductTemplate productTemp = RideProductData.Instance().GetProductTemplate((ushort)TELNERIO.Common.PetDef.RideProductType.RIDE_STRENGTHEN, petInst.PetTemplateID, strengthenLv);
            return (productTemp == null);
        }
        public static bool IsMaxRideStarLevel(PetInst petInst)
        {
            if (petInst == null)
            {
                return false;
            }
            // Inclusive against MAX_RIDE_STAR_LEVEL. A null pet returns false, the same as in
            // IsMaxStrengthenLevel.
            return petInst.GetRideStarLevel() >= GlobalValueData.MAX_RIDE_STAR_LEVEL;
        }
        public static bool IsMaxImproveLevel(PetInst petInst)
        {
            if (petInst == null)
            {
                return false;
            }
            return petInst.IsMaxRideImprove();
        }
        public static bool IsMaxSoul(PetSoulInst soul)
        {
            // The product type is PET_SOUL_1 offset by the soul index; for example, index 2 gives
            // PET_SOUL_1 + 2. A missing row for the soul's current level means the maximum. soul
            // must not be null.
            CraftProductTemplate productTemp = CraftProductData.Instance().GetCraftProductTemplate((ushort)(TELNERIO.Common.CraftProductDef.ProductType.PET_SOUL_1 + soul.soulIndex), soul.level);
            return (productTemp == null);
        }
		// 收到坐骑洗练失败次数同步
        private void OnNetNotifyPetRideStrengthenFailCount(NotifyPetRideStrengthenFailCount msg)
        {
            // The server's count overwrites the local value. An unknown pet id is dropped without
            // logging.
            PetInst petInst = PetManager.Instance().GetPetInst(msg.pet_id);
            if (petInst == null)
            {
                return;
            }
            petInst.SetStrengthenFailCount(msg.fail_count);
        }
		// 收到坐骑提升失败次数同步
        private void OnNetNotifyPetRideStarFailCount(NotifyPetRideStarFailCount msg)
        {
            // Same as the strengthen counter. A successful star rise in OnNetNotifyRideStarData
            // also resets this count to 0.
            PetInst petInst = PetManager.Instance().GetPetInst(msg.pet_id);
            if (petInst == null)
            {
                return;
            }
            petInst.SetStarFailCount(msg.fail_count);
        }
    }
}
