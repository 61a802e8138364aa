/*
 * Tracks the player's god weapons as one GodWeaponInst per configured template, keyed by id.
 * Server data marks which weapons are active and sets their star and spell levels. SetGodWeapons
 * must run first, because the setters and lookups act only on ids already in the dictionary and
 * silently skip any others. The manager also holds the enabled weapon id and a visibility flag,
 * and reports changes to an optional listener.
 */
using System.Collections.Generic;
using Data;
using GodWeaponTemplate = Data.GodWeaponTemplate;
using TELNERIO.Common.GodWeaponDef;

namespace World
{
	public class GodWeaponInst : Engine.Pool.SimplePool<GodWeaponInst>, Engine.Pool.IPool<GodWeaponInst>
	{
		private const int WAY_ACTIVATE = 1;
		private const int WAY_BUY_RISE = 2;
		private const int WAY_REMAKE_RISE = 3;

		public ushort id;
		public ushort spellLevel;
		public ushort starLevel;
		public bool isActivate;

		public GodWeaponInst()
		{
		}

		/// <summary>
		/// This overload, fed by server data, always marks the weapon active. The template overload
		/// below creates an inactive entry at level zero instead.
		/// </summary>
		public void Assign(TELNERIO.Common.GodWeaponDef.GodWeaponInst protoTemp)
		{
			id = protoTemp.id;
			spellLevel = protoTemp.spell_level;
			starLevel = protoTemp.star_level;
			isActivate = true;
		}

		public void Assign(GodWeaponTemplate template)
		{
			id = template.ID;
			spellLevel = 0;
			starLevel = 0;
			isActivate = false;
		}

		public GodWeaponInst Reset()
		{
			id = 0;
			spellLevel = 0;
			starLevel = 0;
			isActivate = false;
			return this;
		}

		/// <summary>
		/// The bound is inclusive: a level equal to the maximum passes, and one above it fails.
		/// </summary>
		public static bool CheckMaxStarLevel(ushort starLevel)
		{
			return starLevel <= GlobalValueData.GOD_WEAPN_STAR_MAX_LEVEL;
		}

		public static bool CheckMaxSpellLevel(ushort spellLevel)
		{
			return spellLevel <= GlobalValueData.GOD_WEAPON_SPELL_MAX_LEVEL;
		}

	}

	public class GodWeaponManager : WorldSingleton<GodWeaponManager>
	{

		public const int INVALID_ID = 0;

		private Dictionary<ushort,GodWeaponInst> m_refGodWeapons = new Dictionary<ushort, GodWeaponInst>();
		private ushort m_enableGodWeaponID;
		private IGodWeaponListener m_listener;
		private bool    m_visible = true;

		public GodWeaponManager()
		{
		}

		public void Clear()
		{
			m_visible = true;
			m_enableGodWeaponID = 0;
			m_refGodWeapons.Clear();
		}

		public void SetListener(IGodWeaponListener listener)
		{
			m_listener = listener;
		}
			
		/// <summary>
		/// Notifies the listener only when the value actually changes.
		/// </summary>
		public void SetGodWeaponVisible(bool visible)
		{
			if(m_visible == visible)
			{
				return;
			}
			m_visible = visible;
			if(m_listener != null)
			{
				m_listener.OnGodWeaponIsVisibleChange(visible);
			}
		}

		public bool GetGodWeaponVisible()
		{
			return m_visible;
		}

		/// <summary>
		/// The id is stored even when no weapon has it, and in that case the listener receives
		/// null. The lookup runs only when a listener is set.
		/// </summary>
		public void SetEnableGodWeapon(ushort godWeaponID)
		{
			m_enableGodWeaponID = godWeaponID;
			if(m_listener != null)
			{
				GodWeaponInst pGodWeapon = GetGodWeaponByID(godWeaponID);
				if(pGodWeapon != null)
				{
					m_listener.OnEnableGodWeaponChange(pGodWeapon);
				}else
				{
					m_listener.OnEnableGodWeaponChange(null);
				}
			}
		}

		public ushort GetEnableGodWeapon()
		{
			return m_enableGodWeaponID;
		}

		/// <summary>
		/// Works in two passes. First, every template becomes an inactive entry. Then each server
		/// entry overwrites the matching one, and server ids without a template are logged and
		/// skipped, so the keys end up exactly the template ids.
		/// </summary>
		public void SetGodWeapons(List<TELNERIO.Common.GodWeaponDef.GodWeaponInst> godWeapons)
		{
			m_refGodWeapons.Clear();
			GodWeaponInst pGodWeapon = null;
			//首先构建列表
			List<GodWeaponTemplate> templates = GodWeaponTemplateData.Instance().GetAllGodWeaponTemplate();
			for(int i =0;i < templates.Count;i++)
			{
				pGodWeapon = Engine.Pool.SimplePool<GodWeaponInst>.FromPool();
				pGodWeapon.Assign(templates[i]);
				m_refGodWeapons[pGodWeapon.id] = pGodWeapon;
			}
			//赋值
			for(int i = 0; i < godWeapons.Count;i++)
			{
				m_refGodWeapons.TryGetValue(godWeapons[i].id,out pGodWeapon);
				if(pGodWeapon == null)
				{
					Module.Log.Error("GodWeaponManager.SetGodWeapons no template:" + godWeapons[i].id);
					continue;
				}
				pGodWeapon.Assign(godWeapons[i]);
			}
		}

		public int GetGodWeaponCount()
		{
			if(m_refGodWeapons != null)
			{
				return m_refGodWeapons.Count;
			}
			return 0;
		}

		public int GetActivateGodWeaponCount()
		{
			int count = 0;
			var itor = m_refGodWeapons.GetEnumerator();
			while(itor.MoveNext())
			{
				if(itor.Current.Value.isActivate)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Dictionary enumeration order is not specified, so "first" means whichever entry the
		/// enumerator yields first, not the lowest id.
		/// </summary>
		public GodWeaponInst GetFirstActivateGodWeapon()
		{
			var itor = m_refGodWeapons.GetEnumerator();
			while(itor.MoveNext())
			{
				if(itor.Current.Value.isActivate)
				{
					return itor.Current.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the first entry enumerated, active or not, or null when there are none.
		/// </summary>
		public GodWeaponInst GetFirsetGodWeapon()
		{
			var itor = m_refGodWeapons.GetEnumerator();
			while(itor.MoveNext())
			{
				return itor.Current.Value;
			}
			return null;
		}

		/// <summary>
		/// Returns the live dictionary, so changes made by the caller alter the manager's state.
		/// </summary>
		public Dictionary<ushort,GodWeaponInst> GetAllGodWeapon()
		{
			return m_refGodWeapons;
		}

		public GodWeaponInst GetGodWeaponByID(ushort godWeaponID)
		{
			if(m_refGodWeapons == null)
			{
				return null;
			}
			GodWeaponInst pGodWeapon = null;
			m_refGodWeapons.TryGetValue(godWeaponID,out pGodWeapon);
			return pGodWeapon;
		}


		/// <summary>
		/// Does nothing when the weapon is already active at this star level. Otherwise it clamps
		/// the level to the configured maximum, marks the weapon active and notifies, so a star
		/// update also activates an inactive weapon.
		/// </summary>
		public void SetGodWeaponStarLevel(ushort godWeaponID,ushort starID)
		{
			GodWeaponInst pGodWeapon = GetGodWeaponByID(godWeaponID);
			if(pGodWeapon == null)
			{
				return;
			}

			if(pGodWeapon.isActivate && pGodWeapon.starLevel == starID)
			{
				return;
			}
			if(GodWeaponInst.CheckMaxStarLevel(starID) == false)
			{
				pGodWeapon.starLevel = (ushort)GlobalValueData.GOD_WEAPN_STAR_MAX_LEVEL;
			}else
			{
				pGodWeapon.starLevel = starID;
			}
			pGodWeapon.isActivate = true;
			if(m_listener != null)
			{
				m_listener.OnGodWeaponLevelChange(pGodWeapon);
			}
		}

		/// <summary>
		/// Uses the same skip and clamp as the star setter, but never sets isActivate. An inactive
		/// weapon therefore stays inactive with its new spell level.
		/// </summary>
		public void SetGodWeaponSpellLevel(ushort godWeaponID,ushort spellLevel)
		{
			GodWeaponInst pGodWeapon = GetGodWeaponByID(godWeaponID);
			if(pGodWeapon == null)
			{
				return;
			}
			if(pGodWeapon.isActivate && pGodWeapon.spellLevel == spellLevel)
			{
				return;
			}
			if(GodWeaponInst.CheckMaxSpellLevel(spellLevel) == false)
			{
				pGodWeapon.spellLevel = (ushort)GlobalValueData.GOD_WEAPON_SPELL_MAX_LEVEL;
			}else
			{
				pGodWeapon.spellLevel = spellLevel;
			}
			if(m_listener != null)
			{
				m_listener.OnGodWeaponLevelChange(pGodWeapon);
			}
		}

	}
}
