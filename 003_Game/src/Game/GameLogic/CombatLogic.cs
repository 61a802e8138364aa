/*
 * Turns server combat results into client feedback and owns the combat notice panels.
 * OnNotifyCombatResult forwards effect-type results to SkillLogic. It then handles each result
 * node according to whether the main player is the caster or the target: it plays floating effects
 * on a unit, shows notices, and can auto-select the attacker when the player has no target. Init
 * loads MainUIPanel.dat, and once that load completes it creates and shows five notice dialogs.
 * The PlayTextOn methods write to a dialog only after it exists. A separate combat FX dialog is
 * loaded and created on demand.
 */
using System;
using UnityEngine;
using Game.UI;
using Data;
using World;
using Engine;
using TELNERIO.Proto;
using Engine;
using AoI = World.AoI;

namespace Game.GameLogic
{
	public class CombatLogic : LogicBase
	{
        #region 战斗通知槽
        /// <summary>
        /// All dialog fields stay null until their panel asset has loaded and the matching TryShow
        /// method has created them.
        /// </summary>
        private CombatFXDialog m_cpCombatFXDialog;
		private CombatNoticeDialog m_cpRightCombatNoticeDialog;
        private CombatNoticeDialog m_cpLeftCombatNoticeDialog;
        private CombatNoticeDialog m_cpTopCombatNoticeDialog;
        private CombatNoticeDialog m_cpBottomCombatNoticeDialog;
        private CombatNoticeDialog m_cpRandomCombatNoticeDialog;
        #endregion

        private static CombatLogic s_cpCombatLogic;
		
		/// <summary>
		/// Subscribes to combat result notices. The subscription exists from the first Instance
		/// call onward.
		/// </summary>
		public CombatLogic()
        {
            PKit.MessageCenter.Instance().Register<SS2C_Common.NotifyCombatResult>(OnNotifyCombatResult);
		}

        public static CombatLogic Instance()
        {
            if (s_cpCombatLogic == null)
            {
                s_cpCombatLogic = new CombatLogic();
            }   
            return s_cpCombatLogic;
        }
		
		private void OnNotifyCombatResult(SS2C_Common.NotifyCombatResult msg)
		{
            // The whole message is forwarded once, before the per-node loop, and only when its
            // result_type is the effect kind.
            if(msg.result_type == (int)CombatDef.CombatResultEnum.EFFCET)
                Game.GameLogic.SkillLogic.Instance().OnNetNotifyCombatResult(msg);

            foreach (SS2C_Common.CombatResultNode node in msg.results)
			{
				// The caster is looked up again for each node and may be null. Every use below
				// either checks for null or relies on a null check in the callee.
				AoI.AoIObject cpCaster = World.WorldSingleton<AoI.AoIObjectManager>.Instance().GetAoIObject(msg.caster_aoi_id);
                AoI.AoIObject cpTarget = World.WorldSingleton<AoI.AoIObjectManager>.Instance().GetAoIObject(node.target_aoi_id);

                // Effect nodes: when the player hits someone else, show a notice and, if the
                // target unit is already dead, a death marker. When the player is hit, the effect
                // plays on the caster's unit.
                if (node.value_type == (int)CombatDef.CombatResultType.COMBAT_RESULT_EFFECT)
				{
                    if (msg.caster_aoi_id == AoI.MainPlayer.Instance().GetAoIID() && msg.caster_aoi_id != node.target_aoi_id)
					{
						ShowCombatNotice(node);
						AoI.Unit cpTargetUnit = cpTarget as AoI.Unit;
						if (cpTargetUnit != null && cpTargetUnit.IsDead())
							ShowDeathNotice(cpTarget);
					}						

					if (node.target_aoi_id == AoI.MainPlayer.Instance().GetAoIID())
					{
						ShowCombatResultNormalFX(cpCaster, node);
						ShowAutoSkillNotice();
					}
				}
				else
				{
					// This flag is set from the caster unit's state. Together with
					// bCasterIsPetNPC, it blocks the auto-targeting below.
					bool bTargetIsDead = false;
					AoI.Unit cpUnit = cpCaster as AoI.Unit;
					if (cpUnit != null && cpUnit.IsDead())
					{
						bTargetIsDead = true;
					}
						
                    // Non-effect nodes: when the player hits someone else, the floating result
                    // plays on the target.
                    if (msg.caster_aoi_id == AoI.MainPlayer.Instance().GetAoIID() && msg.caster_aoi_id != node.target_aoi_id)
                    {
						ShowCombatResultNormalFX(cpTarget, node);
					}
						
					if (node.target_aoi_id == AoI.MainPlayer.Instance().GetAoIID())
					{
						ShowCombatNotice(node);
						
						bool bCasterIsPetNPC = cpUnit != null && cpUnit.IsPetNPC();
						// Auto-targeting happens only when the player has no current target (id 0)
						// and was hit by someone other than itself. It applies to the listed
						// result kinds and is skipped when the caster is dead or is a pet NPC.
						if (AoILogic.Instance().GetTarget() == 0 && msg.caster_aoi_id != AoI.MainPlayer.Instance().GetAoIID())
						{
							switch (node.value_type)
							{
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_NORMAL:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_MISS:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_DODGE:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_CRITICAL:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_IMMUNITY:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_ABSORB:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_EFFECT:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_PENETRATE:
                                case (int)CombatDef.CombatResultType.COMBAT_RESULT_TRIGGER:
                                    {
                                            if(!bTargetIsDead && !bCasterIsPetNPC)
                                                AoILogic.Instance().SetTarget(msg.caster_aoi_id);
                                    }
									break;
							};
						}
					}
                }
			}
		}

        private void ShowAutoSkillNotice()
		{
			Module.Log.Info("Not Implement");
		}

        /// <summary>
        /// Maps a result kind to an effect name, a shown number, a digit effect state and a digit
        /// asset. Miss, dodge, penetrate and immunity show text only with the dodge state and
        /// number 0. Absorb shows text with state 0. Normal and effect show only the number.
        /// Critical shows both, using the critical digits. HP and MP absorb, reflection and restore
        /// results use the cure state. For example, a critical with value 1234 plays the critical
        /// effect with 1234 in critical digits. Unlisted kinds play with a null effect, 0 and state
        /// 0. Nothing plays unless the object is a Unit.
        /// </summary>
        private void ShowCombatResultNormalFX(AoI.AoIObject cpUnit, SS2C_Common.CombatResultNode cpNode)
		{
            if (cpUnit == null)
                return;
            string strFX = null;
            int nResultFXType = 0;
            int nNum = 0;
            int nDigitFXState = 0;
            String strLocalAsset = GlobalStringData.COMBAT_DIGIT_NORMAL;

            switch (cpNode.value_type)
            {
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_MISS:
                    strFX = GlobalStringData.COMBAT_FX_MISS;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_DODGE;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_DODGE:
                    strFX = GlobalStringData.COMBAT_FX_DODGE;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_DODGE;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_PENETRATE:
                    strFX = GlobalStringData.COMBAT_FX_PENETRATE;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_DODGE;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_IMMUNITY:
                    strFX = GlobalStringData.COMBAT_FX_IMMUNITY;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_DODGE;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_ABSORB:
                    strFX = GlobalStringData.COMBAT_FX_ABSORB;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_NORMAL:
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_EFFECT:
                    nNum = cpNode.value;
                    strLocalAsset = GlobalStringData.COMBAT_DIGIT_NORMAL;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_CRITICAL:
                    strFX = GlobalStringData.COMBAT_FX_CRITICAL;
                    nNum = cpNode.value;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_CRITICAL;
                    strLocalAsset = GlobalStringData.COMBAT_DIGIT_CRITICAL;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_ABSORB_HP:
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_REFLECTION_HP:
                    strFX = GlobalStringData.COMBAT_FX_ADDHP;
                    nNum = cpNode.value;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_CURE;
                    strLocalAsset = GlobalStringData.COMBAT_DIGIT_HP;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_ABSORB_MP:
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_REFLECTION_MP:
                    strFX = GlobalStringData.COMBAT_FX_CURE;
                    nNum = cpNode.value;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_CURE;
                    strLocalAsset = GlobalStringData.COMBAT_DIGIT_MP;
                    break;
                case (int)CombatDef.CombatResultType.COMBAT_RESULT_RESTORE_MP:
                    strFX = GlobalStringData.COMBAT_FX_ADDMP;
                    nNum = cpNode.value;
                    nDigitFXState = AoI.HudFXPanel.FXTYPE_CURE;
                    strLocalAsset = GlobalStringData.COMBAT_DIGIT_MP;
                    break;
                default:
                    break;
            }

            AoI.Unit cpUnitTarget = cpUnit as AoI.Unit;
            if (cpUnitTarget != null)
                cpUnitTarget.PlayFX(nDigitFXState, strFX, string.Empty, nNum, strLocalAsset);
		}
		
		/// <summary>
		/// Spawns an effect entity 2 units above the unit's position, scaled to 0.01. It returns
		/// quietly if the unit is null or the entity cannot be created.
		/// </summary>
		private void ShowDeathNotice(AoI.AoIObject cpUnit)
		{
            if (cpUnit == null)
                return;

            Engine.Entity cpEntity = EntityManager.Instance().CreateEntity("Model/EntityRoot", null);
            if(cpEntity == null)
                return;

            int dwLoadType = 1;
			cpEntity.Load("media/Compose/FX/test_flyobj.json", dwLoadType);
			cpEntity.SetScale(0.01f);
			cpEntity.SetTranslate(cpUnit.transform.position + new Vector3(0, 2, 0));
		}
		
		/// <summary>
		/// Resolves the AoI id first. An unknown id is ignored.
		/// </summary>
		public void ShowCombatResultNumberFX(ulong targetAoiId, int num)
        {
            AoI.AoIObject xEntity = World.WorldSingleton<AoI.AoIObjectManager>.Instance().GetAoIObject(targetAoiId);
            if (xEntity == null)
                return;
            ShowCombatResultNumberFX(xEntity, num);
		}

        /// <summary>
        /// 显示漂浮数字
        /// </summary>
        private void ShowCombatResultNumberFX(AoI.AoIObject entity, int num)
        {
            // Accepts 0 to 99999. For example, 100000 or -1 is logged as an error and nothing else
            // happens.
            if (num < 0 || num > 99999)
            {
                Module.Log.Error("CombatLogic.ShowCombatResultNumberFX invalid num:" + num);
                return;
            }
		}

		/// <summary>
		/// The main panel load is asynchronous. The notice dialogs are built in its progress
		/// callback, not here.
		/// </summary>
		public override void Init()
		{
			base.Init();

			UIAssets.LoadUIPanel("MainUIPanel.dat", AfterLoadMainUIPanel);
		}
		
		/// <summary>
		/// A dialog that already exists is just reactivated. Otherwise the panel is loaded and the
		/// dialog is created in OnCreateCombatFXDialog.
		/// </summary>
		private void TryShowCombatFXDialog()
		{
			if(m_cpCombatFXDialog != null)
			{
				m_cpCombatFXDialog.gameObject.SetActive(true);
                return;
			}

			UIAssets.LoadUIPanel("CombatFXPanel.dat", OnCreateCombatFXDialog);
		}
		
		private void OnCreateCombatFXDialog(float fProgress)
		{
			// Progress callbacks can arrive before loading finishes, so work happens only at 1.0.
			// The null check keeps a repeated completion from creating a second dialog.
			if(fProgress >= 1.0f)
			{
				if(m_cpCombatFXDialog == null)
				{
					m_cpCombatFXDialog = UIAssets.CreateDialog<CombatFXDialog>("CombatFXPanel.dat", "CombatFXDialog");
					AddDialog(m_cpCombatFXDialog);
				}

				m_cpCombatFXDialog.Show();
			}
		}
		
		private void ShowCombatNotice(SS2C_Common.CombatResultNode node)
		{
		}

		/// <summary>
		/// Creates and shows the five notice dialogs in the order left, top, right, bottom, random,
		/// once MainUIPanel.dat has fully loaded.
		/// </summary>
		private void AfterLoadMainUIPanel(float fProgress)
		{
			if(fProgress >= 1.0f)
			{
				TryShowLeftCombatNoticeDialog();
				TryShowTopCombatNoticeDialog();
				TryShowRightCombatNoticeDialog();
				TryShowBottomCombatNoticeDialog();
				TryShowRandomCombatNoticeDialog();
			}
		}
		
		/// <summary>
		/// Each TryShow method builds its dialog from MainUIPanel.dat only once and registers it
		/// with AddDialog. It then calls Show on every call.
		/// </summary>
		private void TryShowRightCombatNoticeDialog()
		{
			if(m_cpRightCombatNoticeDialog == null)
			{
				m_cpRightCombatNoticeDialog = UIAssets.CreateDialog<CombatNoticeDialog>("MainUIPanel.dat", "RightCombatNoticeDialog");
				AddDialog(m_cpRightCombatNoticeDialog);
			}

			m_cpRightCombatNoticeDialog.Show();
		}
		
		/// <summary>
		/// Text sent before the dialog exists is dropped, not queued. The same holds for the other
		/// four PlayTextOn methods.
		/// </summary>
		public void PlayTextOnRightCombatNotice(string strText)
		{
			if(m_cpRightCombatNoticeDialog != null)
			{
				m_cpRightCombatNoticeDialog.PlayText(strText);
			}
		}
		
		private void TryShowLeftCombatNoticeDialog()
		{
			if(m_cpLeftCombatNoticeDialog == null)
			{
				m_cpLeftCombatNoticeDialog = UIAssets.CreateDialog<CombatNoticeDialog>("MainUIPanel.dat", "LeftCombatNoticeDialog");
				AddDialog(m_cpLeftCombatNoticeDialog);
			}

			m_cpLeftCombatNoticeDialog.Show();
		}
		
		public void PlayTextOnLeftCombatNotice(string strText)
		{
			if(m_cpLeftCombatNoticeDialog != null)
			{
				m_cpLeftCombatNoticeDialog.PlayText(strText);
			}
		}
		
		private void TryShowTopCombatNoticeDialog()
		{
			if(m_cpTopCombatNoticeDialog == null)
			{
				m_cpTopCombatNoticeDialog = UIAssets.CreateDialog<CombatNoticeDialog>("MainUIPanel.dat", "TopCombatNoticeDialog");
				AddDialog(m_cpTopCombatNoticeDialog);
			}
			
			m_cpTopCombatNoticeDialog.Show();
		}
		
		public void PlayTextOnTopCombatNotice(string strText)
		{
			if(m_cpTopCombatNoticeDialog != null)
			{
				m_cpTopCombatNoticeDialog.PlayText(strText);
			}
		}
		
		private void TryShowBottomCombatNoticeDialog()
		{
			if(m_cpBottomCombatNoticeDialog == null)
			{
				m_cpBottomCombatNoticeDialog = UIAssets.CreateDialog<CombatNoticeDialog>("MainUIPanel.dat", "BottomCombatNoticeDialog");
				AddDialog(m_cpBottomCombatNoticeDialog);
			}
			
			m_cpBottomCombatNoticeDialog.Show();
		}
		
		public void PlayTextOnBottomCombatNotice(string strText)
		{
			if(m_cpBottomCombatNoticeDialog != null)
			{
				m_cpBottomCombatNoticeDialog.PlayText(strText);
			}
		}
		
		private void TryShowRandomCombatNoticeDialog()
		{
			if(m_cpRandomCombatNoticeDialog == null)
			{
				m_cpRandomCombatNoticeDialog = UIAssets.CreateDialog<CombatNoticeDialog>("MainUIPanel.dat", "RandomCombatNoticeDialog");
				AddDialog(m_cpRandomCombatNoticeDialog);
			}
			
			m_cpRandomCombatNoticeDialog.Show();
		}

		public void PlayTextOnRandomCombatNotice(string strText)
		{
			if(m_cpRandomCombatNoticeDialog != null)
			{
				m_cpRandomCombatNoticeDialog.PlayText(strText);
			}
		}
	}
}
