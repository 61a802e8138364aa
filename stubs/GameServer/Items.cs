// Stands in for the game server's items: each role's money (gold, diamonds, bound diamonds) and
// containers (bag, equipment, warehouse), seeded from world.txt and sent on entering; use, equip
// and unequip, split, sell, tidy and extend; the warehouse opened at its NPC; the role's combat
// value, counted from its worn items. Other areas give a role money and items through
// RoleState.AddMoney and RoleState.AddItem, which also send the client's update notices.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TELNERIO.Common.CombatDataDef;
using TELNERIO.Common.ItemDataDef;
using TELNERIO.Common.RoleDef;
using TELNERIO.Proto.C2SS_Item;
using TELNERIO.Proto.C2SS_Shop;
using TELNERIO.Proto.PropertyDispatch;
using TELNERIO.Proto.SS2C_Item;

namespace GameServer
{
    /// <summary>The client's plain-text tables (media/Tables/NAME.txt), each row by column name, read once.</summary>
    public static class Tables
    {
        private static readonly Dictionary<string, List<Dictionary<string, string>>> _read = new Dictionary<string, List<Dictionary<string, string>>>();

        public static List<Dictionary<string, string>> Rows(string name)
        {
            List<Dictionary<string, string>> rows;
            if (_read.TryGetValue(name, out rows)) {
                return rows;
            }
            rows = new List<Dictionary<string, string>>();
            _read[name] = rows;
            string path = Path.Combine("media", "Tables", name + ".txt");
            if (!File.Exists(path)) {
                return rows;
            }
            string[] header = null;
            foreach (string line in File.ReadAllLines(path)) {
                if (line.Length == 0 || line[0] == '#') {
                    continue;
                }
                string[] cells = line.Split('\t');
                if (header == null) {
                    header = Array.ConvertAll(cells, c => c.Split(':')[0]);
                    continue;
                }
                var row = new Dictionary<string, string>();
                for (int i = 0; i < header.Length; i++) {
                    row[header[i]] = i < cells.Length ? cells[i] : "";
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>The number in that column of a row; 0 when it is missing or empty.</summary>
        public static int Int(Dictionary<string, string> row, string column)
        {
            string v;
            return row == null || !row.TryGetValue(column, out v) || v.Length == 0 ? 0 : int.Parse(v, CultureInfo.InvariantCulture);
        }

        /// <summary>A price formula (Public_ActionFormula) for the n-th use: p0 + p1 * n + p2 * n * n, at most MaxValue (0: no cap); 0 without its row.</summary>
        public static int Formula(int id, int n)
        {
            Dictionary<string, string> formula = Row("Public_ActionFormula", id);
            int value = Int(formula, "p0") + Int(formula, "p1") * n + Int(formula, "p2") * n * n;
            return Int(formula, "MaxValue") > 0 ? Math.Min(value, Int(formula, "MaxValue")) : value;
        }

        /// <summary>The first row whose first column is the key, or null.</summary>
        public static Dictionary<string, string> Row(string name, object key)
        {
            string k = Convert.ToString(key, CultureInfo.InvariantCulture);
            foreach (Dictionary<string, string> row in Rows(name)) {
                foreach (string first in row.Values) {
                    if (first == k) return row;
                    break;
                }
            }
            return null;
        }

        /// <summary>The number in that column of the row keyed so; 0 when either is missing.</summary>
        public static int Int(string name, object key, string column)
        {
            return Int(Row(name, key), column);
        }
    }

    public sealed partial class RoleState
    {
        public const ushort BAG = 5, REPOSITORY = 6, EQUIP = 10;
        public int money, smoney, bindSmoney;
        /// <summary>Whether the role shows its dress (the bag's dress toggle): a new role does.</summary>
        public bool showDress = true;
        /// <summary>Open cells and cells bought, by container type.</summary>
        public readonly Dictionary<ushort, ushort> slots = new Dictionary<ushort, ushort>();
        public readonly Dictionary<ushort, ushort> extended = new Dictionary<ushort, ushort>();
        /// <summary>The items of every container, by global index (container type * 1000 + slot).</summary>
        public readonly SortedDictionary<ushort, ItemInstData> items = new SortedDictionary<ushort, ItemInstData>();
        private static ulong _nextItem = 1;

        private void SeedItems(WorldConfig world)
        {
            slots[BAG] = 30;
            slots[REPOSITORY] = 30;
            slots[EQUIP] = 12;
            foreach (string[] v in world.All("money")) {
                money = Num(v[0]);
                smoney = Num(v[1]);
                bindSmoney = Num(v[2]);
            }
            foreach (string[] v in world.All("bag_slots")) {
                slots[BAG] = (ushort)Num(v[0]);
            }
            foreach (string[] v in world.All("item")) {
                Put(BAG, (ushort)Num(v[0]), (ushort)Num(v[1]));
            }
            foreach (string[] v in world.All("equip")) {
                ushort template = (ushort)Num(v[0]);
                var inst = new ItemInstData { inst_id = NewItemId(), template_id = template, global_index = (ushort)(EQUIP * 1000 + EquipPos(template)), stack_count = 1, advance_pro = NewAdvancePro(template) };
                items[inst.global_index] = inst;
            }
            UpdateCombatPower();
        }

        /// <summary>A new item instance id. With sync held.</summary>
        public static ulong NewItemId()
        {
            return _nextItem++;
        }

        private static int Num(string s)
        {
            return int.Parse(s, CultureInfo.InvariantCulture);
        }

        public static bool IsEquipment(ushort template)
        {
            return Tables.Int("Item_Template", template, "ItemClass") == TELNERIO.Common.ItemDef.ItemClass.EQUIPMENT;
        }

        /// <summary>An equipment's slot follows its subclass (the client's ItemTemplate.GetEquipPos).</summary>
        public static int EquipPos(ushort template)
        {
            return Tables.Int("Item_Template", template, "ItemSubclass") - 1;
        }

        /// <summary>The first empty open cell of the container, or 0xFFFF.</summary>
        public ushort FreeSlot(ushort container)
        {
            for (int i = 0; i < slots[container]; i++) {
                ushort g = (ushort)(container * 1000 + i);
                if (!items.ContainsKey(g)) {
                    return g;
                }
            }
            return 0xFFFF;
        }

        /// <summary>
        /// Adds count of the template to the container: onto a stack of it when it is no equipment,
        /// else into the first empty cell. The changed item, or null when the container is full.
        /// </summary>
        private ItemInstData Put(ushort container, ushort template, ushort count)
        {
            if (!IsEquipment(template)) {
                foreach (ItemInstData had in items.Values) {
                    if (had.template_id == template && had.global_index / 1000 == container) {
                        had.stack_count += count;
                        return had;
                    }
                }
            }
            ushort g = FreeSlot(container);
            if (g == 0xFFFF) {
                return null;
            }
            var inst = new ItemInstData { inst_id = NewItemId(), template_id = template, global_index = g, stack_count = count, advance_pro = NewAdvancePro(template) };
            items[g] = inst;
            return inst;
        }

        /// <summary>
        /// Gives the role count of the template in its bag and, when it is online, tells its client
        /// (NotifyUpdateItemInfo, an ADD). False when the bag is full.
        /// </summary>
        public bool AddItem(ushort template, ushort count, ushort eventType = 0)
        {
            ItemInstData inst = Put(BAG, template, count);
            if (inst == null) {
                return false;
            }
            Notify(ItemOpType.ADD, eventType, inst);
            return true;
        }

        /// <summary>
        /// Takes count from the item at the global index (removing it when none is left) and tells
        /// the client. False when there is no such item or too few.
        /// </summary>
        public bool TakeItem(ushort globalIndex, ushort count, ushort opType = ItemOpType.REMOVE)
        {
            ItemInstData inst;
            if (!items.TryGetValue(globalIndex, out inst) || inst.stack_count < count || count == 0) {
                return false;
            }
            inst.stack_count -= count;
            if (inst.stack_count == 0) {
                items.Remove(globalIndex);
                Notify(opType, 0, null, globalIndex);
            } else {
                Notify(opType, 0, inst);
            }
            return true;
        }

        /// <summary>The role's items of that template, all containers but equipment.</summary>
        public int CountItem(ushort template)
        {
            int n = 0;
            foreach (ItemInstData inst in items.Values) {
                if (inst.template_id == template && inst.global_index / 1000 != EQUIP) {
                    n += inst.stack_count;
                }
            }
            return n;
        }

        /// <summary>Takes count of the template from the bag, stack by stack. False (nothing taken) when there are too few.</summary>
        public bool TakeItems(ushort template, int count)
        {
            if (count <= 0) {
                return true;
            }
            if (CountItem(template) < count) {
                return false;
            }
            foreach (ItemInstData inst in new List<ItemInstData>(items.Values)) {
                if (count > 0 && inst.template_id == template && inst.global_index / 1000 != EQUIP) {
                    ushort n = (ushort)Math.Min(count, (int)inst.stack_count);
                    TakeItem(inst.global_index, n);
                    count -= n;
                }
            }
            return true;
        }

        /// <summary>Tells the online client of these items changed and the global indexes emptied.</summary>
        public void Notify(int opType, int eventType, ItemInstData changed, params ushort[] removed)
        {
            if (session != null) {
                session.Send(new NotifyUpdateItemInfo {
                    op_type = (ushort)opType, event_type = (ushort)eventType,
                    update_items = changed == null ? new List<ItemInstData>() : new List<ItemInstData> { changed },
                    global_indexs = new List<ushort>(removed),
                });
            }
            UpdateCombatPower();
        }

        /// <summary>
        /// The role's combat value: the sum of its worn items' values (UpdateCombatPower keeps it
        /// up to date whenever the equipment changes).
        /// </summary>
        public int combatPower;

        /// <summary>The category (CombatValueManager.Init) of each property slot that counts for the combat value.</summary>
        private static readonly Dictionary<int, int> CombatCategory = new Dictionary<int, int> {
            { 13, 0 }, { 14, 0 }, { 19, 1 }, { 20, 1 }, { 22, 2 }, { 23, 2 }, { 6, 3 }, { 10, 4 }, { 11, 5 }, { 17, 6 }, { 18, 7 }, { 21, 8 }, { 24, 9 },
        };

        /// <summary>Counts the combat value again and, when it changed and the role is online, tells its client.</summary>
        public void UpdateCombatPower()
        {
            int value = 0;
            foreach (ItemInstData inst in items.Values) {
                if (inst.global_index / 1000 == EQUIP) {
                    value += ItemCombatPower(inst);
                }
            }
            if (value != combatPower && session != null) {
                session.Send(new TELNERIO.Proto.SS2C_Common.NotifyClientCombatPower { combat_power = value });
            }
            combatPower = value;
        }

        /// <summary>
        /// A worn item's combat value by the client's rule (CombatValueManager.GetItemCombatValue,
        /// item formula 1): its Combat_Template properties at its strengthen level, raised by the
        /// percents of its improve level, and its gems' properties; each slot weighed by its
        /// category's factor (Public_GlobalParameter 211 + category, in ten-thousandths), the melee
        /// or magic half the role's job doesn't use left out (CalPropertyCombatValue).
        /// </summary>
        private int ItemCombatPower(ItemInstData inst)
        {
            int percentStart = Tables.Int("Public_GlobalParameter", 237, "Parameter");
            var props = new int[Data.CombatTemplate.PROPERTY_COUNT];
            AddCombatProps(props, CombatProps(CombatType.ITEM, Tables.Int("Item_Template", inst.template_id, "CombatID"), inst.strengthen_level), percentStart);
            int subclass = Tables.Int("Item_Template", inst.template_id, "ItemSubclass");
            Dictionary<string, string> improve = Tables.Rows("Item_Improve").Find(r => Tables.Int(r, "Class") == subclass && Tables.Int(r, "Level") == inst.improve_level);
            int[] percents = improve == null ? null : CombatProps(CombatType.IMPROVE, Tables.Int(improve, "CombatID"), inst.improve_level);
            for (int i = 0; percents != null && i < props.Length; i++) {
                if (percents[i] > percentStart) {
                    props[i] = (int)(props[i] * (1 + ((percents[i] - percentStart) / 100.0f)));
                }
            }
            for (int hole = 1; hole <= World.Item.ItemAdvanceProHelper.MAX_EQUIP_HOLE_COUNT; hole++) {
                int gem = World.Item.ItemAdvanceProHelper.GetHoleValue(inst.advance_pro, hole);
                if (gem != 0 && gem != 4095) {
                    gem += Tables.Int("Public_GlobalParameter", 106, "Parameter");
                    AddCombatProps(props, CombatProps(CombatType.ITEM, Tables.Int("Item_Template", gem, "CombatID"), Tables.Int("Item_Template", gem, "ItemLevel")), percentStart);
                }
            }
            int value = 0;
            foreach (KeyValuePair<int, int> slot in CombatCategory) {
                if (props[slot.Key] != 0 && !Data.CombatTemplate.IsIgnoreProperty(ws.job, slot.Key)) {
                    value += (int)(props[slot.Key] * (Tables.Int("Public_GlobalParameter", 211 + slot.Value, "Parameter") / 10000f));
                }
            }
            return value;
        }

        /// <summary>A Combat_Template row's properties in the client's slot order (after its three key columns), or null without the row.</summary>
        private static int[] CombatProps(int type, int id, int level)
        {
            Dictionary<string, string> row = Tables.Rows("Combat_Template").Find(r => Tables.Int(r, "CombatType") == type && Tables.Int(r, "CombatID") == id && Tables.Int(r, "Level") == level);
            if (row == null) {
                return null;
            }
            var props = new int[Data.CombatTemplate.PROPERTY_COUNT];
            for (int i = 0; i < props.Length; i++) {
                props[i] = Tables.Int(row, (string)TELNERIO.Common.CombatDataDef.CombatTemplateData.__META__[2 * (i + 3) + 1]);
            }
            return props;
        }

        /// <summary>Adds the flat values (the percents, at or above percentStart, are not added).</summary>
        private static void AddCombatProps(int[] props, int[] add, int percentStart)
        {
            for (int i = 0; add != null && i < props.Length; i++) {
                if (add[i] < percentStart) {
                    props[i] += add[i];
                }
            }
        }

        /// <summary>
        /// Adds to the role's gold, diamonds and bound diamonds (negative takes) and tells the online
        /// client their new values. False (nothing changed) when one would go below 0.
        /// </summary>
        public bool AddMoney(int gold, int diamonds = 0, int boundDiamonds = 0)
        {
            if (money + gold < 0 || smoney + diamonds < 0 || bindSmoney + boundDiamonds < 0) {
                return false;
            }
            money += gold;
            smoney += diamonds;
            bindSmoney += boundDiamonds;
            if (session != null) {
                var list = new List<DispatchBaseData>();
                if (gold != 0) list.Add(new DispatchBaseData { pro_type = DispatchPropertyType.DPT_MONEY, pro_value = money });
                if (diamonds != 0) list.Add(new DispatchBaseData { pro_type = DispatchPropertyType.DPT_SMONEY, pro_value = smoney });
                if (boundDiamonds != 0) list.Add(new DispatchBaseData { pro_type = DispatchPropertyType.DPT_BIND_SMONEY, pro_value = bindSmoney });
                if (list.Count > 0) session.Send(new NotifyClientUpdataProperty { obj_pro_data = list });
            }
            return true;
        }

        /// <summary>
        /// Takes a price in diamonds, the bound ones first (the client's GetTotalSMoney counts
        /// both). False when the two together are too few.
        /// </summary>
        public bool PayDiamonds(int price)
        {
            if (price > smoney + bindSmoney) {
                return false;
            }
            int bound = Math.Min(price, bindSmoney);
            return AddMoney(0, -(price - bound), -bound);
        }
    }

    public sealed partial class RoleState
    {
        /// <summary>
        /// Pays the cells had + 1 to had + count of a container: each one's Container_Extend price
        /// in diamonds and in bound diamonds (bound ones may be paid with diamonds, as the client's
        /// check counts both). False, nothing paid, when the role has too few.
        /// </summary>
        public bool PayExtend(ushort container, int had, int count)
        {
            int diamonds = 0, bound = 0;
            foreach (Dictionary<string, string> row in Tables.Rows("Container_Extend")) {
                int n = Tables.Int(row, "ContainerExtendCount");
                if (Tables.Int(row, "ContainerType") == container && n > had && n <= had + count) {
                    foreach (string i in new[] { "1", "2" }) {
                        int type = Tables.Int(row, "ExtendConsumeType" + i), value = Tables.Int(row, "ExtendConsumeCount" + i);
                        if (type == TELNERIO.Common.PublicConsumeDef.ConsumeType.SMONEY) diamonds += value;
                        if (type == TELNERIO.Common.PublicConsumeDef.ConsumeType.BIND_SMONEY) bound += value;
                    }
                }
            }
            return diamonds <= smoney && diamonds + bound <= smoney + bindSmoney && AddMoney(0, -diamonds) && PayDiamonds(bound);
        }
    }

    public sealed partial class Session
    {
        private void FillItems(RoleState state, RoleData data)
        {
            data.money = state.money;
            data.smoney = state.smoney;
            data.bind_smoney = state.bindSmoney;
        }

        private void EnterItems()
        {
            foreach (ushort container in new[] { RoleState.BAG, RoleState.EQUIP, RoleState.REPOSITORY }) {
                var list = new List<ItemInstData>();
                foreach (ItemInstData inst in role.items.Values) {
                    if (inst.global_index / 1000 == container) {
                        list.Add(inst);
                    }
                }
                ushort extend;
                role.extended.TryGetValue(container, out extend);
                Send(new NotifyInitContainerInfo { container_type = container, slot_count = role.slots[container], extend_count = extend, item_list = list });
            }
        }

        private void Refuse(int opType, ushort globalIndex, int reason)
        {
            Send(new ReplyItemOpResult { op_type = (ushort)opType, global_index = globalIndex, reason_type = (ushort)reason });
        }

        /// <summary>Using an item takes use_count of it (the client checks level, class and sex first).</summary>
        private void OnRequestUseItem(RequestUseItem msg)
        {
            ItemInstData inst;
            if (!role.items.TryGetValue(msg.src_global_index, out inst)) {
                Refuse(ItemOpType.USE, msg.src_global_index, ReasonType.BAD_INDEX);
                return;
            }
            if (Tables.Int("Item_Template", inst.template_id, "RequiredLevel") > role.ws.level) {
                Refuse(ItemOpType.USE, msg.src_global_index, ReasonType.LIMIT_LEVEL);
                return;
            }
            if (!role.TakeItem(msg.src_global_index, Math.Max((ushort)1, msg.use_count), ItemOpType.USE)) {
                Refuse(ItemOpType.USE, msg.src_global_index, ReasonType.NO_ENOUGH_COUNT);
            }
        }

        /// <summary>
        /// Moves an item into another container: an equipment from the bag into its slot (the one
        /// there goes back into the bag cell), or an item into the first empty cell of the bag or
        /// the warehouse.
        /// </summary>
        private void OnRequestAutoDragItem(RequestAutoDragItem msg)
        {
            ItemInstData inst;
            if (!role.items.TryGetValue(msg.src_global_index, out inst)) {
                Refuse(ItemOpType.AUTO_DRAG, msg.src_global_index, ReasonType.BAD_INDEX);
                return;
            }
            ushort src = inst.global_index;
            ushort dst;
            if (msg.dst_container_type == RoleState.EQUIP) {
                if (!RoleState.IsEquipment(inst.template_id)) {
                    Refuse(ItemOpType.AUTO_DRAG, src, ReasonType.BAD_EQUIP_INDEX);
                    return;
                }
                dst = (ushort)(RoleState.EQUIP * 1000 + RoleState.EquipPos(inst.template_id));
            } else if (msg.dst_container_type == RoleState.BAG || msg.dst_container_type == RoleState.REPOSITORY) {
                dst = role.FreeSlot(msg.dst_container_type);
            } else {
                Refuse(ItemOpType.AUTO_DRAG, src, ReasonType.BAD_CONTAINER);
                return;
            }
            if (dst == 0xFFFF) {
                Refuse(ItemOpType.AUTO_DRAG, src, ReasonType.CONTAINER_FULL);
                return;
            }
            ItemInstData there;
            role.items.TryGetValue(dst, out there);
            role.items.Remove(src);
            inst.global_index = dst;
            role.items[dst] = inst;
            var changed = new List<ItemInstData> { inst };
            var removed = new List<ushort>();
            if (there != null) {
                there.global_index = src;
                role.items[src] = there;
                changed.Add(there);
            } else {
                removed.Add(src);
            }
            Send(new NotifyUpdateItemInfo { op_type = ItemOpType.AUTO_DRAG, update_items = changed, global_indexs = removed });
            role.UpdateCombatPower();
        }

        /// <summary>Showing this NPC_Dialog text (world.txt's repository lines) opens the warehouse at that NPC.</summary>
        private void OpenRepository(MapNpc npc, ushort text)
        {
            if (State.world.All("repository").Exists(v => v[0] == text.ToString(CultureInfo.InvariantCulture))) {
                Send(new NotifyOpenRepository { npc_aoi_id = npc.aoi });
            }
        }

        /// <summary>Carrying the warehouse opens it where the role stands only when its VIP level grants it (VIP_Privilege 38).</summary>
        private void OnRequsetOpenCarryRepo(RequsetOpenCarryRepo msg)
        {
            if (Tables.Rows("VIP_Privilege").Exists(r => Tables.Int(r, "Level") == role.VipLevel() && Tables.Int(r, "PrivilegeID") == 38)) {
                Send(new NotifyOpenRepository { is_carry_repo = true });
            } else {
                Log("carrying the warehouse refused: VIP level " + role.VipLevel());
            }
        }

        /// <summary>
        /// Viewing another role's equipment (the target menu's View equipment): the role of that aoi
        /// id on this map gets its data, worn items and wing shown; one not here is too far (2).
        /// </summary>
        private void OnRequestCostarEquip(RequestCostarEquip msg)
        {
            Session other;
            if (!State.online.TryGetValue(msg.costar_aoi_id, out other) || other.role.map != role.map) {
                Send(new ReplyCostarEquip { result = CostarEquipResult.DISTANCE_LIMIT, costar_aoi_id = msg.costar_aoi_id, role_data = new RoleData(), equips = new List<ItemInstData>() });
                return;
            }
            RoleState r = other.role;
            Send(new ReplyCostarEquip {
                result = CostarEquipResult.SUCCESS, costar_aoi_id = r.id, wing_lv = r.wingWorn ? r.wingLevels[TELNERIO.Common.WingDef.WingLevelType.WING_LEVEL_UP] : (ushort)0,
                role_data = new RoleData { id = r.id, account_id = r.ws.account_id, name = r.name, job = r.ws.job, sex = r.ws.sex, level = (short)r.ws.level, map_id = r.map }, is_dress_visible = r.showDress,
                equips = new List<ItemInstData>(r.items.Values).FindAll(i => i.global_index / 1000 == RoleState.EQUIP),
            });
        }

        /// <summary>The bag's dress toggle: the role shows or hides its dress, and the roles in view see it.</summary>
        private void OnNotifyDressVisible(TELNERIO.Proto.C2WS_Common.NotifyDressVisible msg)
        {
            role.showDress = msg.is_visible;
            ToViewers(new TELNERIO.Proto.SS2C_Common.NotifyDressVisible { aoi_id = role.id, is_visible = msg.is_visible });
        }

        /// <summary>Moves count of a stack into the empty cell the client chose.</summary>
        private void OnRequestSplitItem(RequestSplitItem msg)
        {
            ItemInstData inst;
            if (!role.items.TryGetValue(msg.src_global_index, out inst) || msg.count == 0 || msg.count >= inst.stack_count) {
                Refuse(ItemOpType.SPLIT, msg.src_global_index, ReasonType.NO_ENOUGH_COUNT);
                return;
            }
            if (role.items.ContainsKey(msg.dst_global_index) || msg.dst_global_index / 1000 != msg.src_global_index / 1000
                || msg.dst_global_index % 1000 >= role.slots[(ushort)(msg.dst_global_index / 1000)]) {
                Refuse(ItemOpType.SPLIT, msg.dst_global_index, ReasonType.BAD_INDEX);
                return;
            }
            inst.stack_count -= msg.count;
            var part = new ItemInstData { inst_id = RoleState.NewItemId(), template_id = inst.template_id, global_index = msg.dst_global_index, stack_count = msg.count, status_flag = inst.status_flag };
            role.items[part.global_index] = part;
            Send(new NotifyUpdateItemInfo {
                op_type = ItemOpType.SPLIT, event_type = (ushort)Data.ItemDefine.ITEM_OPERATION_EVENT_TYPE_SPLIT,
                update_items = new List<ItemInstData> { inst, part }, global_indexs = new List<ushort>(),
            });
        }

        /// <summary>Selling count of an item gives its Price each in gold; an item without a price is refused.</summary>
        private void OnRequestOpShop(RequestOpShop msg)
        {
            ItemInstData inst;
            if (msg.op_type != TELNERIO.Common.ShopDef.OpType.SELL || !role.items.TryGetValue(msg.slot, out inst)) {
                Refuse(ItemOpType.REMOVE, msg.slot, ReasonType.BAD_INDEX);
                return;
            }
            int price = Tables.Int("Item_Template", inst.template_id, "Price");
            if (price <= 0 || !role.TakeItem(msg.slot, msg.count)) {
                Refuse(ItemOpType.REMOVE, msg.slot, ReasonType.BAD_ITEM);
                return;
            }
            role.AddMoney(price * msg.count);
        }

        /// <summary>Tidying a container lays its items out from the first cell, sorted by template.</summary>
        private void OnRequestBagClearUp(RequestBagClearUp msg)
        {
            var list = new List<ItemInstData>();
            foreach (ItemInstData inst in role.items.Values) {
                if (inst.global_index / 1000 == msg.container_type) {
                    list.Add(inst);
                }
            }
            list.Sort((a, b) => a.template_id != b.template_id ? a.template_id.CompareTo(b.template_id) : a.global_index.CompareTo(b.global_index));
            var moved = new List<ItemGlobalIndex>();
            for (int i = 0; i < list.Count; i++) {
                role.items.Remove(list[i].global_index);
            }
            for (int i = 0; i < list.Count; i++) {
                ushort g = (ushort)(msg.container_type * 1000 + i);
                if (list[i].global_index != g) {
                    moved.Add(new ItemGlobalIndex { item_inst_id = list[i].inst_id, global_index = g });
                }
                list[i].global_index = g;
                role.items[g] = list[i];
            }
            Send(new NotifyUpdateItemGlobalIndex { items = moved });
        }

        /// <summary>
        /// Opens count more cells, paying each cell's Container_Extend price in diamonds and in
        /// bound diamonds (bound ones may be paid with diamonds, as the client's check counts
        /// both); the reply carries the new total of cells bought.
        /// </summary>
        private void OnRequestExtendContainer(RequestExtendContainer msg)
        {
            int op = msg.container_type == RoleState.REPOSITORY ? ItemOpType.REPOSITORY_EXTEND : ItemOpType.BAG_EXTEND;
            ushort open;
            if (msg.count == 0 || !role.slots.TryGetValue(msg.container_type, out open) || open + msg.count > 150) {
                Refuse(op, 0, ReasonType.FAIL_EXTEND);
                return;
            }
            ushort had;
            role.extended.TryGetValue(msg.container_type, out had);
            if (!role.PayExtend(msg.container_type, had, msg.count)) {
                Refuse(op, 0, ReasonType.EXTEND_LIMIT_SMONEY);
                return;
            }
            role.slots[msg.container_type] = (ushort)(open + msg.count);
            role.extended[msg.container_type] = (ushort)(had + msg.count);
            Send(new ReplyItemOpResult { op_type = (ushort)op, global_index = (ushort)(had + msg.count), reason_type = ReasonType.EXTEND_SUCCESS });
        }
    }
}
