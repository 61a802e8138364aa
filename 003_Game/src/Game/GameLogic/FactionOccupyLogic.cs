/*
 * Keeps the faction occupy page in step with the occupation data in FactionOccupyManager, as a
 * singleton that registers itself as that manager's listener. Each listener callback only marks a
 * rebuild as needed, and also updates the main UI's map occupy info when the event concerns the
 * current map. The rebuild runs on the next OnEnter or Update, so several events between ticks
 * cause one rebuild. A rebuild clears and refills the justice, unoccupied and evil lists with
 * pooled item data, then sets each side's count and credit bonus text.
 */
using System.Collections.Generic;
using World;
using TELNERIO.Common.Interface1;
using TELNERIO.Proto.SS2C_Common;
using TELNERIO.Proto.C2SS_Common;
using Engine.Pool;
using Data;
using Game.UI;

namespace Game.GameLogic
{
	class FactionOccupyLogic : FactionCoreBase, IFactionOccupyListener
	{
		/// <summary>
		/// Column indexes on the occupy page, used when adding to and clearing its lists.
		/// </summary>
		public const int OCCUPY_JUSTICE = 0;
		public const int OCCUPY_NONE = 1;
		public const int OCCUPY_EVIL = 2;

		static FactionOccupyLogic s_instance;
		FactionOccupyPage m_occupyPage;
		/// <summary>
		/// Starts true so the first enter or tick builds the lists.
		/// </summary>
		bool m_needRefreshMonster = true;

		FactionOccupyLogic()
		{
			FactionOccupyManager.Instance().SetListener(this);
		}

		public static FactionOccupyLogic Instance()
		{
			return s_instance ?? (s_instance = new FactionOccupyLogic());
		}

		#region reimplement function
		public override void OnEnter()
		{
			base.OnEnter();
			if (m_needRefreshMonster)
			{
				m_needRefreshMonster = false;
				RefreshAllOccupyMonster();
			}
		}

		void RefreshNeedRefreshMonster()
		{
			m_needRefreshMonster = true;
		}

		public override void Update(float delta)
		{
			base.Update(delta);
			if (m_needRefreshMonster)
			{
				m_needRefreshMonster = false;
				RefreshAllOccupyMonster();
			}
		}
		#endregion

		/// <summary>
		/// Any page change, null included, schedules a rebuild.
		/// </summary>
		public void SetOccupyPage(FactionOccupyPage page)
		{
			m_occupyPage = page;
			RefreshNeedRefreshMonster();
		}

		void RefreshAllOccupyMonster()
		{
			RefreshAllOccupiedMap(OCCUPY_JUSTICE, FactionOccupyManager.Instance().justiceOccupyPools);
			RefreshNotOccupyMap();
			RefreshAllOccupiedMap(OCCUPY_EVIL, FactionOccupyManager.Instance().evilOccupyPools);
			RefreshCount(OCCUPY_JUSTICE, FactionOccupyManager.Instance().justiceOccupyPools);
			RefreshCount(OCCUPY_EVIL, FactionOccupyManager.Instance().evilOccupyPools);
		}

		/// <summary>
		/// A map counts as unoccupied when no occupy instance exists for its template's MapID; null
		/// templates are skipped.
		/// </summary>
		void RefreshNotOccupyMap()
		{
			if (m_occupyPage == null)
				return;
			m_occupyPage.RemoveAllOccupy(OCCUPY_NONE);
			var dic = FactionOccupyData.Instance().occupyTemplateMap;
			foreach(var kvp in dic)
			{
				FactionOccupyTemplate tpl = kvp.Value;
				if(tpl == null)
				{
					continue;
				}

				if (FactionOccupyManager.Instance().GetOccupyInst(tpl.MapID) != null)
				{
					continue;
				}

				FactionOccupyListItemData data = SimplePool<FactionOccupyListItemData>.FromPool();
				FillMonsterData(tpl.MapID, true, 0, data);
				m_occupyPage.AddOccupy(OCCUPY_NONE, data);
			}
		}

		/// <summary>
		/// Returns without filling data when there is no page or no map display, leaving the item
		/// as it came from the pool.
		/// </summary>
		void FillMonsterData(ushort mapID, bool isNotOccupy, int remainTime, FactionOccupyListItemData data)
		{
			if (m_occupyPage == null)
				return;
			MapDisplay tpl = MapDisplayData.Instance().GetMapDisplay(mapID);
			if (null == tpl)
				return;
			data.mapID = mapID;
			data.mapName = tpl.LogicMapName;
			if (!isNotOccupy)
			{
				data.hasOccupy = true;
				data.remainTime = remainTime;
				// Keeps a {0} placeholder after the map name for the remaining time.
				data.timeFormat = data.mapName + " {0}";
			}
			else
			{
				data.hasOccupy = false;
				data.remainTime = 0;
				data.timeFormat = null;
			}
		}

		/// <summary>
		/// With a null map the list is not cleared and is left as it was.
		/// </summary>
		void RefreshAllOccupiedMap(int occupyPosType, Dictionary<ushort, FactionOccupyInst> map)
		{
			if (m_occupyPage == null || map == null)
				return;

			m_occupyPage.RemoveAllOccupy(occupyPosType);
			
			foreach(var kvp in map)
			{
				FactionOccupyInst inst = kvp.Value;
				if(inst == null)
				{
					continue;
				}

				FactionOccupyListItemData data = SimplePool<FactionOccupyListItemData>.FromPool();
				FillMonsterData(inst.mapID, false, inst.GetProtectRemainTime(), data);
				m_occupyPage.AddOccupy(occupyPosType, data);
			}
		}

		void RefreshCount(int occupyPosType, Dictionary<ushort, FactionOccupyInst> map)
		{
			if (m_occupyPage == null)
				return;

			string text = string.Format(GlobalStringData.OCCUPY_COUNT, map.Count);
			ushort add = 0;
			// A count of zero shows a bonus of 0 without calling CalOccupyCreditAdd.
			if (map.Count > 0)
			{
				add = CalOccupyCreditAdd(map.Count);
			}
			string addText = string.Format(GlobalStringData.OCCUPY_ADD, add);

			if(occupyPosType == OCCUPY_JUSTICE)
			{
				m_occupyPage.SetJusticeOccupyCount(text);
				m_occupyPage.SetJusticeAdd(addText);
			}
			else
			{
				m_occupyPage.SetEvilOccupyCount(text);
				m_occupyPage.SetEvilOccupyAdd(addText);
			}
		}

		/// <summary>
		/// Computes OCCUPY_BASE plus OCCUPY_ADD per occupied map, cast to ushort, then subtracts
		/// 100 with a floor of 0. With base 80 and step 10, three maps give 110 and a bonus of 10,
		/// while one map gives 90 and a bonus of 0.
		/// </summary>
		public static ushort CalOccupyCreditAdd(int count)
		{
			ushort add = (ushort)(GlobalValueData.OCCUPY_BASE + GlobalValueData.OCCUPY_ADD * count);
			if (add >= 100)
			{
				add -= 100;
			}
			else
			{
				add = 0;
			}

			return add;
		}

		#region impliment IFactionOccupyListener
		/// <summary>
		/// Every callback marks a rebuild; the main UI map info is refreshed only when the event's
		/// map is the current one.
		/// </summary>
		public void OnFactionOccupyAdd(FactionOccupyInst inst)
		{
			RefreshNeedRefreshMonster();
			if(inst.mapID == MapManager.Instance().GetCurrentMap())
			{
				Game.GameLogic.MainUILogic.Instance().UpdateMapOccupyInfo();
			}
		}

		public void OnFactionOccupyRemove(ushort mapID)
		{
			RefreshNeedRefreshMonster();
			if (mapID == MapManager.Instance().GetCurrentMap())
			{
				Game.GameLogic.MainUILogic.Instance().UpdateMapOccupyInfo();
			}
		}

		public void OnFactionOccupyUpdate(FactionOccupyInst inst)
		{
			RefreshNeedRefreshMonster();
			if (inst.mapID == MapManager.Instance().GetCurrentMap())
			{
				Game.GameLogic.MainUILogic.Instance().UpdateMapOccupyInfo();
			}
		}

		/// <summary>
		/// The end of a protection period also triggers a rebuild, because the lists show the
		/// remaining protection time.
		/// </summary>
		public void OnProtectTimeEnd(FactionOccupyInst inst)
		{
			RefreshNeedRefreshMonster();
			if (inst.mapID == MapManager.Instance().GetCurrentMap())
			{
				Game.GameLogic.MainUILogic.Instance().UpdateMapOccupyInfo();
			}
		}
		#endregion
	}
}
