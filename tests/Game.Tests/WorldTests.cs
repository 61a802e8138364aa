using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Data;
using DataSheet;
using PKit;
using TELNERIO.Common.ItemDataDef;
using World;
using World.Item;
using Xunit;

namespace Game.Tests
{
    /// <summary>What the server side of a test does: messages as they come off the wire, tables as the game loads them.</summary>
    public static class Server
    {
        /// <summary>Null strings, lists and structs filled in, as the server writes every member.</summary>
        public static T Fill<T>(T obj)
        {
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(obj);
                if (v == null)
                {
                    if (f.FieldType == typeof(string)) v = "";
                    else if (f.FieldType.IsGenericType || typeof(Struct).IsAssignableFrom(f.FieldType)) v = Activator.CreateInstance(f.FieldType);
                    else continue;
                    f.SetValue(obj, v);
                }
                if (v is Struct) Fill(v);
                else if (v is IList) foreach (object e in (IList)v) if (e is Struct) Fill(e);
            }
            return obj;
        }

        /// <summary>Writes the message, reads it back as the socket thread does and dispatches it.</summary>
        public static void Send(Message msg)
        {
            Message read = MessageCenter.Instance().Instantiate(PKitTests.Write(Fill(msg)));
            Assert.NotNull(read);
            MessageCenter.Instance().Dispatch(read);
        }

        /// <summary>Loads rows into a table the way DataManager does once the file is in.</summary>
        public static void Table(DataSource table, string[] columns, byte[] types, params object[][] rows)
        {
            var mem = new MemoryStream();
            SheetWriter.WriteSheet(new BinaryWriter2(mem), columns, types, rows);
            table.LoadFile();
            table.OnLoadBytes(table.filePath, mem.ToArray());
            table.LoadData();
            table.Init();
        }

        /// <summary>The interface texts and game values the logics read, loaded once.</summary>
        public static void Globals()
        {
            // Loaded again each time: a test that loads every table through DataManager resets them.
            byte I = BinarySheet.COLUMN_TYPE_INT;
            Table(GlobalStringData.Instance(), new[] { "ID", "Text" }, new[] { I, BinarySheet.COLUMN_TYPE_STRING },
                new object[] { 39, "{0}/{1}" }, new object[] { 95, "fff" }, new object[] { 321, "{0}{1}:{2}" },
                new object[] { 330, "[世界]" }, new object[] { 510, "fff" }, new object[] { 575, "<{0}>" });
            // The reincarnation span and how far a fighting pet may be above the player.
            Table(GlobalValueData.Instance(), new[] { "ID", "Parameter" }, new[] { I, I }, new object[] { 236, 10 }, new object[] { 479, 5 });
        }

        public static void Items(params object[][] rows)
        {
            Table(ItemTemplateData.Instance(), new[] { "ItemTypeID", "Name" }, new[] { BinarySheet.COLUMN_TYPE_INT, BinarySheet.COLUMN_TYPE_STRING }, rows);
        }
    }

    public class WorldTests
    {
        [Fact]
        public void ItemIsAddedToTheBag()
        {
            Server.Items(new object[] { 501, "药" });
            BagManager bag = BagManager.Instance();
            bag.Clear();
            bag.SetOpenSlotCount(10);
            ushort slot2 = (ushort)(ContainerHelper.BAG_START_POS + 2);

            Assert.True(bag.AddItemInst(new ItemInstData { inst_id = 9, template_id = 501, global_index = slot2, stack_count = 3 }));
            Assert.Equal("药", bag.GetItemInstByGlobalIndex(slot2).itemTemplate.Name);
            Assert.Equal(3, bag.GetItemCountByTemplateID(501));
            Assert.Equal(9, bag.GetEmptySlotCount());
            Assert.Equal(0, bag.GetFirstEmptyItemSlot());
            // The same slot again updates the stack; the count follows it.
            Assert.True(bag.AddItemInst(new ItemInstData { inst_id = 9, template_id = 501, global_index = slot2, stack_count = 5 }));
            Assert.Equal(5, bag.GetItemCountByTemplateID(501));
            Assert.Equal(1, bag.GetValidItemSlotCount());
            // A slot beyond the open ones, or an item with no template, is refused.
            Assert.False(bag.AddItemInst(new ItemInstData { template_id = 501, global_index = (ushort)(ContainerHelper.BAG_START_POS + 10), stack_count = 1 }));
            Assert.False(bag.AddItemInst(new ItemInstData { template_id = 502, global_index = ContainerHelper.BAG_START_POS, stack_count = 1 }));
            Assert.True(bag.RemoveItemBySlot(2));
            Assert.Equal(0, bag.GetItemCountByTemplateID(501));
        }

        [Fact]
        public void PathGoesRoundABlock()
        {
            // A 3x3 grid, node = row * 3 + column; the top row costs more than the bottom one.
            var finder = new SPathFinder();
            for (int r = 0; r < 3; r++)
                for (int c = 0; c < 3; c++)
                {
                    int n = r * 3 + c;
                    if (c < 2) finder.InsertAdjacency(n, n + 1, r == 0 ? 5f : 1f, true);
                    if (r < 2) finder.InsertAdjacency(n, n + 3, 1f, true);
                }
            var path = new List<int>();
            Assert.True(finder.FindPath(3, 5, ref path));
            Assert.Equal(new[] { 3, 4, 5 }, path.ToArray());

            finder.IsolateNode(4);
            Assert.True(finder.FindPath(3, 5, ref path));
            Assert.Equal(new[] { 3, 6, 7, 8, 5 }, path.ToArray());
            // Nothing leads to the blocked node any more: there is no path to it.
            Assert.False(finder.FindPath(3, 4, ref path));
            Assert.Empty(path);
            // Too far for the limit.
            Assert.False(finder.FindPath(3, 5, ref path, 3f));
        }
    }
}
