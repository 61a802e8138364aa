/*
 * Owns the list of every table and drives their load in two phases. LoadAllFile has each table
 * name its file, then queues all of them with the asset loader as one batch of bytes, each handed
 * to its table's OnLoadBytes. LoadAllData may be called before or after that batch finishes: two
 * flags make whichever of the two happens last run LoadAllDataImpl. That method runs LoadData on
 * every table, then Init on every table, reporting progress after each of those steps.
 */
using System.Collections.Generic;
using Engine.Pool;
using VFS;

namespace Data
{
    /// <summary>
    /// Holds every table class. LoadAllFile queues their files with the asset loader as bytes;
    /// LoadAllData fills and indexes each table once the files are in, reporting progress after
    /// each, then calls onLoadComplete.
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Receives the fraction of steps done, from greater than 0 up to 1.
        /// </summary>
        public delegate void LoadProgress(float percent);
        public delegate void LoadComplete();

        /// <summary>
        /// Called once after every LoadData and every Init, which is twice per table.
        /// </summary>
        public LoadProgress onLoadProgress;
        /// <summary>
        /// Called once all tables have had both steps, even if some of them threw.
        /// </summary>
        public LoadComplete onLoadComplete;

        /// <summary>
        /// Created on the first Instance call; creating it also creates every table instance
        /// through the constructor.
        /// </summary>
        private static DataManager _instance;
        private List<DataSource> _sources = new List<DataSource>();
        /// <summary>
        /// Set when the loader reports the file batch complete; cleared each time LoadAllFile
        /// starts a new batch.
        /// </summary>
        private bool _filesLoaded;
        /// <summary>
        /// Set by LoadAllData and cleared when the data load runs, so a request made before the
        /// files arrive is remembered until they do.
        /// </summary>
        private bool _dataRequested;

        public static DataManager Instance()
        {
            if (_instance == null)
            {
                _instance = new DataManager();
            }
            return _instance;
        }

        public DataManager()
        {
            // The order of this list is the order in which files are queued, LoadData is run and
            // Init is run.
            _sources.Add(AccuratePushDisplayData.Instance());
            _sources.Add(AchievementTemplateData.Instance());
            _sources.Add(ActionConsumeData.Instance());
            _sources.Add(ActionFormulaData.Instance());
            _sources.Add(ActionGainData.Instance());
            _sources.Add(ActivityInfoData.Instance());
            _sources.Add(ActivityNoticeData.Instance());
            _sources.Add(ActivityRankRewardData.Instance());
            _sources.Add(ActivityTemplateData.Instance());
            _sources.Add(AnimationData.Instance());
            _sources.Add(AuctionTemplateData.Instance());
            _sources.Add(AuxBotTutorialData.Instance());
            _sources.Add(BattleFieldRewardData.Instance());
            _sources.Add(BillboardTemplateData.Instance());
            _sources.Add(BuffDisplayData.Instance());
            _sources.Add(BuffTemplateData.Instance());
            _sources.Add(CameraConfigData.Instance());
            _sources.Add(CameraShakeData.Instance());
            _sources.Add(ChantTemplateData.Instance());
            _sources.Add(ChatExpressionData.Instance());
            _sources.Add(CombatPropertyNameData.Instance());
            _sources.Add(CombatTemplateData.Instance());
            _sources.Add(ConsumeTemplateData.Instance());
            _sources.Add(ContainerExtendData.Instance());
            _sources.Add(CopyTemplateData.Instance());
            _sources.Add(CraftProductData.Instance());
            _sources.Add(CutSceneData.Instance());
            _sources.Add(DailyGoalData.Instance());
            _sources.Add(DressDisplayData.Instance());
            _sources.Add(EffectDisplayData.Instance());
            _sources.Add(ExamQuestionData.Instance());
            _sources.Add(FactionBattleRouteData.Instance());
            _sources.Add(FactionLevelData.Instance());
            _sources.Add(FactionOccupyData.Instance());
            _sources.Add(FateHuntData.Instance());
            _sources.Add(FateLevelExpData.Instance());
            _sources.Add(FateTemplateData.Instance());
            _sources.Add(ForbiddenWordsData.Instance());
            _sources.Add(FXTemplateData.Instance());
            _sources.Add(GameContentData.Instance());
            _sources.Add(GameLevelTemplateData.Instance());
            _sources.Add(GemEquipData.Instance());
            _sources.Add(GemHoleData.Instance());
            _sources.Add(GiftTemplateData.Instance());
            _sources.Add(GlobalConfigData.Instance());
            _sources.Add(GlobalStringData.Instance());
            _sources.Add(GlobalValueData.Instance());
            _sources.Add(GodWeaponDisplayData.Instance());
            _sources.Add(GodWeaponProductData.Instance());
            _sources.Add(GodWeaponTemplateData.Instance());
            _sources.Add(GuildActivityData.Instance());
            _sources.Add(GuildDomainData.Instance());
            _sources.Add(GuildNpcData.Instance());
            _sources.Add(GuildNpcPosData.Instance());
            _sources.Add(GuildScaleData.Instance());
            _sources.Add(GuildTechData.Instance());
            _sources.Add(GuildTitleData.Instance());
            _sources.Add(ItemDisplayData.Instance());
            _sources.Add(ItemGiftTemplateData.Instance());
            _sources.Add(ItemImproveData.Instance());
            _sources.Add(ItemSourceData.Instance());
            _sources.Add(ItemSuitData.Instance());
            _sources.Add(ItemTemplateData.Instance());
            _sources.Add(JobLevelData.Instance());
            _sources.Add(JobSkillData.Instance());
            _sources.Add(LadderTemplateData.Instance());
            _sources.Add(LayoutData.Instance());
            _sources.Add(LoadingData.Instance());
            _sources.Add(MailTemplateData.Instance());
            _sources.Add(MapDisplayData.Instance());
            _sources.Add(MapLinkData.Instance());
            _sources.Add(MapLogicData.Instance());
            _sources.Add(MapPositionData.Instance());
            _sources.Add(MapWorldData.Instance());
            _sources.Add(MaterialLeftAwardTemplateData.Instance());
            _sources.Add(NotificationData.Instance());
            _sources.Add(NPCDialogData.Instance());
            _sources.Add(NPCDisplayData.Instance());
            _sources.Add(NPCKillInfoData.Instance());
            _sources.Add(NPCTemplateData.Instance());
            _sources.Add(PayData.Instance());
            _sources.Add(PetDisplayData.Instance());
            _sources.Add(PetResolveData.Instance());
            _sources.Add(PetSoulData.Instance());
            _sources.Add(PetTemplateData.Instance());
            _sources.Add(PulseCombatData.Instance());
            _sources.Add(PulseTemplateData.Instance());
            _sources.Add(QuestLoopConditionData.Instance());
            _sources.Add(QuestLoopLevelData.Instance());
            _sources.Add(QuestTemplateData.Instance());
            _sources.Add(RandomShopData.Instance());
            _sources.Add(RideImproveData.Instance());
            _sources.Add(RideProductData.Instance());
            _sources.Add(RideTrainData.Instance());
            _sources.Add(RightMenuData.Instance());
            _sources.Add(RingDisplayData.Instance());
            _sources.Add(RoleFemaleFirstNameData.Instance());
            _sources.Add(RoleImproveData.Instance());
            _sources.Add(RoleLaastNameData.Instance());
            _sources.Add(RoleLevelExpData.Instance());
            _sources.Add(RoleLimitData.Instance());
            _sources.Add(RoleMaleFirstNameData.Instance());
            _sources.Add(ScenarioTemplateData.Instance());
            _sources.Add(SealLevelUpData.Instance());
            _sources.Add(SealTemplateData.Instance());
            _sources.Add(ShopInfoData.Instance());
            _sources.Add(ShopTemplateData.Instance());
            _sources.Add(SignGiftData.Instance());
            _sources.Add(SkillDisplayData.Instance());
            _sources.Add(SkillTemplateData.Instance());
            _sources.Add(SkillTreeDisplayData.Instance());
            _sources.Add(SocialLevelData.Instance());
            _sources.Add(SocialPartyData.Instance());
            _sources.Add(SpellLevelUpData.Instance());
            _sources.Add(SpellTemplateData.Instance());
            _sources.Add(SystemButtonData.Instance());
            _sources.Add(SystemConfigData.Instance());
            _sources.Add(SystemInfoData.Instance());
            _sources.Add(SystemParamData.Instance());
            _sources.Add(SystemPredictData.Instance());
            _sources.Add(TabOpenData.Instance());
            _sources.Add(TitleTemplateData.Instance());
            _sources.Add(ToolTipData.Instance());
            _sources.Add(TriggerPropertyData.Instance());
            _sources.Add(TriggerTimeData.Instance());
            _sources.Add(TutorialTipsData.Instance());
            _sources.Add(TutorialTriggerData.Instance());
            _sources.Add(UIAssetData.Instance());
            _sources.Add(UILimitData.Instance());
            _sources.Add(UIPanelData.Instance());
            _sources.Add(UnitLogicStatusEffectData.Instance());
            _sources.Add(VIPLevelData.Instance());
            _sources.Add(VIPPrivilegeData.Instance());
            _sources.Add(WeekActivityData.Instance());
            _sources.Add(WingCombatData.Instance());
            _sources.Add(WingDisplayData.Instance());
            _sources.Add(WingStoneDisplayData.Instance());
            _sources.Add(WorldTechData.Instance());
        }

        /// <summary>
        /// Names every table's file and hands them to the asset loader in one batch of bytes.
        /// </summary>
        public void LoadAllFile()
        {
            // Cleared first so that a LoadAllData call made during a reload waits for the new
            // batch instead of reading the old one.
            _filesLoaded = false;
            List<AssetQueueInfo> files = new List<AssetQueueInfo>();
            foreach (DataSource source in _sources)
            {
                // LoadFile is what supplies filePath, which is read right after, so the order of
                // these two lines matters.
                source.LoadFile();
                // A table with no file is only left out of the batch; it stays in _sources, so
                // LoadData and Init still run for it later.
                if (string.IsNullOrEmpty(source.filePath))
                {
                    Module.Log.Error("DataManager.LoadAllFile no file named by " + source.GetType().Name);
                    continue;
                }
                // Queue entries come from a pool rather than being newly allocated.
                AssetQueueInfo info = SimplePool<AssetQueueInfo>.FromPool();
                info.assetType = AssetBundleManager.AssetType.BYTES;
                info.url = source.filePath;
                // The loader hands each file's bytes to the table that asked for it, through that
                // table's own OnLoadBytes.
                info.bytesHandle = source.OnLoadBytes;
                files.Add(info);
            }
            // All files go in one call, and one progress callback covers the whole batch.
            AssetLoadManager.Instance().LoadAssets(files, new AssetBundleManager.LoadProgress(OnLoadFileProgress));
        }

        private void OnLoadFileProgress(float percent)
        {
            // Partial progress is ignored; only a report of 1 or more counts the batch as done.
            if (percent < 1f)
                return;
            _filesLoaded = true;
            // If LoadAllData came first, the load runs now; otherwise it waits for LoadAllData.
            if (_dataRequested)
            {
                LoadAllDataImpl();
            }
        }

        /// <summary>
        /// Waits for the files queued by LoadAllFile when they are not all in yet.
        /// </summary>
        public void LoadAllData()
        {
            // The flag is set before the check, so the load runs exactly once whichever order the
            // calls come in. If the files are not yet in, OnLoadFileProgress starts the load when
            // they arrive.
            _dataRequested = true;
            if (_filesLoaded)
            {
                LoadAllDataImpl();
            }
        }

        /// <summary>
        /// Every table is filled before any is indexed, so an Init may read other tables. A table
        /// that throws is logged and left as it is; the rest still load.
        /// </summary>
        private void LoadAllDataImpl()
        {
            // Clearing the request first keeps a later report of complete progress from running
            // the whole load a second time.
            _dataRequested = false;
            int count = _sources.Count;
            // There are two passes over the same list in 2 × count steps. With 3 tables, steps 0
            // to 2 run LoadData on tables 0, 1 and 2, and steps 3 to 5 run Init on the same
            // tables. With no tables the loop does not run, and only onLoadComplete fires.
            for (int step = 0; step < count * 2; ++step)
            {
                DataSource source = _sources[step % count];
                try
                {
                    // The first count steps fill the tables, and the rest index them.
                    if (step < count)
                        source.LoadData();
                    else
                        source.Init();
                }
                catch (System.Exception ex)
                {
                    // Only the exception message is logged. The loop then goes on to the next
                    // step, so a failed LoadData still leads to that table's Init in the second
                    // pass.
                    Module.Log.Error("DataManager.LoadAllData " + source.GetType().Name + " error:" + ex.Message);
                }
                if (onLoadProgress != null)
                {
                    // The count is cast to float before dividing, so with 3 tables the reports are
                    // 1/6, 2/6 and so on up to exactly 1.
                    onLoadProgress((float)(step + 1) / (count * 2));
                }
            }
            // This runs after every step, whether or not any table threw.
            if (onLoadComplete != null)
            {
                onLoadComplete();
            }
        }
    }
}
