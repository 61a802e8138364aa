/*
 * Keeps the registry of area-of-interest objects by AoI ID. It creates them from a shared prefab
 * and, when they leave, moves them to a second dictionary until Update destroys them once their
 * leave time exceeds 5. Global display switches (HUD, FX, cut-scene visibility, HUD category bits)
 * and a cap on shown costars live here. They are applied to each object at creation or re-entry,
 * and to all active objects when a switch changes. It also answers flat XZ distance and
 * walkability queries, ray picks units, and picks the nearest enemy using pooled selectors sorted
 * by distance. Most members read m_dictAoIObjects, and Update and RemoveAllAoIObjectInternal share
 * the m_del_tempAoIList scratch list.
 */
namespace World.AoI
{
    using Data;
    using Engine;
    using Game.Control;
    using Module;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine;
    using World.Loot;

    /// <summary>
    /// Per-world singleton owning every active and leaving AoI object; all visibility switches and
    /// the player cap are tracked as fields here and pushed to the objects.
    /// </summary>
    public class AoIObjectManager : WorldSingleton<AoIObjectManager>
    {
        /// <summary>
        /// A max player count of 20 or more, or 0, makes IsUnlimitedPlayer true; IsUnlimitedPlayer
        /// compares against the literal 20, the same value.
        /// </summary>
        public const int MAX_PLAYER_COUNT = 20;
        private GameObject m_sceneObj;
        /// <summary>
        /// Cap on how many costars are shown at once; it starts at 0, which IsUnlimitedPlayer
        /// treats as no cap.
        /// </summary>
        private int m_maxPlayerCount;
        /// <summary>
        /// Costars currently counted as shown. It is raised by CreateAoIObject and ReEnterAoI,
        /// recomputed from scratch by UpdatePlayerCounts and set to 0 by RemoveAllAoIObject.
        /// </summary>
        private int m_playerCount;
        /// <summary>
        /// When true, CanShowPlayer returns false, so every costar is hidden and none is counted.
        /// </summary>
        private bool m_bHidePlayer;
        /// <summary>
        /// Active objects keyed by AoI ID; ID 0 is never stored because AddAoIObject rejects it.
        /// </summary>
        private Dictionary<ulong, AoIObject> m_dictAoIObjects = new Dictionary<ulong, AoIObject>();
        /// <summary>
        /// Objects that left the area of interest, kept so ReEnterAoI can restore them; Update
        /// destroys each one once its leave time passes 5.
        /// </summary>
        private Dictionary<ulong, AoIObject> m_dictLeaveAoIObjects = new Dictionary<ulong, AoIObject>();
        /// <summary>
        /// Current global HUD switch, applied to new and re-entering units and pushed to all units
        /// by SetShowHud.
        /// </summary>
        private bool m_bShowHud = true;
        /// <summary>
        /// Current FX switch; applied only to costars and their pets.
        /// </summary>
        private bool m_bShowFX = true;
        /// <summary>
        /// Cut-scene visibility for costars and their pets, set by ShowCostarByCutScene and applied
        /// to new costars in CreateAoIObject.
        /// </summary>
        private bool m_bShowCutSceneCostar = true;
        private bool m_bShowCutSceneNPC = true;
        /// <summary>
        /// IDs gathered during a foreach and removed afterwards, because a Dictionary cannot be
        /// modified while it is being enumerated. Both users clear it before filling it.
        /// </summary>
        private List<ulong> m_del_tempAoIList = new List<ulong>();
        /// <summary>
        /// Candidate targets for GetFirstAttackTarget; disposeSelectors returns them to the pool
        /// before and after each search.
        /// </summary>
        private List<AoIObjectDistanceSelector> m_AoIObjectDistanceSelectorList = new List<AoIObjectDistanceSelector>();
        /// <summary>
        /// Same value as the leave-time limit that Update checks.
        /// </summary>
        private const float DISAPPEAR_TIME = 5f;
        /// <summary>
        /// Bit mask of HUD categories, built from the HUD_* constants. It starts with all bits set,
        /// so every category is visible by default.
        /// </summary>
        /// <summary>
        /// Bits of m_unitHudFlag, the HUD switches: players 1, NPC names 2, pets 4, HP bars 8.
        /// </summary>
        public const uint HUD_FLAG_BIT_NAME = 2;
        public const uint HUD_FLAG_BIT_HP = 8;
        /// <summary>
        /// SetHudFlag(uint) compares this value with the new one to find which categories changed.
        /// </summary>
        private uint m_unitHudFlag = 0xffffffff;
        /// <summary>
        /// SetHudFlag(uint) tests changes against these same values, written there as the literals
        /// 1, 2, 4 and 8.
        /// </summary>
        public const uint HUD_PLAYER = 1;
        public const uint HUD_NPC = 2;
        public const uint HUD_PET = 4;
        public const uint HUD_HP = 8;

        /// <summary>
        /// Looks up the active object named "Scene" once. Creation methods parent every new object
        /// under its transform, so it must exist when the manager is built.
        /// </summary>
        public AoIObjectManager()
        {
            this.m_sceneObj = GameObject.Find("Scene");
        }

        /// <summary>
        /// Returns the live dictionary, not a copy; entries added or removed through it bypass
        /// AddAoIObject's checks and the player count.
        /// </summary>
        public Dictionary<ulong, AoIObject> AoIObjects
        {
            get
            {
                return this.m_dictAoIObjects;
            }
        }

        /// <summary>
        /// Returns the object already registered under aoiID if there is one. Otherwise it
        /// instantiates the PlayerRoot prefab, parents it under Scene, tags it, gets or adds a T
        /// component and applies the current HUD, FX, player-cap and cut-scene switches. Finally it
        /// sets the ID and registers the object. It returns null when the prefab cannot be loaded.
        /// </summary>
        [Obfuscation(Exclude=true)]
        public T CreateAoIObject<T>(ulong aoiID) where T: AoIObject
        {
            AoIObject component;
            this.m_dictAoIObjects.TryGetValue(aoiID, out component);
            if (component != null)
            {
                // An existing object of another type yields null here even though the ID is taken.
                return (component as T);
            }
            GameObject go = ResourceManager.Instance().InstantiateLoad("Model/PlayerRoot", aoiID.ToString(), null, true);
            if (go == null)
            {
                return null;
            }
            go.transform.parent = this.m_sceneObj.transform;
            // RayPick only considers objects carrying this tag.
            go.tag = "AoIUnit";
            component = (AoIObject) go.GetComponent<T>();
            if (component == null)
            {
                component = (AoIObject) go.AddComponent<T>();
            }
            // Names only mark costars and NPCs in the hierarchy; other kinds keep the name given
            // to InstantiateLoad, the ID itself.
            if (component.IsCostar())
            {
                go.name = "Costar " + aoiID.ToString();
            }
            else if (component.IsNPC())
            {
                go.name = "NPC " + aoiID.ToString();
            }
            if (component.IsUnit())
            {
                Unit unit = component as Unit;
                if (unit != null)
                {
                    unit.SetHudVisible(this.m_bShowHud);
                    if (unit.IsCostar())
                    {
                        unit.SetFXVisible(this.m_bShowFX);
                    }
                }
            }
            // The cap is checked before counting. For example, with max 5 and count already 5, the
            // new costar is hidden and the count stays 5; with count 4 it is shown and the count
            // becomes 5.
            if (component.IsCostar())
            {
                bool bShow = this.CanShowPlayer();
                Costar costar = component as Costar;
                if (costar != null)
                {
                    costar.ShowUnitModel(bShow);
                }
                if (bShow)
                {
                    this.m_playerCount++;
                }
            }
            // Cut-scene visibility is applied through separate calls from the cap's ShowUnitModel,
            // so both settings reach the unit.
            if (component.IsCostar())
            {
                Unit unit2 = component as Unit;
                if (unit2 != null)
                {
                    unit2.ShowUnitModelByCutScene(this.m_bShowCutSceneCostar);
                    unit2.SetHudVisibleByCutScene(this.m_bShowCutSceneCostar);
                }
            }
            if (component.IsNPC())
            {
                Unit unit3 = component as Unit;
                if (unit3 != null)
                {
                    unit3.ShowUnitModelByCutScene(this.m_bShowCutSceneNPC);
                    unit3.SetHudVisibleByCutScene(this.m_bShowCutSceneNPC);
                }
            }
            // The ID must be set first, because AddAoIObject keys on GetAoIID and rejects 0.
            component.SetAoIID(aoiID);
            this.AddAoIObject(component);
            return (component as T);
        }

        /// <summary>
        /// Returns the existing main player if one is valid; otherwise it builds one from the same
        /// prefab, tags it "MainPlayer" and attaches input handling. It sets no AoI ID and does not
        /// add the object to the registry.
        /// </summary>
        public MainPlayer CreateMainPlayer()
        {
            if (MainPlayer.isValid)
            {
                return MainPlayer.Instance();
            }
            GameObject playerObj = ResourceManager.Instance().InstantiateLoad("Model/PlayerRoot", "MainPlayer", null, true);
            if (playerObj == null)
            {
                return null;
            }
            playerObj.transform.parent = this.m_sceneObj.transform;
            MainPlayer component = playerObj.GetComponent<MainPlayer>();
            if (component == null)
            {
                component = playerObj.AddComponent<MainPlayer>();
            }
            if (component == null)
            {
                return null;
            }
            playerObj.tag = "MainPlayer";
            // Each newly built main player gets its own InputController.
            playerObj.AddComponent<InputController>();
            return component;
        }

        /// <summary>
        /// An ID of 0 means no object, giving infinity and false. Equal IDs give 0 and true without
        /// a lookup. Otherwise both IDs are resolved in the active dictionary and the object
        /// overload decides.
        /// </summary>
        public bool CheckConnectiveDistance(ulong fromAoIID, ulong toAoIID, out float d)
        {
            if ((fromAoIID == 0L) || (toAoIID == 0L))
            {
                d = float.PositiveInfinity;
                return false;
            }
            if (fromAoIID == toAoIID)
            {
                d = 0f;
                return true;
            }
            AoIObject fromObj = this.GetAoIObject(fromAoIID);
            AoIObject toObj = this.GetAoIObject(toAoIID);
            return this.CheckConnectiveDistance(fromObj, toObj, out d);
        }

        /// <summary>
        /// Sets d to the horizontal distance and returns whether the two points are connected.
        /// Points within 0.2 count as connected at once; otherwise MapManager's walkability check
        /// on the XZ coordinates decides. d is set even when the result is false.
        /// </summary>
        public bool CheckConnectiveDistance(AoIObject fromObj, AoIObject toObj, out float d)
        {
            if ((fromObj == null) || (toObj == null))
            {
                d = float.PositiveInfinity;
                return false;
            }
            Vector3 from = new Vector3(fromObj.GetLocationEx().pos.x, fromObj.GetLocationEx().pos.y, fromObj.GetLocationEx().pos.z);
            Vector3 to = new Vector3(toObj.GetLocationEx().pos.x, toObj.GetLocationEx().pos.y, toObj.GetLocationEx().pos.z);
            Vector3 delta = from - to;
            // Height is ignored, so (0,5,0) to (3,0,4) gives d = 5.
            delta.y = 0f;
            d = delta.magnitude;
            if (Mathf.Abs(d) <= 0.2f)
            {
                return true;
            }
            float walkX;
            float walkZ;
            // The walk coordinates returned by the check are not used; only the yes/no result
            // matters.
            if (!WorldSingleton<MapManager>.Instance().CheckConnectiveByWalkable(from.x, from.z, to.x, to.z, out walkX, out walkZ))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ID 0 or an unknown ID gives infinity, so any range comparison against the result fails.
        /// </summary>
        public float CalDistance(ulong fromAoIID, ulong toAoIID)
        {
            if ((fromAoIID == 0L) || (toAoIID == 0L))
            {
                return float.PositiveInfinity;
            }
            AoIObject fromObj = this.GetAoIObject(fromAoIID);
            AoIObject toObj = this.GetAoIObject(toAoIID);
            return this.CalDistance(fromObj, toObj);
        }

        /// <summary>
        /// Horizontal distance only: positions (1,0,1) and (4,9,5) are 5 apart.
        /// </summary>
        public float CalDistance(AoIObject fromObj, AoIObject toObj)
        {
            if ((fromObj == null) || (toObj == null))
            {
                return float.PositiveInfinity;
            }
            Vector3 delta = fromObj.GetLocationEx().pos - toObj.GetLocationEx().pos;
            delta.y = 0f;
            return delta.magnitude;
        }

        /// <summary>
        /// Range test from the main player, which must be valid. The reach is distance plus both
        /// objects' model distances: distance 3, player 0.5 and target 1 allow up to 4.5. The test
        /// is inclusive, so exactly 4.5 returns true.
        /// </summary>
        public bool CheckDistance(ulong toID, float distance)
        {
            if (toID == 0L)
            {
                return false;
            }
            AoIObject toObj = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(toID);
            if (toObj == null)
            {
                return false;
            }
            float d = this.CalDistance(MainPlayer.Instance(), toObj);
            if (((distance + MainPlayer.Instance().GetModelDist()) + toObj.GetModelDist()) < d)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Searches only active objects; objects that have left are found through
        /// GetLeaveAoIObject.
        /// </summary>
        public AoIObject GetAoIObject(ulong AoIID)
        {
            AoIObject object2;
            if (this.m_dictAoIObjects.TryGetValue(AoIID, out object2))
            {
                return object2;
            }
            return null;
        }

        /// <summary>
        /// Null when the ID is missing or the object is not a T, since T is a class type.
        /// </summary>
        public T GetAoIObject<T>(ulong a) where T: AoIObject
        {
            AoIObject object2 = this.GetAoIObject(a);
            if (object2 == null)
            {
                return default(T);
            }
            if (object2 is T)
            {
                return (object2 as T);
            }
            return default(T);
        }

        /// <summary>
        /// The Unity bool conversion also treats a destroyed object as missing. An object that is
        /// not a player is logged as an error and yields null.
        /// </summary>
        public Player GetPlayerObject(ulong a)
        {
            AoIObject object2 = this.GetAoIObject(a);
            if (!object2)
            {
                return null;
            }
            if (!object2.IsPlayer())
            {
                Log.Error("AoIObjectManager.GetPlayerObject not a player:" + a);
                return null;
            }
            return (object2 as Player);
        }

        /// <summary>
        /// Linear scan over all active objects. If several NPCs share the template ID, the first in
        /// dictionary enumeration order is returned.
        /// </summary>
        public NPC GetNPCByTemplateID(ushort templateID)
        {
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (object2 == null)
                {
                    continue;
                }
                if (!object2.IsNPC())
                {
                    continue;
                }
                NPC npc = object2 as NPC;
                if (npc == null)
                {
                    continue;
                }
                if (npc.GetTemplateID() == templateID)
                {
                    return npc;
                }
            }
            return null;
        }

        /// <summary>
        /// Linear scan; returns the first active player with this role ID, or null.
        /// </summary>
        public Player GetPlayerByRoleID(ulong roleID)
        {
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (object2 == null)
                {
                    continue;
                }
                if (!object2.IsPlayer())
                {
                    continue;
                }
                Player player = object2 as Player;
                if (player == null)
                {
                    continue;
                }
                if (player.GetRoleID() == roleID)
                {
                    return player;
                }
            }
            return null;
        }

        /// <summary>
        /// Registers an object under its own ID. It rejects null, ID 0 and an ID already taken
        /// (logged), and changes neither the player count nor any display setting.
        /// </summary>
        public bool AddAoIObject(AoIObject a)
        {
            if (a == null)
            {
                return false;
            }
            if (a.GetAoIID() == 0L)
            {
                return false;
            }
            AoIObject object2 = null;
            this.m_dictAoIObjects.TryGetValue(a.GetAoIID(), out object2);
            if (object2 != null)
            {
                Log.Error("AoIObjectManager.AddAoIObject already existed:" + a.GetAoIID());
                return false;
            }
            this.m_dictAoIObjects.Add(a.GetAoIID(), a);
            return true;
        }

        /// <summary>
        /// Casts a ray of length 50 and lets EntityManager keep the closest picked entity. The
        /// result is the ID of the last hit for which PickIfCloser accepted a closer entity, or 0
        /// when nothing was picked. RaycastAll returns hits in no set order, which is why the
        /// comparison is needed.
        /// </summary>
        public ulong RayPick(Ray ray)
        {
            ulong result = 0L;
            // Resets the pick state so an earlier pick's distance does not carry into this ray.
            EntityManager.Instance().RestartPick();
            RaycastHit[] hitArray = Physics.RaycastAll(ray, 50f);
            if (hitArray != null)
            {
                foreach (RaycastHit hit in hitArray)
                {
                    GameObject gameObject = hit.transform.gameObject;
                    if (gameObject == null)
                    {
                        continue;
                    }
                    // Only AoI units qualify; the main player is tagged "MainPlayer" and so is
                    // never returned.
                    if (!gameObject.CompareTag("AoIUnit"))
                    {
                        continue;
                    }
                    Unit component = gameObject.GetComponent<Unit>();
                    if (component == null)
                    {
                        continue;
                    }
                    if (EntityManager.Instance().PickIfCloser(component.GetEntity(), hit.distance))
                    {
                        result = component.GetAoIID();
                    }
                }
            }
            return result;
        }

        private void Start()
        {
        }

        /// <summary>
        /// Each frame it ticks the LOD manager, then advances every leaving object's timer by
        /// Unity's frame delta. Objects whose leave time exceeds 5 are collected first and
        /// destroyed in a second pass, since the leave dictionary cannot be changed while it is
        /// enumerated.
        /// </summary>
        public override void Update(float deltaTime)
        {
            this.m_del_tempAoIList.Clear();
            AoILODManager.Instance().Update(deltaTime);
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictLeaveAoIObjects)
            {
                pair.Value.UpdateLeave(Time.deltaTime);
                if (pair.Value.GetLeaveTime() > 5f)
                {
                    this.m_del_tempAoIList.Add(pair.Key);
                }
            }
            if (this.m_del_tempAoIList.Count > 0)
            {
                foreach (ulong num in this.m_del_tempAoIList)
                {
                    AoIObject object2;
                    this.m_dictLeaveAoIObjects.TryGetValue(num, out object2);
                    if (object2 == null)
                    {
                        continue;
                    }
                    // Dispose runs before the GameObject is destroyed, and the entry is removed
                    // last.
                    object2.Dispose();
                    ResourceManager.Instance().DestroyObject(object2.gameObject, false);
                    this.m_dictLeaveAoIObjects.Remove(num);
                }
                this.m_del_tempAoIList.Clear();
            }
        }

        /// <summary>
        /// Clears AoI effects, every active object and every leaving object, then sets the
        /// shown-player count to 0 to match the empty registry.
        /// </summary>
        public void RemoveAllAoIObject(bool bReserveMainPlayer = true)
        {
            WorldSingleton<AoIFXManager>.Instance().RemoveAll();
            this.RemoveAllAoIObjectInternal(bReserveMainPlayer);
            this.ClearAllLeaveObject();
            this.m_playerCount = 0;
        }

        /// <summary>
        /// Every ID is queued for removal, the main player's included; reserving it only skips its
        /// Dispose, so it leaves the registry either way. Objects are disposed here, but their
        /// GameObjects are not passed to ResourceManager.DestroyObject as RemoveAoIObject does.
        /// </summary>
        private void RemoveAllAoIObjectInternal(bool bReserveMainPlayer = true)
        {
            this.m_del_tempAoIList.Clear();
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                this.m_del_tempAoIList.Add(object2.GetAoIID());
                if (object2.IsMainPlayer() && bReserveMainPlayer)
                {
                    continue;
                }
                object2.Dispose();
            }
            foreach (ulong num in this.m_del_tempAoIList)
            {
                this.m_dictAoIObjects.Remove(num);
            }
            this.m_del_tempAoIList.Clear();
        }

        /// <summary>
        /// Removes an object at once from both dictionaries, together with its loot instance and
        /// effects. The player count is only recomputed when an active costar was removed under a
        /// limited cap. For example, with cap 5 and six costars, removing a shown one lets the
        /// recount show the one that was hidden.
        /// </summary>
        public void RemoveAoIObject(ulong AoIID)
        {
            bool flag = false;
            AoIObject object2 = null;
            if (this.m_dictAoIObjects.TryGetValue(AoIID, out object2))
            {
                flag = object2.IsCostar();
                object2.Dispose();
                ResourceManager.Instance().DestroyObject(object2.gameObject, false);
                this.m_dictAoIObjects.Remove(AoIID);
            }
            if (this.m_dictLeaveAoIObjects.TryGetValue(AoIID, out object2))
            {
                object2.Dispose();
                ResourceManager.Instance().DestroyObject(object2.gameObject, false);
                this.m_dictLeaveAoIObjects.Remove(AoIID);
            }
            WorldSingleton<LootManager>.Instance().RemoveLootInst(AoIID);
            WorldSingleton<AoIFXManager>.Instance().RemoveAoIObject(AoIID);
            if (flag && !this.IsUnlimitedPlayer())
            {
                this.UpdatePlayerCounts();
            }
        }

        /// <summary>
        /// Moves an active object to the leave dictionary instead of destroying it, and drops its
        /// loot object and effects. The main player never leaves, and an unknown ID is only logged.
        /// A limited cap is recounted when a costar leaves.
        /// </summary>
        public void LeaveAoI(ulong AoIID)
        {
            AoIObject object2;
            this.m_dictAoIObjects.TryGetValue(AoIID, out object2);
            if (object2 == null)
            {
                Log.Error("AoIObjectManager.LeaveAoI can't find the aoiID:" + AoIID);
                return;
            }
            if (object2.IsMainPlayer())
            {
                return;
            }
            bool flag = object2.IsCostar();
            object2.LeaveAoI();
            this.m_dictAoIObjects.Remove(AoIID);
            WorldSingleton<LootObjectManager>.Instance().RemoveLootObject(AoIID);
            WorldSingleton<AoIFXManager>.Instance().RemoveAoIObject(AoIID);
            // Dictionary.Add throws if the ID is already leaving, so an ID must not leave twice
            // without re-entering or expiring.
            this.m_dictLeaveAoIObjects.Add(AoIID, object2);
            if (flag && !this.IsUnlimitedPlayer())
            {
                this.UpdatePlayerCounts();
            }
        }

        /// <summary>
        /// Null when the ID is not currently leaving.
        /// </summary>
        public AoIObject GetLeaveAoIObject(ulong AoIID)
        {
            AoIObject object2;
            this.m_dictLeaveAoIObjects.TryGetValue(AoIID, out object2);
            return object2;
        }

        /// <summary>
        /// Destroys the GameObjects of all leaving objects without calling Dispose, unlike the
        /// expiry path in Update, and then empties the dictionary.
        /// </summary>
        public void ClearAllLeaveObject()
        {
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictLeaveAoIObjects)
            {
                ResourceManager.Instance().DestroyObject(pair.Value.gameObject, false);
            }
            this.m_dictLeaveAoIObjects.Clear();
        }

        /// <summary>
        /// Returns a leaving object to the active set and reapplies the current HUD and FX
        /// switches, which may have changed while it was away. The costar is counted whenever
        /// players are not globally hidden; the cap is not consulted here, and UpdatePlayerCounts
        /// recomputes the count from scratch when next called.
        /// </summary>
        public void ReEnterAoI(ulong AoIID)
        {
            AoIObject object2;
            this.m_dictLeaveAoIObjects.TryGetValue(AoIID, out object2);
            if (object2 == null)
            {
                Log.Error("AoIObjectManager.ReEnterAoI can't find the leaveobject:" + AoIID);
                return;
            }
            object2.EnterAoI();
            this.m_dictLeaveAoIObjects.Remove(AoIID);
            if (object2.IsUnit())
            {
                Unit unit = object2 as Unit;
                if (unit != null)
                {
                    unit.SetHudVisible(this.m_bShowHud);
                    if (unit.IsCostar())
                    {
                        unit.SetFXVisible(this.m_bShowFX);
                    }
                }
            }
            // If the ID was registered again while this object was away, the clash is logged and
            // the re-entered object ends up in neither dictionary.
            AoIObject object3 = null;
            this.m_dictAoIObjects.TryGetValue(AoIID, out object3);
            if (object3 != null)
            {
                Log.Error("AoIObjectManager.ReEnterAoI already has the aoiObject = :" + AoIID);
            }
            else
            {
                this.m_dictAoIObjects.Add(AoIID, object2);
                if (object2.IsCostar() && !this.m_bHidePlayer)
                {
                    this.m_playerCount++;
                }
            }
        }

        /// <summary>
        /// Returns the ID of the nearest living enemy unit, other than the main player, that is in
        /// skill range and walk-connected, or 0 if none qualifies or the skill is unknown. For
        /// example, skill distance 5 with model distances 0.5 and 1 allows 6.5, so a target 7 away
        /// is skipped. A skill distance of 0 or less sets no range limit.
        /// </summary>
        public ulong GetFirstAttackTarget(ushort skillID)
        {
            SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skillID, true);
            if (skillTemplate == null)
            {
                return 0L;
            }
            // Returns any selectors left from an earlier call before the list is filled again.
            this.disposeSelectors();
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject value = pair.Value;
                if (!value.IsUnit())
                {
                    continue;
                }
                if (value.IsMainPlayer())
                {
                    continue;
                }
                Unit unit = value as Unit;
                if (unit.IsDead())
                {
                    continue;
                }
                if (value.GetCombatRelation() != CombatRelation.CR_Enermy)
                {
                    continue;
                }
                float num = this.CalDistance(value, MainPlayer.Instance());
                if (skillTemplate.Distance > 0f)
                {
                    float num2 = (skillTemplate.Distance + MainPlayer.Instance().GetModelDist()) + value.GetModelDist();
                    if (num > num2)
                    {
                        continue;
                    }
                }
                // Also rewrites num with the same horizontal distance and drops targets the
                // walkability check rejects.
                if (!this.CheckConnectiveDistance(MainPlayer.Instance(), value, out num))
                {
                    continue;
                }
                AoIObjectDistanceSelector item = AoIObjectDistanceSelector.FromPool();
                item.aoiID = value.GetAoIID();
                item.distance = num;
                this.m_AoIObjectDistanceSelectorList.Add(item);
            }
            // Sorts ascending by distance through CompareTo; List.Sort is not stable, so among
            // equal distances the winner is not fixed.
            this.m_AoIObjectDistanceSelectorList.Sort();
            ulong aoiID = 0L;
            if (this.m_AoIObjectDistanceSelectorList.Count > 0)
            {
                aoiID = this.m_AoIObjectDistanceSelectorList[0].aoiID;
            }
            this.disposeSelectors();
            return aoiID;
        }

        /// <summary>
        /// Resets each selector and returns it to the static pool, then empties the working list.
        /// </summary>
        private void disposeSelectors()
        {
            foreach (AoIObjectDistanceSelector selector in this.m_AoIObjectDistanceSelectorList)
            {
                AoIObjectDistanceSelector.ToPool(selector);
            }
            this.m_AoIObjectDistanceSelectorList.Clear();
        }

        /// <summary>
        /// Setting the same value does nothing; otherwise every costar's visibility is recomputed.
        /// A value of 0 or 20 and above means unlimited.
        /// </summary>
        public void SetMaxPlayerCount(int count)
        {
            if (this.m_maxPlayerCount == count)
            {
                return;
            }
            this.m_maxPlayerCount = count;
            this.UpdatePlayerCounts();
        }

        /// <summary>
        /// Recounts from zero, asking CanShowPlayer for each active costar in dictionary order
        /// while the count grows. With max 3 and five costars, the first three enumerated are shown
        /// and counted and the last two are hidden. A costar that is not a Player is still counted
        /// when shown.
        /// </summary>
        private void UpdatePlayerCounts()
        {
            this.m_playerCount = 0;
            Player player = null;
            bool flag = false;
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (!object2.IsCostar())
                {
                    continue;
                }
                player = object2 as Player;
                flag = this.CanShowPlayer();
                this.UpdatePlayerShowOrHide(player, flag);
                if (flag)
                {
                    this.m_playerCount++;
                }
            }
        }

        /// <summary>
        /// True unless players are hidden, and then only while under a limited cap: max 5 with
        /// count 4 gives true, count 5 gives false.
        /// </summary>
        public bool CanShowPlayer()
        {
            return (!this.m_bHidePlayer && (this.IsUnlimitedPlayer() || (this.m_playerCount < this.m_maxPlayerCount)));
        }

        private bool IsUnlimitedPlayer()
        {
            return ((this.m_maxPlayerCount == 0) || (this.m_maxPlayerCount >= 20));
        }

        /// <summary>
        /// Changing the flag triggers a full recount; with hiding on, every costar is hidden and
        /// the count ends at 0.
        /// </summary>
        public void SetHidePlayer(bool bHide)
        {
            if (this.m_bHidePlayer == bHide)
            {
                return;
            }
            this.m_bHidePlayer = bHide;
            this.UpdatePlayerCounts();
        }

        /// <summary>
        /// Shows or hides a player and its pet together. The current HUD switch is only reapplied
        /// when showing; hiding touches the models alone.
        /// </summary>
        private void UpdatePlayerShowOrHide(Player player, bool bShow)
        {
            if (player == null)
            {
                return;
            }
            player.ShowUnitModel(bShow);
            if (bShow)
            {
                player.SetHudVisible(this.m_bShowHud);
            }
            Pet playerPet = player.GetPlayerPet();
            if (playerPet != null)
            {
                playerPet.ShowUnitModel(bShow);
                if (bShow)
                {
                    playerPet.SetHudVisible(this.m_bShowHud);
                }
            }
        }

        /// <summary>
        /// Unchanged values do nothing; otherwise the new FX switch is pushed to existing costars
        /// and their pets.
        /// </summary>
        public void SetFXVisible(bool bVisible)
        {
            if (this.m_bShowFX == bVisible)
            {
                return;
            }
            this.m_bShowFX = bVisible;
            this.UpdateFXVisible();
        }

        public bool IsFXVisible()
        {
            return this.m_bShowFX;
        }

        /// <summary>
        /// Applies the FX switch to every costar except the main player. A costar with a nonzero
        /// pet template also updates its pet, found by turning the owner's AoI ID into the pet's
        /// ID. Other unit kinds keep their FX.
        /// </summary>
        private void UpdateFXVisible()
        {
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (object2 == null)
                {
                    continue;
                }
                Unit unitobj = object2 as Unit;
                if (unitobj == null)
                {
                    continue;
                }
                if (unitobj.IsMainPlayer())
                {
                    continue;
                }
                if (unitobj.IsCostar())
                {
                    unitobj.SetFXVisible(this.m_bShowFX);
                    Costar costar = unitobj as Costar;
                    if ((costar != null) && (costar.GetPetTemplateID() != 0))
                    {
                        AoIObject object3 = WorldSingleton<AoIObjectManager>.Instance().GetAoIObject(Pet.PetOwnerID2AoIID(object2.GetAoIID()));
                        if (object3 != null)
                        {
                            Pet pet = object3 as Pet;
                            if (pet != null)
                            {
                                pet.SetFXVisible(this.m_bShowFX);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the new HUD switch to the main player first, even when it is not registered, and
        /// then to every active unit; objects that are not units are skipped.
        /// </summary>
        public void SetShowHud(bool bShow)
        {
            if (this.m_bShowHud == bShow)
            {
                return;
            }
            this.m_bShowHud = bShow;
            if (MainPlayer.isValid)
            {
                this.UpdateHudShowOrHide(MainPlayer.Instance(), this.m_bShowHud);
            }
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (object2 == null)
                {
                    continue;
                }
                Unit unit = object2 as Unit;
                this.UpdateHudShowOrHide(unit, this.m_bShowHud);
            }
        }

        public bool IsShowHud()
        {
            return this.m_bShowHud;
        }

        private void UpdateHudShowOrHide(Unit unit, bool bShow)
        {
            if (unit == null)
            {
                return;
            }
            unit.SetHudVisible(bShow);
        }

        /// <summary>
        /// Applies the costar cut-scene switch to the model and HUD of each active costar and of
        /// its pet; an unchanged value does nothing.
        /// </summary>
        public void ShowCostarByCutScene(bool a)
        {
            if (this.m_bShowCutSceneCostar != a)
            {
                this.m_bShowCutSceneCostar = a;
                Costar costar = null;
                foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
                {
                    AoIObject object2 = pair.Value;
                    if (!object2.IsCostar())
                    {
                        continue;
                    }
                    costar = object2 as Costar;
                    if (costar == null)
                    {
                        continue;
                    }
                    costar.ShowUnitModelByCutScene(this.m_bShowCutSceneCostar);
                    costar.SetHudVisibleByCutScene(this.m_bShowCutSceneCostar);
                    Pet playerPet = costar.GetPlayerPet();
                    if (playerPet != null)
                    {
                        playerPet.ShowUnitModelByCutScene(this.m_bShowCutSceneCostar);
                        playerPet.SetHudVisibleByCutScene(this.m_bShowCutSceneCostar);
                    }
                }
            }
        }

        /// <summary>
        /// Same as ShowCostarByCutScene for NPCs, which have no pet step.
        /// </summary>
        public void ShowNPCByCutScene(bool a)
        {
            if (this.m_bShowCutSceneNPC != a)
            {
                this.m_bShowCutSceneNPC = a;
                NPC npc = null;
                foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
                {
                    AoIObject object2 = pair.Value;
                    if (!object2.IsNPC())
                    {
                        continue;
                    }
                    npc = object2 as NPC;
                    if (npc == null)
                    {
                        continue;
                    }
                    npc.ShowUnitModelByCutScene(this.m_bShowCutSceneNPC);
                    npc.SetHudVisibleByCutScene(this.m_bShowCutSceneNPC);
                }
            }
        }

        /// <summary>
        /// Calls back once per active object in dictionary order. The callback must not add or
        /// remove objects through this manager, since the dictionary is being enumerated.
        /// </summary>
        public void ForEachAoIObject(AoIObjectCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                callback(object2);
            }
        }

        /// <summary>
        /// Type 0 selects every unit; any other value selects only units of that AoI object type.
        /// </summary>
        public void UpdateHudTextInfo(int aoiObjectType = 0)
        {
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (object2 == null)
                {
                    continue;
                }
                if ((object2.GetAoIObjectType() == aoiObjectType) || (aoiObjectType == 0))
                {
                    Unit onew2 = object2 as Unit;
                    if (onew2)
                    {
                        onew2.UpdateHudTextInfo();
                    }
                }
            }
        }

        /// <summary>
        /// XOR of the old and new masks leaves exactly the changed bits: 0xFFFFFFFF to 0xFFFFFFFD
        /// gives 2, the NPC value, so only NPCs refresh. A change in the HP value 8 refreshes every
        /// unit, and the player, NPC and pet values refresh only their own kind. The new mask is
        /// stored before units refresh.
        /// </summary>
        public void SetHudFlag(uint flag)
        {
            if (this.m_unitHudFlag != flag)
            {
                uint m_unitHudFlag = this.m_unitHudFlag;
                this.m_unitHudFlag = flag;
                uint num2 = m_unitHudFlag ^ this.m_unitHudFlag;
                bool flag2 = false;
                foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
                {
                    AoIObject object3 = pair.Value;
                    flag2 = false;
                    if (BitHelper.CheckBit(num2, 8) != 0)
                    {
                        flag2 = true;
                    }
                    if (!flag2 && (BitHelper.CheckBit(num2, 1) != 0))
                    {
                        if (object3.IsPlayer())
                        {
                            flag2 = true;
                        }
                    }
                    if (!flag2 && (BitHelper.CheckBit(num2, 2) != 0))
                    {
                        if (object3.IsNPC())
                        {
                            flag2 = true;
                        }
                    }
                    if (!flag2 && (BitHelper.CheckBit(num2, 4) != 0))
                    {
                        if (object3.IsPet())
                        {
                            flag2 = true;
                        }
                    }
                    if (flag2)
                    {
                        Unit unit = object3 as Unit;
                        if (unit != null)
                        {
                            unit.UpdateHudComponentFlag();
                            unit.UpdateHudAllInfo();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets or clears the given bits, doing nothing when IsHudVisible already reports the
        /// wanted state; the change then goes through SetHudFlag(uint).
        /// </summary>
        public void SetHudFlag(uint flagBit, bool bVisible)
        {
            if (bVisible)
            {
                if (this.IsHudVisible(flagBit))
                {
                    return;
                }
                this.SetHudFlag(this.m_unitHudFlag | flagBit);
            }
            else
            {
                if (!this.IsHudVisible(flagBit))
                {
                    return;
                }
                this.SetHudFlag(this.m_unitHudFlag & ~flagBit);
            }
        }

        public bool IsHudVisible(uint flagBit)
        {
            return (BitHelper.CheckBit(this.m_unitHudFlag, flagBit) != 0);
        }

        /// <summary>
        /// Asks every active unit to refresh its HUD, whatever the current flags are.
        /// </summary>
        public void RefreshAllHud()
        {
            foreach (KeyValuePair<ulong, AoIObject> pair in this.m_dictAoIObjects)
            {
                AoIObject object2 = pair.Value;
                if (object2 != null)
                {
                    Unit unit = object2 as Unit;
                    if (unit != null)
                    {
                        unit.RefreshHud();
                    }
                }
            }
        }

        /// <summary>
        /// Callback type for ForEachAoIObject, called with each active object.
        /// </summary>
        public delegate void AoIObjectCallback(AoIObject obj);

        /// <summary>
        /// Pooled pair of an AoI ID and its distance, ordered ascending by distance so sorting puts
        /// the nearest first.
        /// </summary>
        private class AoIObjectDistanceSelector : IComparable<AoIObjectManager.AoIObjectDistanceSelector>
        {
            public float distance;
            public ulong aoiID;
            /// <summary>
            /// Static pool reused across calls; selectors come from and return to it through
            /// FromPool and ToPool.
            /// </summary>
            private static List<AoIObjectManager.AoIObjectDistanceSelector> AoIObjectDistanceSelectorPool = new List<AoIObjectManager.AoIObjectDistanceSelector>();

            public int CompareTo(AoIObjectManager.AoIObjectDistanceSelector other)
            {
                return this.distance.CompareTo(other.distance);
            }

            /// <summary>
            /// Takes the most recently returned selector from the end of the pool; pooled ones were
            /// already reset by ToPool, and new ones are reset here, so each starts with ID 0 and
            /// the largest distance.
            /// </summary>
            public static AoIObjectManager.AoIObjectDistanceSelector FromPool()
            {
                AoIObjectManager.AoIObjectDistanceSelector selector;
                if (AoIObjectDistanceSelectorPool.Count > 0)
                {
                    selector = AoIObjectDistanceSelectorPool[AoIObjectDistanceSelectorPool.Count - 1];
                    AoIObjectDistanceSelectorPool.RemoveAt(AoIObjectDistanceSelectorPool.Count - 1);
                }
                else
                {
                    selector = new AoIObjectManager.AoIObjectDistanceSelector();
                    selector.Reset();
                }
                return selector;
            }

            public AoIObjectManager.AoIObjectDistanceSelector Reset()
            {
                this.aoiID = 0L;
                this.distance = float.MaxValue;
                return this;
            }

            /// <summary>
            /// Null is ignored. The IndexOf check keeps a selector returned twice from appearing
            /// twice in the pool, at the cost of a linear scan.
            /// </summary>
            public static void ToPool(AoIObjectManager.AoIObjectDistanceSelector selector)
            {
                if (selector != null)
                {
                    selector.Reset();
                    if (AoIObjectDistanceSelectorPool.IndexOf(selector) == -1)
                    {
                        AoIObjectDistanceSelectorPool.Add(selector);
                    }
                }
            }
        }
    }
}
