/*
 * Drives the god weapon spell tab: it picks a weapon, fills the spell page from its current spell
 * level, and sends activate or upgrade requests for it. InitItem selects the first activated
 * weapon and hands it to OnTriggerGodWeaponItem. That method sets _isActivated before
 * ChangeSpellPage and UpdateSpellRemakeConsume read it, then rebuilds the title, star markers,
 * skill text, stats and costs. Activate and LevelUp run CanActivateSpell against the selected
 * weapon before sending a request. UpdateLevel and OnBagItemChange re-run parts of the same
 * refresh when the weapon or the bag changes.
 */
namespace Game.GameLogic
{
	using Engine;
	using Engine.Utility;
	using System.Runtime.CompilerServices;
	using UnityEngine;
	using Pool = Engine.Pool;

	internal class GodWeaponSpellLogic : GodWeaponCoreBase
	{
		/// <summary>
		/// Set by OnTriggerGodWeaponItem from whether the spell level is above zero.
		/// ChangeSpellPage and UpdateSpellRemakeConsume read it, so it must be set before either
		/// runs.
		/// </summary>
		private bool _isActivated;
		/// <summary>
		/// Kept in addition to the base page so that spell-specific setters can be called;
		/// SetSpellPage stores it in both places.
		/// </summary>
		private Game.UI.GodWeaponSpellPage _spellPage;

		public GodWeaponSpellLogic() : base()
		{
		}

		public void SetSpellPage(Game.UI.GodWeaponSpellPage page)
		{
			this._spellPage = page;
			base.SetPage(page);
		}

		public override void InitItem()
		{
			// The product type has to be set before base.InitItem runs. The same value 2 is passed
			// to every display and product lookup in this class.
			base._productType = 2;
			base.InitItem();
			if (base._godWeaponCount > 0)
			{
				this._spellPage.SetShowAndInfoVisible(true);
				base.SetSelectGodWeapon(0);
				// The row at index 0 is highlighted, but the selected ID comes from the manager's
				// first activated weapon. That weapon drives the first refresh.
				World.GodWeaponInst firstActivateGodWeapon = World.WorldSingleton<World.GodWeaponManager>.Instance().GetFirstActivateGodWeapon();
				base._selectGodWeaponID = firstActivateGodWeapon.id;
				this.OnTriggerGodWeaponItem(base._selectGodWeaponID);
			}
			else if (null != this._spellPage)
			{
				this._spellPage.SetShowAndInfoVisible(false);
			}
		}

		public override void OnTriggerGodWeaponItem(ushort godWeaponID)
		{
			Data.ItemTemplate itemTemplate;
			Data.GodWeaponProductTemplate godWeaponProductTemplate;
			ushort spellLevel;
			Data.GodWeaponDisplay godWeaponDisplay;
			Game.UI.SpellStarItemData spellStarItemData;
			base.OnTriggerGodWeaponItem(godWeaponID);
			World.GodWeaponInst godWeaponByID = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(godWeaponID);
			if (godWeaponByID == null)
			{
				return;
			}
			this.UpdateExplainContent(godWeaponByID);
			this.UpdateProperty(godWeaponByID.spellLevel);
			base.UpdateSpellActivateRedPoint();
			if (null != this._spellPage)
			{
				this._spellPage.SetVim(string.Format(Data.GlobalStringData.GOD_WEAPON_VIM_TIP, World.AoI.MainPlayer.Instance().GetRoleData().vim));
			}
			Data.GodWeaponTemplate godWeaponTemplate = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeaponID, true);
			if (godWeaponTemplate == null)
			{
				return;
			}
			// The title reads the raw spell level, so a weapon that has not been activated shows
			// level 0.
			string str = string.Format(Data.GlobalStringData.GDO_WEAPON_SPELL_LEVEL, godWeaponByID.spellLevel, godWeaponTemplate.Name);
			this._spellPage.SetSpellTitle(str);
			this._spellPage.SetSpellBackground(godWeaponTemplate.SpellPicture);
			// Star markers are cleared first so a weapon with fewer levels leaves none from the
			// previous selection.
			this._spellPage.RemoveLevelItem();
			if (godWeaponByID.spellLevel == 0)
			{
				this._isActivated = false;
				// At level 0 the product template for level 0 is the activation recipe; its first
				// required item names what the tip asks for.
				godWeaponProductTemplate = Data.GodWeaponProductData.Instance().GetProductTemplate(2, godWeaponID, 0, true);
				if (godWeaponProductTemplate != null)
				{
					itemTemplate = Data.ItemTemplateData.Instance().GetItemTemplate(godWeaponProductTemplate.ReqItemID1, true);
					string str2 = string.Format(Data.GlobalStringData.GOD_WEAPON_ACTIVATE_NEED, itemTemplate.Name);
					this.ChangeSpellPage(str2);
				}
			}
			else
			{
				this._isActivated = true;
				this.ChangeSpellPage(string.Empty);
				// Adds one star per reached level. For example, spellLevel 3 looks up displays for
				// levels 1, 2 and 3 and gives them starID 0, 1 and 2.
				for (spellLevel = 0; spellLevel < godWeaponByID.spellLevel; spellLevel++)
				{
					godWeaponDisplay = this.GetGodWeaponDisplay(godWeaponID, (ushort) (spellLevel + 1));
					if (godWeaponDisplay != null)
					{
						spellStarItemData = Pool.SimplePool<Game.UI.SpellStarItemData>.FromPool();
						// The display record's two model fields are read as integer X and Y
						// positions for the star.
						spellStarItemData.posX = int.Parse(godWeaponDisplay.MaleModel);
						spellStarItemData.posY = int.Parse(godWeaponDisplay.FemaleModel);
						spellStarItemData.starID = spellLevel;
						this._spellPage.AddLevelItem(spellStarItemData);
					}
				}
				// When the next level fails CheckMaxSpellLevel, every cost and level-up control is
				// hidden, overriding what ChangeSpellPage just made visible.
				if (!World.GodWeaponInst.CheckMaxSpellLevel((ushort) (godWeaponByID.spellLevel + 1)))
				{
					this._spellPage.SetConsumeMoney(string.Empty);
					this._spellPage.SetConsumeLevel(string.Empty);
					this._spellPage.SetLevelUpMoneyImgVisible(false);
					this._spellPage.SetLevelUpConsumeVimVisible(false);
					this._spellPage.SetLevelUpButtonVisible(false);
				}
			}
			this.UpdateSpellRemakeConsume();
		}

		/// <summary>
		/// Returns null for level 0 or for any level above GOD_WEAPON_SPELL_MAX_LEVEL, so callers
		/// must check for null.
		/// </summary>
		public Data.GodWeaponDisplay GetGodWeaponDisplay(ushort godWeaponID, ushort spellLevel)
		{
			Data.GodWeaponDisplay godWeaponDisplay = null;
			if ((spellLevel > 0) && (spellLevel <= Data.GlobalValueData.GOD_WEAPON_SPELL_MAX_LEVEL))
			{
				godWeaponDisplay = Data.GodWeaponDisplayData.Instance().GetGodWeaponDisplay(2, godWeaponID, spellLevel);
			}
			return godWeaponDisplay;
		}

		/// <summary>
		/// Returns null when the given level fails CheckMaxSpellLevel; otherwise it returns the
		/// product for that level.
		/// </summary>
		public Data.GodWeaponProductTemplate GetGodWeaponProductData(ushort godWeaponID, ushort spellLevel)
		{
			Data.GodWeaponProductTemplate productTemplate = null;
			if (World.GodWeaponInst.CheckMaxSpellLevel(spellLevel))
			{
				productTemplate = Data.GodWeaponProductData.Instance().GetProductTemplate(2, godWeaponID, spellLevel, true);
			}
			return productTemplate;
		}

		/// <summary>
		/// Rebuilds the whole page for the weapon, the same as when it is clicked.
		/// </summary>
		public override void UpdateLevel(World.GodWeaponInst godWeapon)
		{
			this.OnTriggerGodWeaponItem(godWeapon.id);
		}

		/// <summary>
		/// Fills the upper text with the skill for the current level and the lower text with the
		/// skill for the next level. Both are cleared first, so a missing skill template leaves its
		/// half blank.
		/// </summary>
		private void UpdateExplainContent(World.GodWeaponInst godWeapon)
		{
			Data.GodWeaponTemplate godWeaponTemplate;
			Data.SkillTemplate skillTemplate;
			if (null == this._spellPage)
			{
				return;
			}
			godWeaponTemplate = Data.GodWeaponTemplateData.Instance().GetGodWeaponTemplate(godWeapon.id, true);
			if (godWeaponTemplate == null)
			{
				return;
			}
			this._spellPage.SetExplainContentUp(string.Empty);
			this._spellPage.SetExplainContentDown(string.Empty);
			// Skill IDs count up from SpellSkillID, one per level. For example, SpellSkillID 500
			// at spellLevel 3 gives 502 for the upper text and 503 for the lower text.
			ushort idx = (ushort) ((godWeapon.spellLevel + godWeaponTemplate.SpellSkillID) - 1);
			Data.SkillTemplate skillTemplate2 = Data.SkillTemplateData.Instance().GetSkillTemplate(idx, true);
			if (skillTemplate2 != null)
			{
				this._spellPage.SetExplainContentUp(skillTemplate2.Introduction);
			}
			ushort num2 = (ushort) (godWeapon.spellLevel + godWeaponTemplate.SpellSkillID);
			skillTemplate = Data.SkillTemplateData.Instance().GetSkillTemplate(num2, true);
			if (skillTemplate != null)
			{
				this._spellPage.SetExplainContentDown(skillTemplate.Introduction);
			}
		}

		/// <summary>
		/// The activation tip, activate button and activation vim label are shown only while not
		/// activated. The level-up button, money icon and vim cost are shown only when activated.
		/// </summary>
		public void ChangeSpellPage(string activateTip)
		{
			if (null != this._spellPage)
			{
				this._spellPage.SetNoactivateTipVisible(!this._isActivated);
				this._spellPage.SetActivateTipVisible(!this._isActivated);
				this._spellPage.SetActivateTip(activateTip);
				this._spellPage.SetActivateButtonVisible(!this._isActivated);
				this._spellPage.SetLevelUpButtonVisible(this._isActivated);
				this._spellPage.SetLevelUpMoneyImgVisible(this._isActivated);
				this._spellPage.SetLevelUpConsumeVimVisible(this._isActivated);
				this._spellPage.SetActivateVimLabelVisible(!this._isActivated);
			}
		}

		/// <summary>
		/// At level 0 there is no current combat template, so the list compares nothing with level
		/// 1. When no next-level template exists, only the current stats are shown.
		/// </summary>
		protected override void UpdateProperty(ushort spellLevel)
		{
			base.UpdateProperty(spellLevel);
			Data.CombatTemplate spellCombatTemplate = null;
			if (null == this._spellPage)
			{
				return;
			}
			if (spellLevel != 0)
			{
				spellCombatTemplate = base.GetSpellCombatTemplate(spellLevel);
			}
			Data.CombatTemplate nextSpellCombatTemplate = base.GetSpellCombatTemplate((ushort) (spellLevel + 1));
			if (nextSpellCombatTemplate != null)
			{
				CombatPropertyHelper.UpdatePropertyList(World.AoI.MainPlayer.Instance().GetJob(), (Game.UI.IPropertyPageListener) this._basePage, spellCombatTemplate, nextSpellCombatTemplate);
			}
			else
			{
				CombatPropertyHelper.UpdateProperty(World.AoI.MainPlayer.Instance().GetJob(), (Game.UI.IPropertyPageListener) this._basePage, spellCombatTemplate);
			}
		}

		public override void OnBagItemChange()
		{
			this.UpdateSpellRemakeConsume();
		}

		/// <summary>
		/// Cost labels come from the product for the current spell level. At level 0 that is the
		/// activation recipe, and at higher levels it is the upgrade to the next level.
		/// </summary>
		protected override void UpdateSpellRemakeConsume()
		{
			Data.GodWeaponProductTemplate productTemplate;
			if (null == this._spellPage)
			{
				return;
			}
			base.UpdateSpellRemakeConsume();
			World.GodWeaponInst godWeaponByID = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(base._selectGodWeaponID);
			if (godWeaponByID == null)
			{
				return;
			}
			if (World.GodWeaponInst.CheckMaxSpellLevel((ushort) (godWeaponByID.spellLevel + 1)))
			{
				productTemplate = this.GetGodWeaponProductData(godWeaponByID.id, godWeaponByID.spellLevel);
			}
			else
			{
				productTemplate = null;
			}
			if (productTemplate == null)
			{
				return;
			}
			string str = string.Empty;
			// Before activation the money label shows the vim cost; after activation it shows the
			// money cost. Either turns red when the player holds less, for example ReqMoney 5000
			// against money 3000.
			if (!this._isActivated)
			{
				str = productTemplate.ReqVim.ToString();
				if (World.AoI.MainPlayer.Instance().GetRoleData().vim < productTemplate.ReqVim)
				{
					str = Data.GlobalStringData.FormatColorText(str, Data.GlobalStringData.COLOR_RED);
				}
				this._spellPage.SetConsumeMoney(str);
			}
			else
			{
				str = productTemplate.ReqMoney.ToString();
				if (World.AoI.MainPlayer.Instance().GetRoleData().money < productTemplate.ReqMoney)
				{
					str = Data.GlobalStringData.FormatColorText(str, Data.GlobalStringData.COLOR_RED);
				}
				this._spellPage.SetConsumeMoney(str);
			}
			// The vim label is always refreshed, whatever the activation state.
			str = productTemplate.ReqVim.ToString();
			if (World.AoI.MainPlayer.Instance().GetRoleData().vim < productTemplate.ReqVim)
			{
				str = Data.GlobalStringData.FormatColorText(str, Data.GlobalStringData.COLOR_RED);
			}
			this._spellPage.SetLevelUpConsumeVim(string.Format(Data.GlobalStringData.GOD_WEAPON_VIM_TIP, str));
		}

		public override void Activate()
		{
			World.GodWeaponInst godWeaponByID = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(base._selectGodWeaponID);
			// Upgrading runs the same checks as activating, because CanActivateSpell decides from
			// the weapon's own state.
			if (!this.CanActivateSpell(godWeaponByID, true, null))
			{
				Module.Log.Error("Can't Activate God Weapon Spell:" + godWeaponByID.id);
			}
			else
			{
				this.SendActivateMessage();
			}
		}

		public override void LevelUp()
		{
			World.GodWeaponInst godWeaponByID = World.WorldSingleton<World.GodWeaponManager>.Instance().GetGodWeaponByID(base._selectGodWeaponID);
			if (!this.CanActivateSpell(godWeaponByID, true, null))
			{
				Module.Log.Error("Can't Level Up God Weapon Spell:" + godWeaponByID.id);
			}
			else
			{
				this.SendLevelUpMessage();
			}
		}

		/// <summary>
		/// Sends nothing when no spell page is attached. The result of the request is not handled
		/// here.
		/// </summary>
		protected override void SendActivateMessage()
		{
			if (null == this._spellPage)
			{
				return;
			}
			TELNERIO.Proto.C2SS_GodWeapon.RequestActiveGodWeaponSpell requestActiveGodWeaponSpell = new TELNERIO.Proto.C2SS_GodWeapon.RequestActiveGodWeaponSpell();
			requestActiveGodWeaponSpell.god_weapon_id = base._selectGodWeaponID;
			World.CommManager.Instance().Send<TELNERIO.Proto.C2SS_GodWeapon.RequestActiveGodWeaponSpell>(requestActiveGodWeaponSpell);
		}

		protected override void SendLevelUpMessage()
		{
			if (null == this._spellPage)
			{
				return;
			}
			TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponSpell requestUpgradeGodWeaponSpell = new TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponSpell();
			requestUpgradeGodWeaponSpell.god_weapon_id = base._selectGodWeaponID;
			World.CommManager.Instance().Send<TELNERIO.Proto.C2SS_GodWeapon.RequestUpgradeGodWeaponSpell>(requestUpgradeGodWeaponSpell);
		}

		/// <summary>
		/// Checks the flag bits from CheckSpell in a fixed order and shows the message for the
		/// first one set, returning false. Only when none is set does it check the recipe's
		/// consumption, letting that check report its own message.
		/// </summary>
		public bool CanActivateSpell(World.GodWeaponInst godWeapon, bool showTip, IAutoBuyListener autoBuyListener = null)
		{
			Data.IProductTemplateListener spellProductTemplate;
			uint num = World.GodWeaponRemakeHelper.CheckSpell(godWeapon);
			if (BitHelper.CheckBit(num, 8) != 0)
			{
				SystemInfoManager.Instance().ShowSystemInfo(13315, null, null, null);
				return false;
			}
			if (BitHelper.CheckBit(num, 0x400) != 0)
			{
				// The same flag gives different messages depending on whether the spell has been
				// activated yet.
				if (godWeapon.spellLevel == 0)
				{
					SystemInfoManager.Instance().ShowSystemInfo(13310, null, null, null);
					return false;
				}
				SystemInfoManager.Instance().ShowSystemInfo(13313, null, null, null);
				return false;
			}
			if (BitHelper.CheckBit(num, 0x200) != 0)
			{
				SystemInfoManager.Instance().ShowSystemInfo(13316, null, null, null);
				return false;
			}
			if (BitHelper.CheckBit(num, 0x20) != 0)
			{
				SystemInfoManager.Instance().ShowSystemInfo(13316, null, null, null);
				return false;
			}
			spellProductTemplate = base.GetSpellProductTemplate(godWeapon.id);
			return CraftProductHelper.CheckRemakeConsume(spellProductTemplate, true);
		}
	}
}
