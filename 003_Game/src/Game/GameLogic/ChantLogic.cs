/*
 * Tracks the main player's single active chant or channel. StartChant checks the skill's chant
 * template, records the skill id, type, remaining milliseconds, move flag, listener and target,
 * and shows the chant bar. Update counts the time down each frame and interrupts the chant when
 * the player moves during a chant that does not allow moving. Interrupts come either locally
 * through InterruptChant, which can also ask the server to break the chant, or from a server break
 * notice. EndChant clears the same state without any listener or UI calls. State counts as active
 * only while both the skill id and the type are nonzero.
 */
using Game.UI;
using Data;
using World.AoI;

namespace Game.GameLogic
{
	public class ChantLogic : LogicBase 
	{
		private static ChantLogic s_cpChantLogic;

		//正在吟唱的技能id
		private ushort m_wChantingID;
        /// <summary>
        /// StartChant copies the template's ChantType into this field. IsChanting treats 1 as a
        /// chant, IsChanneling treats 2 as a channel, and 0 means idle.
        /// </summary>
        private int m_wChantType;
		//剩余时间，单位：毫秒
		private int m_dwRemainTime;
		/// <summary>
		/// When true, the chant survives player movement. Update only interrupts on movement while
		/// this is false.
		/// </summary>
		private bool m_bChantMoving;		
		/// <summary>
		/// Receives OnChantInterrupt only when a chant is interrupted. It is dropped without notice
		/// when the chant ends through EndChant.
		/// </summary>
		private IChantListener m_cpListener;
        private ulong m_dwChantTarget;

		/// <summary>
		/// Registers the server break-chant handler. The handler is in place once the first
		/// Instance call has created the object.
		/// </summary>
		public ChantLogic()
		{
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.SS2C_SkillCast.NotifyBreakChant>(OnNotifyBreakChant);
		}

        /// <summary>
        /// Lazily creates the shared instance on first use. Every caller then shares the same chant
        /// state.
        /// </summary>
        public static ChantLogic Instance()
        {
            if (s_cpChantLogic == null)
            {
                s_cpChantLogic = new ChantLogic();
            }
            return s_cpChantLogic;
        }

        public bool IsChanting() 
		{ 
			return m_wChantType == 1;
		}
		
		public bool IsChanneling() 
        {
            return m_wChantType == 2; 
        }

        public ulong GetTarget() 
		{ 
			return m_dwChantTarget;
		}
		
		/// <summary>
		/// Resets every chant field without notifying the listener or the UI.
		/// </summary>
		public override void Clear() 
		{
            base.Clear();

            m_wChantingID = 0;
            m_dwRemainTime = 0;
            m_wChantType = 0;
            m_bChantMoving = false;
            m_cpListener = null;
            m_dwChantTarget = 0;
		}
		
		public override void Update(float fDetailTime)
        {
            base.Update(fDetailTime);
            // Skips timing while idle, so the countdown and the movement check run only during an
            // active chant.
            if (m_wChantingID <= 0 || m_wChantType == 0)
            {
                return;
            }
			
			// The frame delta is in seconds and the countdown is in milliseconds. For example,
			// 0.0165 s becomes 16 ms after the int cast, so 1000 ms left becomes 984. The value is
			// clamped at zero below; reaching zero does not end the chant here.
			m_dwRemainTime -= (int)(fDetailTime * 1000);
            if (m_dwRemainTime < 0)
                m_dwRemainTime = 0;

			if (m_bChantMoving == false && World.AoI.MainPlayer.Instance().IsMoving()) {
				InterruptChantImpl();
			}
        }
		
		/// <summary>
		/// Refuses while a chant or channel is active, when the skill has no chant template, or
		/// when the player is moving and the template forbids moving. The one exception is a NORMAL
		/// chant that allows instant cast while the player is in instant-cast state. bCurrChanting
		/// only controls whether the busy case is logged.
		/// </summary>
		public bool CanChant(ushort wSkillID, bool bCurrChanting = true)
        {
            if (IsChanting() || IsChanneling())
            {
				if ( bCurrChanting )
					Module.Log.Error("ChantLogic.CanChant current chanting");
				return false;
			}
			ChantTemplate cpChantTemplate = ChantTemplateData.Instance().GetChantTemplate(wSkillID);
			if (cpChantTemplate == null)
				return false;
			if (!cpChantTemplate.IsMoveChant && World.AoI.MainPlayer.Instance().IsMoving())
            {
                if (cpChantTemplate.ChantType == TELNERIO.Common.ChantDef.ChantType.NORMAL
                    && cpChantTemplate.IsAllowInstantCast
                    && World.AoI.MainPlayer.Instance().IsInstantCast())
                {
                    //满足瞬发状态的吟唱
                }
                else
                {
                    return false;
                }
            }
                
            return true;
		}

        protected void InterruptChantImpl()
        {
            // Ends the player unit's chant first and unconditionally, so the unit is cleared even
            // when this logic holds no active chant.
            World.AoI.MainPlayer.Instance().EndChant(true);

            if (m_wChantingID <= 0 || m_wChantType == 0)
                return;
				
			// The listener is told before the fields are reset. The listener reference is then
			// released, so it gets at most one call per chant.
			if (m_cpListener != null)
			    m_cpListener.OnChantInterrupt();
            m_wChantingID = 0;
            m_wChantType = 0;
			m_dwRemainTime = 0;
			m_bChantMoving = false;
            m_cpListener = null;
            m_dwChantTarget = 0;

			MainUILogic.Instance().InterruptChant(GlobalStringData.SKILL_INTERRUPT);			
		}

		public void InterruptChant(bool bNeedSend)
        {
            // Returns early when idle, so no break request is sent to the server unless a chant
            // was actually running.
            if (m_wChantingID <= 0 || m_wChantType == 0)
                return;

            InterruptChantImpl();

            if (bNeedSend)
            {
                TELNERIO.Proto.C2SS_SkillCast.RequestBreakChant msg = new TELNERIO.Proto.C2SS_SkillCast.RequestBreakChant();
                World.CommManager.Instance().Send(msg);
            }
        }

        /// <summary>
        /// 技能释放
        /// </summary>
        public void EndChant()
        {
            // Called when the skill goes off normally. It clears the state quietly, unlike
            // InterruptChantImpl, which also notifies the listener, the unit and the UI.
            if (m_wChantingID <= 0 || m_wChantType == 0)
                return;

            m_wChantingID = 0;
            m_wChantType = 0;
            m_dwRemainTime = 0;
            m_bChantMoving = false;
            m_cpListener = null;
            m_dwChantTarget = 0;
        }
		
		private void OnNotifyBreakChant(TELNERIO.Proto.SS2C_SkillCast.NotifyBreakChant msg)
		{
            // A break for the main player goes through the local interrupt path without sending a
            // request back. Any other chanter only has its unit's chant ended.
            if (msg.chant_aoi_id == World.AoI.MainPlayer.Instance().GetAoIID())
            {
                InterruptChantImpl();
            }
            else
            {
                World.AoI.AoIObject xAoIObject = World.WorldSingleton<World.AoI.AoIObjectManager>.Instance().GetAoIObject(msg.chant_aoi_id);
                // Returning here also skips the target chant bar check below when the chanter is
                // unknown or not a unit.
                if (xAoIObject == null || !xAoIObject.IsUnit())
                    return;

                World.AoI.Unit cpUnit = xAoIObject as World.AoI.Unit;
                if (cpUnit != null)
                {
                    cpUnit.EndChant(true);
                }
            }

            // Runs for both branches, so the target chant bar is interrupted even when the main
            // player is the selected target.
            if (msg.chant_aoi_id == AoILogic.Instance().GetTarget())
            {
                MainUILogic.Instance().InterruptTargetChantBar();
            }
		}
		
		public void StartChant(ushort wSkillID, ushort wSkillTemplateID, IChantListener cpListener, ulong dwChantTarget)
        {
            //当前正在吟唱
            if (m_wChantingID > 0 && m_wChantType > 0)
            {
                Module.Log.Error(" already chanting");
                return;
            }

            ChantTemplate cpChantTemplate = ChantTemplateData.Instance().GetChantTemplate(wSkillID);
            if (cpChantTemplate == null)
            {
                return;
            }

            // Only NORMAL and CHANNEL templates are accepted. Any other type is logged and nothing
            // is recorded.
            switch (cpChantTemplate.ChantType)
            {
                case TELNERIO.Common.ChantDef.ChantType.NORMAL:
                case TELNERIO.Common.ChantDef.ChantType.CHANNEL:
                    break;
                default:
                    Module.Log.Error(" invalide chanttype:" + cpChantTemplate.ChantType);
                    return;
            }

            // An instant-castable NORMAL chant under instant-cast state records nothing and shows
            // no bar, which matches the case CanChant lets through while moving.
            if (cpChantTemplate.ChantType == TELNERIO.Common.ChantDef.ChantType.NORMAL
                && cpChantTemplate.IsAllowInstantCast
                && World.AoI.MainPlayer.Instance().IsInstantCast())
            {
                return;
            }

            Data.SkillTemplate xSkillTemplate = SkillTemplateData.Instance().GetSkillTemplate(wSkillTemplateID);
            Data.SkillDisplay xSkillDisplay = Data.SkillDisplayData.Instance().GetSkillDisplay(wSkillTemplateID);

            // The name falls back to an empty string when the skill template is missing. ShowChant
            // defaults to true when there is no display entry.
            string strName = string.Empty;
            if (xSkillTemplate != null)
                strName = xSkillTemplate.Name;

            bool bShowChant = true;
            if (xSkillDisplay != null)
                bShowChant = xSkillDisplay.ShowChant;

            this.m_wChantingID = wSkillID;
            this.m_wChantType = cpChantTemplate.ChantType;
            this.m_dwRemainTime = cpChantTemplate.ChantTime;
            this.m_bChantMoving = cpChantTemplate.IsMoveChant;
            this.m_cpListener = cpListener;
            this.m_dwChantTarget = dwChantTarget;

            // The UI type is 2 for a channel and 1 otherwise. fSec converts milliseconds to
            // seconds, for example a ChantTime of 1500 gives 1.5, and that value is passed twice.
            int nChantType = (cpChantTemplate.IsChannel() ? 2 : 1);
            float fSec = this.m_dwRemainTime/1000.0f;

            if(bShowChant)
                MainUILogic.Instance().SetChantInfo(strName, nChantType, fSec, fSec);
		}
	}
}
