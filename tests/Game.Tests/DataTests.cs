using System;
using System.Collections.Generic;
using System.IO;
using Data;
using DataSheet;
using UnityEngine;
using VFS;
using Xunit;

namespace Game.Tests
{
    public class DataTests
    {
        /// <summary>The daily goal table: two goals, and a column no template field takes.</summary>
        private static byte[] DailyGoals()
        {
            var mem = new MemoryStream();
            SheetWriter.WriteSheet(new BinaryWriter2(mem),
                new[] { "TargetID", "TargetName", "TargetType", "NoSuchField" },
                new[] { BinarySheet.COLUMN_TYPE_INT, BinarySheet.COLUMN_TYPE_STRING, BinarySheet.COLUMN_TYPE_INT, BinarySheet.COLUMN_TYPE_FLOAT },
                new[] { new object[] { 7, "日常", 3, 1.5f }, new object[] { 300, "副本", 23, 0f } });
            return mem.ToArray();
        }

        [Fact]
        public void GameLoadsEveryTableThroughTheAssetLoaderThenLooksUpById()
        {
            string root = Path.Combine(Path.GetTempPath(), "data-test-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(root, "media", "Data", "Public_DailyGoals.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, DailyGoals());
            string savedUrl = GameConfig.DATA_URL;
            GameConfig.DATA_URL = "file://" + root + "/";
            try
            {
                EngineLoop.Reset();
                var loader = new GameObject("AssetLoader");
                loader.AddComponent<AssetBundleManager>();
                loader.AddComponent<AssetLoadManager>();
                bool complete = false;
                float lastProgress = 0f;
                DataManager.Instance().onLoadComplete = () => complete = true;
                DataManager.Instance().onLoadProgress = p => lastProgress = p;
                DataManager.Instance().LoadAllFile();
                DataManager.Instance().LoadAllData();
                Assert.True(TestSupport.FramesUntil(() => complete, 600));
                Assert.Equal(1f, lastProgress);

                DailyGoalTemplate goal = DailyGoalData.Instance().GetDailyGoalTemplate(7);
                Assert.Equal("日常", goal.TargetName);
                Assert.Equal((ushort)3, goal.TargetType);
                Assert.True(DailyGoalData.Instance().GetDailyGoalTemplate(300).IsAuxBot());
                Assert.Same(goal, DailyGoalData.Instance().GetDailyGoalTemplateByType(3));
                // The loaded bytes are released from the asset manager once read.
                Assert.Null(AssetBundleManager.Instance().GetBytes("media/Data/Public_DailyGoals.csv"));
            }
            finally
            {
                GameConfig.DATA_URL = savedUrl;
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ChecksTheTableCodeMakes()
        {
            var errors = new List<string>();
            Application.LogCallback log = (text, stack, type) => { if (type == LogType.Error) errors.Add(text); };
            Application.logMessageReceived += log;
            var goals = new DailyGoalData();
            goals.LoadFile();
            goals.OnLoadBytes(goals.filePath, DailyGoals());
            goals.LoadData();
            goals.Init();
            // A column without a field is skipped; the rest of the row still fills.
            Assert.Equal("副本", goals.GetDailyGoalTemplate(300).TargetName);
            // A missing id gives null and is logged, by id and by type.
            Assert.Null(goals.GetDailyGoalTemplate(8));
            Assert.Null(goals.GetDailyGoalTemplateByType(99));
            Assert.Equal(2, errors.FindAll(e => e.Contains("can't find the template")).Count);

            // Bytes are read once: a second load finds no file and logs it.
            goals.LoadData();
            Assert.Contains(errors, e => e.Contains("can't find the file:media/Data/Public_DailyGoals.csv"));
            // A sheet that doesn't parse is logged and fills nothing.
            var broken = new DailyGoalData();
            broken.LoadFile();
            broken.OnLoadBytes(broken.filePath, new byte[] { 0, 0 });
            broken.LoadData();
            Assert.Contains(errors, e => e.Contains("invalid sheet:media/Data/Public_DailyGoals.csv"));
            Assert.Empty(broken.datasheet);
            Application.logMessageReceived -= log;
        }
    }
}
