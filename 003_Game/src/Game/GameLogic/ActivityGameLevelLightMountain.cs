/*
 * Light mountain activity that supplies fixed IDs and scene detection. It shows the attack-phase
 * countdown through the normal checks and allows entry in the entrance or attack phase.
 */
using Data;
using Game.UI;
using TELNERIO.Proto.C2SS_Common;
using UnityEngine;
using World;
using World.AoI;

namespace Game.GameLogic
{
	public class ActivityGameLevelLightMountain : ActivityGameLevelCore
	{
		public ActivityGameLevelLightMountain(int typeID) : base(typeID)
		{
		}

		public override ushort GetActivityType()
		{
			return 13;
		}

		public override ushort GetWorldActivityType()
		{
			return 27;
		}

		public override ushort GetUIActivityInfoID()
		{
			return 12;
		}

		public override bool IsInActivityScene()
		{
			MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
			return mapTemplate != null && mapTemplate.IsLightMountain();
		}

		protected override void OnActivityPhaseToAttack()
		{
			this.ShowActivityCountDown(false);
		}

		/// <summary>
		/// Matches the base phase rule but does not null-check inst; the shown caller checks it
		/// first.
		/// </summary>
		protected override bool CanEnterActivity(WorldActivityTimeInst inst)
		{
			return inst.IsEntrancePhase() || inst.IsAttackPhase();
		}
	}
}
