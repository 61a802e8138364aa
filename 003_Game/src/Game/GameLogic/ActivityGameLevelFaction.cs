/*
 * Faction battlefield activity that only supplies fixed type IDs and scene detection to the base.
 * It treats the attack phase like preview and entrance.
 */
using Data;
using Game.UI;
using UnityEngine;
using World;
using World.AoI;

namespace Game.GameLogic
{
	public class ActivityGameLevelFaction : ActivityGameLevelCore
	{
		public ActivityGameLevelFaction(int typeID) : base(typeID)
		{
		}

		public override ushort GetActivityType()
		{
			return 3;
		}

		public override ushort GetWorldActivityType()
		{
			return 13;
		}

		public override ushort GetUIActivityInfoID()
		{
			return 6;
		}

		public override bool IsInActivityScene()
		{
			MapLogicTemplate mapTemplate = MapLogicData.Instance().GetMapTemplate(WorldSingleton<MapManager>.Instance().GetCurrentMap());
			return mapTemplate != null && mapTemplate.IsFactionBattleField();
		}

		/// <summary>
		/// Sends the countdown through the level and permission checks, instead of forcing it open
		/// inside the scene.
		/// </summary>
		protected override void OnActivityPhaseToAttack()
		{
			this.ShowActivityCountDown(false);
		}
	}
}
