/*
 * Builds and maintains a client-side NPC from server notifications, covering its template and
 * display data, its model, its HP, power and level, its loot ownership and top-damage holder, and
 * the quest icon state derived from the quest manager. Assign is the entry point: it fully
 * initializes a new NPC, or only re-enters a reused one, and then refreshes all runtime state and
 * the HUD. Changes to top damage, loot ownership and quest status reach the listeners set through
 * SetNPCObjectListener and SetQuestListener, but only when a value actually changes. Property
 * updates, logic status changes and HUD refreshes are called from outside, and each reads the
 * template fields cached by Assign.
 */
using UnityEngine;
using System;

using Engine;
using Engine.Utility;

using TELNERIO.Proto;
using TELNERIO.Common;

using Module;
using ModuleManager;
using Network;
using Data;

namespace World.AoI
{
	public class NPC : Unit
	{
		/// <summary>
		/// Template ID and the data looked up from it are set only on a fresh Assign. A reused NPC
		/// keeps them, and a changed ID is only logged.
		/// </summary>
		protected ushort _npcTemplateID;
		protected NPCTemplate _npcTemplate;
		protected NPCDisplay _npcDisplay;
		protected int _hp;
		protected int _hpMax;
		protected int _power;
		protected int _powerMax;
		protected ushort _level;
		/// <summary>
		/// Loot ownership is tracked in two separate flags, and each reports to its own listener
		/// callback. The player flag alone decides the dead pick level and the loot effect.
		/// </summary>
		protected bool _npcHasLootBelong;
		protected bool _playerHasLootBelong;

		/// <summary>
		/// Fallback template ID used when the server sends an ID that has no template.
		/// UpdateHudName also checks for it.
		/// </summary>
		private const ushort INVALID_NPCTEMPLATEID = 65000;
		private const ushort INVALID_NPCMODEL = 65000;

		/// <summary>
		/// Attachment name prefixes. FX_QUEST_NAME is later used with RemovePrefixComponents to
		/// clear every quest effect at once.
		/// </summary>
		private const string FX_ENTERCOMBAT_NAME = "FX_ENTERCOMBAT:";
		private const string FX_LOOT_NAME = "FX_LOOT:";
		private const string FX_QUEST_NAME = "FX_QUEST:";

		//宠物NPC数值
		private ushort _petNPCTemplateID = 0;
		/// <summary>
		/// Non-zero means the NPC belongs to a guild, and in that case GetCombatRelation ignores
		/// faction and standpoint.
		/// </summary>
		private ulong _guildId;	//收集用，归属权

		private INPCObjectListener _ntfListener;

		private string _topDamageRoleName;
		private bool _topDamageIsTeam;

		private int _questStatus;
		private int _questLogicTyp;
		private int _questLevel;
		public int GetQuestStatus() { return _questStatus; }

		private INPCQuestListener _questNtf;

		#region life_cycle
		public NPC()
			: base()
		{
		}

		protected override void Awake()
		{
			base.Awake();

			SetAoIObjectType(TELNERIO.Common.ObjectDef.ObjectType.NPC);
		}

		public void SetNPCObjectListener(INPCObjectListener listener)
		{
			_ntfListener = listener;
		}

		/// <summary>
		/// The listener is notified only when the name or the team flag differs from the stored
		/// pair, so repeated identical server values cause no callbacks.
		/// </summary>
		public void SetTopDamage( string nameString, bool isTeam)
		{
			if( _topDamageRoleName == nameString && _topDamageIsTeam == isTeam)
				return;

			_topDamageRoleName = nameString;
			_topDamageIsTeam = isTeam;

			if( _ntfListener != null )
				_ntfListener.OnTopDamageChange( this, _topDamageRoleName, _topDamageIsTeam);
		}
	
		public string GetTopDamageRoleName()
		{
			return _topDamageRoleName;
		}

		public bool GetTopDamageIsTeam()
		{
			return _topDamageIsTeam;
		}

		/// <summary>
		/// A left-AoI object is being reused, so only the ID and template are checked and the
		/// object re-enters. Otherwise the template, scale, display and model are set up from
		/// scratch. Both paths then overwrite level, HP, power, guild, movement, target, status,
		/// loot, top damage and buffs from the notification.
		/// </summary>
		public void Assign(SS2C_Common.NotifyNpcAoIEnter ntf)
		{
			if (IsLeaveAoI())
			{
				if (GetAoIID() != ntf.aoi_id)
				{
					Log.Error("NPC.Assign aoi id error:" + ntf.aoi_id);
				}

				if (GetTemplateID() != ntf.template_id)
				{
					Log.Error(string.Format("NPC.Assign aoi template id change, old is {0}, now is {1}", 
						GetTemplateID(), ntf.template_id));
				}

				EnterAoI();
			}
			else
			{
				SetAoIID(ntf.aoi_id);
				_npcTemplateID = ntf.template_id;
				// If the lookup fails, the NPC falls back to the INVALID_NPCTEMPLATEID template
				// but keeps the requested _npcTemplateID, so UpdateHudName can show which ID was
				// missing.
				_npcTemplate = NPCTemplateData.Instance().GetNPCTemplate(_npcTemplateID);

				if (_npcTemplate == null)
				{
					Log.Error("NPC.Assign can't find the npc:" + _npcTemplateID);
					_npcTemplate = NPCTemplateData.Instance().GetNPCTemplate(INVALID_NPCTEMPLATEID);
				}

				//缩放
				SetScale(_npcTemplate.ModelScale);

				_npcDisplay = NPCDisplayData.Instance().GetNPCDisplay(_npcTemplateID);

				_petNPCTemplateID = ntf.ladder_pet_template_id;
				string resourceName = string.Empty;
				// Pet NPCs take their model and scale from the pet display of
				// ladder_pet_template_id, which replaces the template's ModelScale set just above.
				// Other NPCs load the display resource and keep the template scale.
				if (IsPetNPC())
				{
					PetDisplay petDisplay = PetDisplayData.Instance().GetPetDisplay(_petNPCTemplateID, 0);
					if (petDisplay != null)
					{
						Load(petDisplay.PetModel_male);
						SetScale(petDisplay.PetModelScale);
						resourceName = petDisplay.PetModel_male;
					}
				}
				else if (_npcDisplay != null)
				{
					Load(_npcDisplay.ResourceName);

					resourceName = _npcDisplay.ResourceName;
				}

				// A shadow is added only when a resource name was chosen and its entity contains a
				// skeleton.
				if (!string.IsNullOrEmpty(resourceName) && Entity.IsEntityContainsSkeleton(resourceName))
				{
					AddShadowFX();
				}
			}

			_level = (ushort)ntf.level;

			_hp = ntf.hp;
			_hpMax = ntf.hp_max;
			_power = ntf.power;
			_powerMax = ntf.power_max;
			_guildId = ntf.mg_id;

			// Server speed is multiplied by HUD_ORIGINAL_SCALE, the same factor the move-speed
			// branch of UpdateProperty applies.
			SetSpeed(ntf.speed * HUD_ORIGINAL_SCALE);
			SetMoveData(ntf.move_data);
			SetTargetID(ntf.target_id);
			SetLogicStatus(ntf.logic_status);

			SetNPCHasLootBelong(ntf.HasLootBelong);
			SetTopDamage(ntf.top_damage_name.name, ntf.top_damage_name.is_team);

			// Must run after SetLogicStatus, because the pick level depends on the born and dead
			// status and on loot ownership.
			RefreshPickLevel();

			//血条高度
			if (_npcDisplay != null && !IsPetNPC())
			{
				UpdateHudHeight(_npcDisplay.NPCHeadBlood);
			}

            ///不管是不是init都全刷
			foreach (BuffInstDef.BuffInst src in ntf.buffs)
			{
				AddBuffInst(src);
			}
			
			// The born animation and effect play whenever the NPC is in born status, including on
			// a reused NPC that re-enters.
			if (IsNPCBorn())
			{
				ActiveBorn();
			}

			UpdateHudComponentFlag();
			UpdateHudAllInfo();

			// A dead NPC has its HUD panel hidden after the full refresh above.
			if (IsDead())
				HideHudPanel();
			
			RefreshNPCHudIcon();
		}

		/// <summary>
		/// Clears loot ownership, guild and top damage, so the listeners receive reset
		/// notifications and a later re-entry starts from a blank relation state.
		/// </summary>
		public override void LeaveAoI()
		{
			base.LeaveAoI();

			SetNPCHasLootBelong(false);
			SetPlayerHasLootBelong(false);
			SetBelongGuildID(0);
			
			SetTopDamage(string.Empty, false);
		}
		#endregion

		/// <summary>
		/// Only a changed guild ID triggers a full HUD refresh, since GetCombatRelation and the
		/// name color can depend on it.
		/// </summary>
		public void SetBelongGuildID(ulong guilID)
		{
			if (_guildId == guilID)
				return;

			_guildId = guilID;

			UpdateHudAllInfo();
		}

		public override bool IsPetNPC()
		{
			// Every pet NPC shares one global template ID. Which pet it shows comes from
			// _petNPCTemplateID instead.
			return (_npcTemplateID == GlobalValueData.PET_NPC_TEMPLATEID);
		}	
		
		private string _petOwnerName = string.Empty;
		/// <summary>
		/// The owner name feeds GetHudGuildString for pet NPCs, and the HUD name is refreshed only
		/// on change.
		/// </summary>
		public void SetPetNPCOwnerName(string name)
		{
			if (_petOwnerName == name)
				return;

			_petOwnerName = name;

			UpdateHudName();
		}
		
		public override void OnComponentLoadComplete(EntityComponent ec)
		{
			base.OnComponentLoadComplete(ec);

			// The base animation is refreshed only once a skeleton component has loaded, because
			// the stand action needs the skeleton.
			if (ec.GetComponentProp().IsSkeleton())
			{
				UpdateBaseAnimation();
			}
		}

		#region animation

		protected override void OnLogicStatusChange(uint oldStatus, uint newStatus)
		{
			base.OnLogicStatusChange(oldStatus, newStatus);

			// On the combat trigger the entity gets an attachment under FX_ENTERCOMBAT_NAME. On
			// retreat the target and both loot flags are cleared. On death the target is cleared
			// and the loot effect may show.
			if (CheckStatusTrigger(oldStatus, newStatus, (ushort)UNIT_LOGIC_STATUS.ULS_COMBAT))
			{
				//被选中
				_entity.AddAttachment(FX_ENTERCOMBAT_NAME, GlobalStringData.FX_PICKEDTARGET_FRIENDLY, 1, 1f);
			}

			if (CheckStatusTrigger(oldStatus, newStatus, (ushort)UNIT_LOGIC_STATUS.ULS_RETREAT))
			{
				SetTargetID(0);
				SetPlayerHasLootBelong(false);
				SetNPCHasLootBelong(false);
			}

			if (CheckStatusTrigger(oldStatus, newStatus, (ushort)UNIT_LOGIC_STATUS.ULS_DEAD))
			{
				SetTargetID(0);

				ShowLootFX();
			}

			if (CheckStatusReset(oldStatus, newStatus, (ushort)UNIT_LOGIC_STATUS.ULS_BORN))
			{
				//停止出生动作
				DeactiveOverlayAnimation(ActionDefine.ACT_BORN);
			}

			// The pick level is recomputed on every status change, because it depends on the born
			// and dead states.
			RefreshPickLevel();
		}

		protected override ActionDefine GetStandAction()
		{
			if (_npcDisplay != null)
			{
				return (ActionDefine)_npcDisplay.StandbyACT;
			}

			return ActionDefine.ACT_STAND;
		}

		protected override bool IsIgnoreWoundAnimation()
		{
			if (_npcTemplate == null)
				return false;

			return _npcTemplate.IsBoss();
		}

		/// <summary>
		/// The loot effect appears only for a dead NPC whose player loot flag is set, and only when
		/// a loot effect name is configured.
		/// </summary>
		private void ShowLootFX()
		{
			if (IsDead() && GetPlayerHasLootBelong() &&
				_entity != null &&
				!string.IsNullOrEmpty(GlobalStringData.FX_LOOT))
			{
				_entity.AddAttachment(FX_LOOT_NAME, GlobalStringData.FX_LOOT, 0, 1f);
			}
		}

		protected void ActiveBorn()
		{
			if (_entity == null)
				return;

			_entity.ActiveOnceOverlayAnimation((int)ActionDefine.ACT_BORN);

			//出生特效
			if (_npcDisplay != null && !string.IsNullOrEmpty(_npcDisplay.BornFX))
			{
				//不需要头顶朝向
				PlayAttachFX( _npcDisplay.BornFX, false);
			}
		}
		#endregion

		public override void SetFaceToTarget(ulong target, bool ignore_hp = false)
		{
			// Templates with IsTurnAround false never rotate toward targets. Without a template
			// the NPC turns normally.
			if (_npcTemplate != null && !_npcTemplate.IsTurnAround)
				return;

			base.SetFaceToTarget(target, ignore_hp);			
		}

		public override void SetFaceToTarget(AoIObject target, bool ignore_hp = false)
		{
			if (_npcTemplate != null && !_npcTemplate.IsTurnAround)
				return;

			base.SetFaceToTarget(target, ignore_hp);
		}
	
		#region getter/setter
		public ushort GetTemplateID()
		{
			return _npcTemplateID;
		}

		public NPCTemplate GetNPCTemplate()
		{
			return _npcTemplate;
		}

		public NPCDisplay GetNPCDisplay()
		{
			return _npcDisplay;
		}

		public override int GetCurHP()
		{
			return _hp;
		}

		public override int GetMaxHP()
		{
			return _hpMax;
		}

		public override int GetCurPower()
		{
			return _power;
		}

		public override int GetMaxPower()
		{
			return _powerMax;
		}

		public override ushort GetLevel()
		{
			return _level;
		}
		#endregion

		#region relation
		public void SetNPCHasLootBelong(bool isTeam)
		{
			if (_npcHasLootBelong == isTeam)
				return;

			_npcHasLootBelong = isTeam;
			if (_ntfListener != null)
				_ntfListener.OnNPCHasLootBelong(this, _npcHasLootBelong);
		}

		public bool GetNPCHasLootBelong()
		{
			return _npcHasLootBelong;
		}

		public void SetPlayerHasLootBelong(bool value)
		{
			if (_playerHasLootBelong == value)
				return;

			_playerHasLootBelong = value;
			if (_ntfListener != null)
				_ntfListener.OnPlayerHasLootBelong(this, _playerHasLootBelong);
		}

		public bool GetPlayerHasLootBelong()
		{
			return _playerHasLootBelong;
		}

		/// <summary>
		/// Worked cases: born gives 0. Alive and selectable gives 900, but 0 if the template
		/// disables selection. Dead with the player loot flag gives 500, otherwise 300.
		/// </summary>
		public void RefreshPickLevel()
		{
			int pickLevel = 0;

			if (IsNPCBorn())
			{
				pickLevel = 0;
			}
			else if (!IsDead())
			{
				pickLevel = 900;	//活着又不是出生
				if (_npcTemplate != null && !_npcTemplate.IsNPCSelect)
				{
					pickLevel = 0;
				}
			}
			else
			{
				//死了，有归属500，无归属300
				pickLevel = GetPlayerHasLootBelong() ? 500 : 300;
			}

			if( _entity != null)
			{
				_entity.SetPickLevel(pickLevel);
			}
		}
		#endregion

		#region ntf_object_status

		public bool IsNoCombatNPC()
		{
			if (_npcTemplate == null)
				return false;

			return _npcTemplate.IsNoCombatNPC();
		}

		public bool IsStationNPC()
		{
			if (_npcTemplate == null)
				return false;
			return _npcTemplate.IsStationNPC();
		}

		public bool IsBossNpc()
		{
			if (_npcTemplate == null)
				return false;
			return _npcTemplate.IsBoss();
		}

		/// <summary>
		/// Checked in order: no template gives UNMARK, a non-combat NPC is FRIEND, and a
		/// guild-owned NPC is FRIEND only to members of the same guild, otherwise ENEMY. Faction
		/// comes next, and the template Standpoint applies last.
		/// </summary>
		public override int GetCombatRelation()
		{
			if (_npcTemplate == null)
				return CombatRelation.UNMARK;

			if (IsNoCombatNPC())
			{
				return CombatRelation.FRIEND;
			}

			//NPC所属
			if (_guildId != 0)
			{
				if (_guildId == World.Guild.GuildDataManager.Instance().GetGuildID())
				{
					return CombatRelation.FRIEND;
				}

				return CombatRelation.ENEMY;
			}

			//势力
			if (MainPlayer.isValid)
			{
				int npcFaction = _npcTemplate.NPCFaction;
				if (npcFaction != 0)
				{
					int playerFaction = MainPlayer.Instance().GetFactionLevel();
					//有敌友关系时
					if (playerFaction == 0 || playerFaction * npcFaction > 0)
					{
						return CombatRelation.FRIEND;
					}
				}
			}

			return _npcTemplate.Standpoint;
		}

		public override void UpdateHudName()
		{
			if (!IsHudVisible())
				return;

			if (_npcTemplate != null)
			{
				int colorIndex = GetHudNameColorIndex();
				string name = GetName();
				// The name is wrapped in a color tag taken from HUD_COLOR at the index
				// GetHudNameColorIndex returns.
				string nameString = string.Format("[{0}]{1}[-]", GlobalStringData.HUD_COLOR[colorIndex], name);

				// For the fallback template, the template name is shown with the requested ID
				// appended. A missing ID 1234, for example, shows the fallback name followed by
				// 1234.
				if (_npcTemplate.NPCTemplateID == INVALID_NPCTEMPLATEID)
				{
					nameString = string.Format("[{0}]{1}[-]", GlobalStringData.HUD_COLOR[colorIndex],
						_npcTemplate.Name + _npcTemplateID);
				}

				SetHudNameImpl(nameString);
			}
		}

		public override void UpdateHudGuild()
		{
			if (!IsHudVisible())
				return;

			if (IsHudComponentVisible(HUDCOMPONENT_GUILD) 
				&& _npcTemplate != null)
			{
				string name = GetHudGuildString();
				string s = string.Format(GlobalStringData.HUD_GUILD_FORMAT, name);

				int colorIndex = GetHudNameColorIndex();
				s = GlobalStringData.FormatColorText(s, GlobalStringData.HUD_COLOR[colorIndex]);

				SetHudGuildNameImpl(s);
			}
		}

		public override void UpdateHudFaction()
		{
			if (!IsHudVisible())
				return;

			if (IsHudComponentVisible(HUDCOMPONENT_FACTION)
				&& _npcTemplate != null)
			{
				//阵营
				short factionValue = _npcTemplate.NPCFaction;
				FactionLevelTemplate factionTemplate = FactionLevelData.Instance().GetFactionLevelTemplate(factionValue);
				if (factionTemplate != null)
				{
					string colorString = factionValue > 0 ?
						GlobalStringData.FACTION_JUSTICE_COLOR : GlobalStringData.FACTION_EVIL_COLOR;
					string factionString = string.Format(GlobalStringData.HUD_FACTION_FORMAT, factionTemplate.LevelName);
					factionString = GlobalStringData.FormatColorText(factionString, colorString);
					factionString = factionTemplate.FactionLevelPicture;

					SetHudFactionNameImpl(factionString);
				}
			}
		}

		public override void UpdateHudTitle()
		{
		}
		#endregion

		#region network
		/// <summary>
		/// Each handled property is applied to its field through UpdatePropertyImpl, which also
		/// yields realValue. The matching HUD bar is then updated, and the property listener always
		/// receives the property type and realValue, even for unhandled types, which are logged.
		/// </summary>
		public override void UpdateProperty(int propType, int propValue)
		{
			base.UpdateProperty(propType, propValue);
			
			int realValue = 0;
			switch (propType)
			{
				case (int)RolePropID.RPID_HP:
					UpdatePropertyImpl(propValue, ref _hp, out realValue);
					UpdateHudHP();
					break;
				case (int)RolePropID.RPID_HP_MAX:
					UpdatePropertyImpl(propValue, ref _hpMax, out realValue);
					UpdateHudHP();
					break;
				case (int)RolePropID.RPID_POWER:
					UpdatePropertyImpl(propValue, ref _power, out realValue);
					UpdateHudPower();
					break;
				case (int)RolePropID.RPID_POWER_MAX:
					UpdatePropertyImpl(propValue, ref _powerMax, out realValue);
					UpdateHudPower();
					break;
				case (int)RolePropID.RPID_MOVE_SPEED:
					// Speed is stored as a float, so it is turned into an int in hundredths to
					// pass by ref like the other fields. For example, 3.456 becomes 345. It is
					// then set with the same HUD_ORIGINAL_SCALE factor that Assign uses.
					int speed = (int)(GetSpeed() * 100);	//保怕误差，这里取整
					UpdatePropertyImpl(propValue, ref speed, out realValue);
					SetSpeed(speed * HUD_ORIGINAL_SCALE);
					break;
				default:
					{
						Log.Error("NPC.UpdateProperty unhandle dispatchType:" + propType);
						break;
					}
			}

			if (_propListener != null)
			{
				_propListener.OnPropertyChange(GetAoIID(), this, propType, realValue);
			}
		}
		#endregion

		protected override bool IsHitShake()
		{
			if (_npcDisplay != null)
			{
				// Without display data the NPC shakes on hit. With display data, any non-zero
				// IsHitShake enables the shake.
				return _npcDisplay.IsHitShake != 0;
			}

			return true;
		}

		public void SetQuestListener(INPCQuestListener questListener)
		{
			_questNtf = questListener;
		}

		#region npc_state
		public void RefreshNPCHudIcon()
		{
			if (_npcTemplate == null)
				return;

			RefreshQuestHudIcon();
		}
				
		/// <summary>
		/// Priority is: any finish quest that can be submitted wins at once. Otherwise any
		/// acceptable start quest gives CanAcceptQuest. Otherwise a start quest with existing quest
		/// data gives CanDialogQuest. Otherwise NoneQuest. _questLevel keeps the highest level
		/// among acceptable quests, and _questLogicTyp keeps the type of the last one.
		/// </summary>
		private void RefreshQuestHudIcon()
		{
			_questLogicTyp = 0;
			_questLevel = 0;
			int newStatus = (int)NPCQuestStatus.NoneQuest;

			// Without a template the stored status is left unchanged, and only the logic type and
			// level are cleared.
			if (_npcTemplate == null)
				return;

			QuestDataEx qde = null;

			var finishList = _npcTemplate.GetFinishQuest();
			foreach (var finishQuest in finishList)
			{
				qde = WorldSingleton<QuestDataManager>.Instance().GetQuestData(finishQuest.QuestTemplateID);
				if (qde == null)
					continue;

				if (qde.status == TELNERIO.Common.QuestDef.QuestStatus.CAN_SUBMIT)
				{
					newStatus = (int)NPCQuestStatus.FinishedQuest;
					UpdateStatus(newStatus);
					return;
				}
			}

			//读取新任务
			if (WorldSingleton<QuestDataManager>.Instance().GetNeedRefreshAcceptData())
			{
				WorldSingleton<QuestDataManager>.Instance().RefreshCanAcceptQuest();
			}

			var startList = _npcTemplate.GetStartQuest();
			foreach (var startQuest in startList)
			{
				if (WorldSingleton<QuestDataManager>.Instance().IsQuestCanAccept(startQuest.QuestTemplateID))
				{
					newStatus = (int)NPCQuestStatus.CanAcceptQuest;

					_questLogicTyp = startQuest.QuestLogicType;

					if (startQuest.QuestLevel > _questLevel)
						_questLevel = startQuest.QuestLevel;
				}
				else
				{
					qde = WorldSingleton<QuestDataManager>.Instance().GetQuestData(startQuest.QuestTemplateID);
					if (qde == null)
					{
						continue;
					}
					
					//玩家已接，但并没有完成
					if (newStatus != (int)NPCQuestStatus.CanAcceptQuest)
					{
						newStatus = (int)NPCQuestStatus.CanDialogQuest;
					}
				}
			}
			UpdateStatus(newStatus);
		}

		/// <summary>
		/// The quest listener is called only when the status actually changes.
		/// </summary>
		private void UpdateStatus(int newStatus)
		{
			if (_questStatus == newStatus)
				return;

			_questStatus = newStatus;

			if (_questNtf != null)
				_questNtf.OnQuestStatusChange(this, _questStatus);
		}

		public void PlayQuestStatusFX(string hud_fx)
		{
			if (_entity == null)
				return;

			// Existing quest effects are removed by prefix before the new one is added, so at most
			// one quest attachment added here remains.
			_entity.RemovePrefixComponents(FX_QUEST_NAME);
			AddAttachmentFX(false, FX_QUEST_NAME, hud_fx);
		}

		public void RemoveQuestStatusFX()
		{
			if (_entity == null)
				return;

			//这个NPC身上没有特效了
			_entity.RemovePrefixComponents(FX_QUEST_NAME);
		}
		#endregion

		#region hud

		protected override void UpdateHudComponentFlagImpl()
		{
			UpdateHudNameFlag();
			UpdateHudHPFlag();
			UpdateHudFactionFlag();
			UpdateHudGuildFlag();
			UpdateHudTitleFlag();
		}

		protected override void UpdateHudNameFlag()
		{
			if (!IsHudVisible())
				return;

			// Pet NPCs never show the name component. The global name switch can also hide it.
			bool flag = !IsPetNPC();
			//全局开关
			if (!WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(AoIObjectManager.HUD_FLAG_BIT_NAME))
			{
				flag = false;
			}

			SetHudComponentFlag(HUDCOMPONENT_NAME, flag);
		}

		protected override void UpdateHudHPFlag()
		{
			// The HP bar is shown only for a combat-capable, non-pet NPC that is in combat, and
			// only when the global HP switch allows it.
			bool flag = !_npcTemplate.IsNoCombatNPC() && !IsPetNPC();
			if (!IsCombat())
			{
				flag = false;
			}
			//全局开关
			if (!WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(AoIObjectManager.HUD_FLAG_BIT_HP))
			{
				flag = false;
			}

			SetHudComponentFlag(HUDCOMPONENT_HP, flag);
		}

		protected override void UpdateHudGuildFlag()
		{
			bool flag = false;

			if (_npcTemplate != null)
			{
				string name = GetHudGuildString();
				// The guild line is shown only when the subtitle or owner string is non-empty and
				// differs from FX_NULL in an upper-case comparison. Pets are excluded, and the
				// global name switch also controls it.
				if (!string.IsNullOrEmpty(name) && name.ToUpperInvariant() != FX_NULL)
				{
					flag = true;
				}
			}

			if (IsPetNPC())
			{
				flag = false;
			}

			//全局开关
			if (!WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(AoIObjectManager.HUD_FLAG_BIT_NAME))
			{
				flag = false;
			}

			SetHudComponentFlag(HUDCOMPONENT_GUILD, flag);
		}
		
	
		/// <summary>
		/// Pet NPCs show their owner name in PET_OWNER_FORMAT, and other NPCs show the template
		/// SubName.
		/// </summary>
		private string GetHudGuildString()
		{
			if (IsPetNPC())
			{
				return string.Format(GlobalStringData.PET_OWNER_FORMAT, _petOwnerName);
			}

			if (_npcTemplate != null)
			{
				return _npcTemplate.SubName;
			}

			return string.Empty;
		}

		public string GetName()
		{
			if( IsPetNPC())
			{
				PetTemplate petTemplate = PetTemplateData.Instance().GetPetTemplate(_petNPCTemplateID, 0);
				if (petTemplate != null)
				{
					return petTemplate.PetName;
				}
			}
			else if(_npcTemplate != null)
			{
				return _npcTemplate.Name;
			}

			return string.Empty;
		}

		protected override void UpdateHudFactionFlag()
		{
			bool flag = false;

			if (_npcTemplate != null)
			{
				// The faction badge shows for any faction except COMMON. It uses the global name
				// switch, not a faction-specific one.
				flag = (_npcTemplate.NPCFaction != TELNERIO.Common.PVP.Faction.COMMON);
			}

			//全局开关
			if (!WorldSingleton<AoIObjectManager>.Instance().IsHudVisible(AoIObjectManager.HUD_FLAG_BIT_NAME))
			{
				flag = false;
			}

			SetHudComponentFlag(HUDCOMPONENT_FACTION, flag);
		}

		/// <summary>
		/// Reloads the same model choice Assign made. The pet model scale is reapplied here too,
		/// but the template ModelScale is not.
		/// </summary>
		public override void RecreateAvatar()
		{
			base.RecreateAvatar();

			if (IsPetNPC())
			{
				PetDisplay petDisplay = PetDisplayData.Instance().GetPetDisplay(_petNPCTemplateID, 0);
				if (petDisplay != null)
				{
					Load(petDisplay.PetModel_male);
					SetScale(petDisplay.PetModelScale);
				}
			}
			else if (_npcDisplay != null)
			{
				Load(_npcDisplay.ResourceName);
			}
		}
		#endregion
	}
}
