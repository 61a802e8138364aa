/*
 * Drives the spell and skill panel. It loads the panel assets, creates the dialog, and binds the
 * dialog's pages to this object and to four helper logic objects. It then routes tab switches,
 * button clicks and game events either to page redraws or to server requests. Spell, skill, item,
 * money and level events mostly mark state instead of redrawing at once: changed spell IDs collect
 * in m_dirtySpellIDs and a red-point flag is raised, so that Update later redraws only the
 * affected list pages and rechecks red points. The spell list is paged four per page behind a
 * slider whose value converts to and from page numbers. Opening must go through OpenSpellDialog so
 * the assets load first, and a close drops every page binding so the next open binds a new dialog.
 */
using System;
using System.Collections.Generic;
using Engine.Pool;
using Engine.UI;
using Game.UI;
using Module;
using TELNERIO.Proto;
using UnityEngine;
using Utils;
using VFS;
using World;
using World.AoI;
using World.Item;
using Data;

namespace Game.GameLogic
{
    // 玩家技能面板
    public class SpellLogic : SpellCore, IUsingTextureListener, ISpellInstListener
    {
        /// <summary>
        /// Page indices shared by m_curType, the dialog's ShowPage and SetCurSelPage, and the
        /// per-tab arrays. TYPE_THINKING and TYPE_SPELL_DETAIL both equal 6, so the
        /// TYPE_SPELL_DETAIL case in _updateSpellDialog is taken for either value. Because
        /// TAB_COUNT is also 6, EnableTab and IsTabEnable reject index 6, which means the detail
        /// page has no tab enable state or red point of its own.
        /// </summary>
        public const int TYPE_SPELL         = 0;  // 心法
        public const int TYPE_SKILL_CONFIG  = 1;  // 技能配置
        public const int TYPE_JOB_SKILL     = 2;  // 职业技能
        public const int TYPE_CREATE_SKILL  = 3;  // 思考技能
        public const int TYPE_COPY_SKILL    = 4;  // 临摹技能
        public const int TYPE_SKILL_TREE    = 5;  // 技能树
        public const int TYPE_THINKING      = 6;  // 技能领悟
        public const int TYPE_SPELL_DETAIL  = 6;  // 心法详情
        public const int TYPE_COUNT         = 7;  // 类型数
        public const int TAB_COUNT          = 6;  // 标签数

        // 红点变化的页
        public enum SpellChangeType
        {
            /// <summary>
            /// Maps the research red-point page onto the create-skill tab index, so the enum value
            /// can index the same per-tab arrays as the TYPE_ constants.
            /// </summary>
            Change_Practice = TYPE_CREATE_SKILL, // 研究
        }

        /// <summary>
        /// Positions of the five slots on the skill configuration page. Slot 0 always shows the
        /// normal attack and is never locked. Slots 1 to 4 show the configured martial or aid skill
        /// at config index slot minus one.
        /// </summary>
        public const int SKILL_SLOT_1 = 0;
        public const int SKILL_SLOT_2 = 1;
        public const int SKILL_SLOT_3 = 2;
        public const int SKILL_SLOT_4 = 3;
        public const int SKILL_SLOT_5 = 4;

        public const int SKILL_SLOT_COUNT     = 5;
        /// <summary>
        /// Every page number in this class is 1-based and derived from this value: list index i
        /// lies on page i / 4 + 1, and the page count is the rounded-up quotient of the list
        /// length.
        /// </summary>
        public const int SPELL_COUNT_OF_PAGE  = 4;    // 心法界面每页4个心法

        /// <summary>
        /// Server slot IDs are a base plus a config index from 0 to 3, so martial skills use IDs 3
        /// to 6 and aid skills use IDs 7 to 10. m_bMartialStatus picks which base every slot
        /// calculation in this class uses.
        /// </summary>
        private const ushort MARTIAL_SLOT_BASE = 3;   // 武技槽位起始ID
        private const ushort AID_SLOT_BASE = 7;       // 附技槽位起始ID

        /// <summary>
        /// Role-limit IDs passed as a pair to RoleLimitManager.GetRoleLimitCount. The return value
        /// is treated as the number of purchases left, and the used count comes back as
        /// actionCount. The next purchase is always priced and logged as number actionCount + 1.
        /// </summary>
        private const ushort BUY_SPELL_EXP_MAX_LIMIT = 82;   // 每日购买心法经验上限
        private const ushort BUY_SPELL_EXP_USED_LIMIT = 83;  // 每日购买心法经验已用次数

        /// <summary>
        /// Button index handed to SystemButtonLogic whenever the combined red point m_showRedPoint
        /// flips.
        /// </summary>
        private const int SPELL_BUTTON = 2;           // 心法系统按钮

        /// <summary>
        /// Created lazily by Instance. The nested SkillLevelUpAutoBuy also reaches this class
        /// through Instance.
        /// </summary>
        private static SpellLogic s_instance = null;  // 单件

        /// <summary>
        /// Set by the load-progress callback and cleared when the dialog is disposed, so every
        /// reopen after a close loads the panel assets again.
        /// </summary>
        private bool m_assetsLoaded;       // ui资源加载完成
        /// <summary>
        /// -1 means no page is chosen, and _onOpenSpellDialog then falls back to the skill tree.
        /// OpenJobSkillDialog and OpenCreateSkillDialog set this before opening so that their page
        /// is preselected.
        /// </summary>
        private int m_curType;             // 类型
        /// <summary>
        /// Kept even while no dialog exists, so EnableTab calls made before opening take effect
        /// when the dialog is first shown or reopened.
        /// </summary>
        private bool[] m_tabEnable;        // tab是否可点击
        /// <summary>
        /// Per-tab providers of IsShowRedPoint used by CheckRedPointStatusChange. The skill
        /// configuration entry is null, so that tab never gets a red point.
        /// </summary>
        private SpellCore[] _spellCores;   // 心法逻辑数组
        /// <summary>
        /// Recomputed from m_allSpells every time the page list is rebuilt, and read by the slider
        /// math and the page buttons.
        /// </summary>
        private int m_maxPageNum;          // 最大页数
        private int m_curPageNum;          // 当前页数
        /// <summary>
        /// True once the dialog's pages are bound to this object and to the helper logic objects.
        /// It is reset on close so that a newly created dialog is bound afresh.
        /// </summary>
        private bool m_initSpellPage;      // 是否已经初始化心法界面
        /// <summary>
        /// False makes the next _updateSpellPageDatas rebuild every list page; true makes it redraw
        /// only the pages holding dirty spell IDs. Event handlers whose changes can touch any page
        /// clear it to force the full rebuild.
        /// </summary>
        private bool m_updateSpellPage;    // 是否需要刷新心法界面

        /// <summary>
        /// These page objects are taken from the dialog on first open and set back to null when the
        /// dialog is disposed.
        /// </summary>
        private SpellPage m_profilePage;       // 属性界面
        private SkillConfigPage m_skillPage;   // 技能配置界面
        private SpellDetailPage m_detailPage;  // 心法详情界面
        /// <summary>
        /// The four helper objects live as long as this object. Only their page bindings change
        /// with the dialog, through SetCurPage.
        /// </summary>
        private JobSpellLogic m_jobSpellLogic; // 职业技能心法
        private CreateSkillLogic m_createSkillLogic;// 自创技能心法
        private CopySkillLogic m_copySkillLogic;    // 临摹技能心法
        private SkillTreeLogic m_skillTreeLogic;    // 技能树心法
        /// <summary>
        /// Created on the first open after an asset load, and set to null by the dispose handler.
        /// </summary>
        private SpellDialog m_spellDialog;     // 技能UI
        private ushort m_curCreateSkillID;     // 当前选择的自创技能ID,供思考界面和研究界面使用
        /// <summary>
        /// Polled by Update, which then rechecks only the spell list tab's red point and clears the
        /// flag.
        /// </summary>
        private bool m_refreshRedPoint;        // 是否需要刷新红点
        private bool[] m_redPointStatus;       // 标签页红点状态
        /// <summary>
        /// OR of all per-tab red points. The system button is refreshed only when this combined
        /// value changes.
        /// </summary>
        private bool m_showRedPoint;           // 是否显示技能可领悟红点
        /// <summary>
        /// True selects martial slots at MARTIAL_SLOT_BASE and false selects aid slots at
        /// AID_SLOT_BASE. It is toggled by the switch button and reset to true by Clear.
        /// </summary>
        private bool m_bMartialStatus;         // 武技|附技

        /// <summary>
        /// Position in m_allSkills of the selected skill on the detail page. It is reset to 0 when
        /// the list is rebuilt or when the selected row is removed.
        /// </summary>
        private int m_curDetailIndex;          // 当前技能详情的心法索引
        /// <summary>
        /// Spell shown on the detail page. It is set to null when another page is picked through
        /// OnSelTabChange or when the detail page is closed.
        /// </summary>
        private SpellTemplate m_spellTemplate; // 心法详情选中中的心法
        /// <summary>
        /// Holds one template per skill line of m_spellTemplate, as built by _getSuitableSkills:
        /// the learned level's template, or the level-1 template when the line is not learned.
        /// Entries are replaced in place when a skill levels up.
        /// </summary>
        private List<Data.SkillTemplate> m_allSkills;  // 心法详情所有技能
        /// <summary>
        /// Scratch list reused by GetItemInstOfSpell and _isCanUpgradeSkill. Both clear it first,
        /// so its contents last only until the next call of either.
        /// </summary>
        private List<ItemInst> m_itemInsts;    // 物品列表
        /// <summary>
        /// Listener given to AutoBuyLogic. When a purchase finishes, it retries the level-up
        /// request.
        /// </summary>
        private SkillLevelUpAutoBuy m_levelUpAutoBuy; // 技能领悟自动购买
        
        /// <summary>
        /// Number of purchases still to make in an auto-buy chain. A nonzero value means a chain is
        /// running, which stops AutoBuySpellExp from starting another.
        /// </summary>
        private int m_buySpellExpCount;        // 自动购买心法经验次数
        /// <summary>
        /// Called once the last purchase of an auto-buy chain succeeds. It is cleared together with
        /// the counter whenever a chain ends or fails.
        /// </summary>
        private Callback m_buySpellExpEndFunc; // 购买心法经验界面回调

        /// <summary>
        /// Spells the player can see, filled by InitCanLearnSpellData in the order of
        /// SpellTemplateData's dictionary. List pages and page numbers are positions in this list.
        /// </summary>
        private List<SpellTemplate> m_allSpells;                                 // 可学习心法
        /// <summary>
        /// Set together with m_scrollItem by SetScrollItem, and cleared only after the list has
        /// actually scrolled.
        /// </summary>
        private bool m_setScrollItem;                                            // 查看是否设定滚动条，由新手指引触发
        private SpellTemplate m_scrollItem;                                      // 打开技能界面时直接选择该心法
        /// <summary>
        /// Spell IDs whose list entries need redrawing. _updateDirtySpell keeps each ID only once,
        /// and the list is drained by CheckSpellCountChange or by a full rebuild.
        /// </summary>
        private List<ushort> m_dirtySpellIDs = new List<ushort>();               // 心法需要更新的ID
        /// <summary>
        /// Scratch map from page number to whether that page is redrawn. Page 0 means the spell is
        /// not in m_allSpells, and that entry is kept false.
        /// </summary>
        private Dictionary<int, bool> m_pagesToUpdate = new Dictionary<int, bool>(); // key为page，value表示是否需要刷新
        /// <summary>
        /// Separate scratch list for red-point checks, so that computing a spell's red point does
        /// not overwrite m_allSkills, which backs the detail page.
        /// </summary>
        private List<SkillTemplate> m_allSkills2 = new List<SkillTemplate>();    // 心法能学习的技我

        /// <summary>
        /// Sets up the tab and red-point arrays and the helper logic objects, then registers with
        /// the scene manager as a texture listener. _spellCores stores each helper under its TYPE_
        /// index so red-point checks can loop over tabs uniformly. Index 0 is this object, whose
        /// IsShowRedPoint override covers the spell list.
        /// </summary>
        public SpellLogic()
        {
            m_bMartialStatus = true;
            m_allSkills = new List<SkillTemplate>();
            m_itemInsts = new List<ItemInst>();
            m_levelUpAutoBuy = new SkillLevelUpAutoBuy();

            m_allSpells = new List<SpellTemplate>();

            m_curType = -1;
            m_tabEnable = new bool[TYPE_COUNT];
            _spellCores = new SpellCore[TAB_COUNT];
            m_redPointStatus = new bool[TAB_COUNT];

            WorldSingleton<SceneManager>.Instance().AppendUsingTexuterListener(this);

            m_jobSpellLogic = new JobSpellLogic();
            m_createSkillLogic = new CreateSkillLogic();
            m_copySkillLogic = new CopySkillLogic();
            m_skillTreeLogic = new SkillTreeLogic();

            _spellCores[TYPE_SPELL] = this;
            _spellCores[TYPE_SKILL_CONFIG] = null;
            _spellCores[TYPE_JOB_SKILL] = m_jobSpellLogic;
            _spellCores[TYPE_CREATE_SKILL] = m_createSkillLogic;
            _spellCores[TYPE_COPY_SKILL] = m_copySkillLogic;
            _spellCores[TYPE_SKILL_TREE] = m_skillTreeLogic;

            // Every tab starts enabled and without a red point.
            for (int i = 0; i < TAB_COUNT; ++i)
            {
                m_tabEnable[i] = true;
                m_redPointStatus[i] = false;
            }
        }

        // 获取单件
        public static SpellLogic Instance()
        {
            // The first call constructs the object, which also registers it with the scene
            // manager. Later calls return that same object.
            if (s_instance == null)
            {
                s_instance = new SpellLogic();
            }

            return s_instance;
        }

        // 初始化
        public override void Init()
        {
            // Needs to run before the panel is used. It registers this object with
            // SpellInstManager as its listener, builds the visible-spell list, and leaves the
            // first red-point check to the next Update.
            base.Init();
            // 添加侦听
            SpellInstManager.Instance().SetLisener(this);

            // 初始化可学习的心法
            InitCanLearnSpellData();
            m_refreshRedPoint = true;
        }

        // 帧更新
        public override void Update(float fDeltaT)
        {
            base.Update(fDeltaT);

            // Dirty spell IDs are flushed every frame. CheckSpellCountChange leaves them queued
            // while the list page is hidden or not fully built, so they wait for a later frame or
            // a full rebuild.
            if (m_dirtySpellIDs.Count > 0)
            {
                CheckSpellCountChange();
            }

            // Only the spell list tab is rechecked here. The other tabs are rechecked by
            // RefreshShowRedPoint, which the money, level, spell experience and open handlers
            // call.
            if (m_refreshRedPoint)
            {
                CheckRedPointStatusChange(TYPE_SPELL);
                m_refreshRedPoint = false;
            }

            // The skill tree helper gets its own per-frame tick whether or not the dialog is open.
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.Update();
            }
        }

        // 重置
        public override void Clear()
        {
            // Drops the cached spells, the spell instance data, the detail selection and the
            // martial/aid mode, and zeroes the per-tab red points. It leaves m_showRedPoint, the
            // tab enables and the dialog itself untouched.
            base.Clear();

            m_allSpells.Clear();
            SpellInstManager.Instance().Clear();

            // 技能心法数据
            m_curType = -1;
            m_updateSpellPage = false;

            m_dirtySpellIDs.Clear();
            m_curDetailIndex = 0;
            m_spellTemplate = null;
            m_allSkills.Clear();

            m_bMartialStatus = true;

            for (int i = 0; i < TAB_COUNT; ++i)
            {
                m_redPointStatus[i] = false;
            }
        }

        // 加载心法资源
        public void LoadSpellResource()
        {
            // Returns at once when the assets are already loaded. Otherwise the dialog is opened
            // later by the progress callback, once loading reaches 1.
            if (m_assetsLoaded)
            {
                return;
            }

            UIAssets.LoadUIPanel("SpellPanel.dat", OnLoadSpellAssetProgress);
        }

        // 心法资产加载
        private void OnLoadSpellAssetProgress(float progress)
        {
            // Progress below 1 is ignored. At 1 the flag is set before _openDialog runs, so later
            // OpenSpellDialog calls skip loading.
            if (progress >= 1.0f)
            {
                m_assetsLoaded = true;
                _openDialog();
            }
        }

        // 打开自创技能面板
        public void OpenCreateSkillDialog()
        {
            // Presetting m_curType makes _onOpenSpellDialog show this page instead of the default
            // skill tree.
            m_curType = TYPE_CREATE_SKILL;
            OpenSpellDialog();
        }

        // 打开职业技能面板
        public void OpenJobSkillDialog()
        {
            m_curType = TYPE_JOB_SKILL;
            OpenSpellDialog();
        }

        // 打开心法界面
        public void OpenSpellDialog()
        {
            // Callers open the panel through this method. Without loaded assets it only starts the
            // load, and the dialog is then shown from OnLoadSpellAssetProgress.
            if (!m_assetsLoaded)
            {
                LoadSpellResource();
                return;
            }

            _openDialog();
        }

        // 打开对话框
        private void _openDialog()
        {
            // Creates the dialog at most once per asset load and wires its open and dispose
            // handlers only at creation, so the handlers are never attached twice. If CreateDialog
            // returns null, the method returns without showing anything.
            if (m_spellDialog == null)
            {
                m_spellDialog = UIAssets.CreateDialog<SpellDialog>("SpellPanel.dat", "SpellDialog");

                if (m_spellDialog == null)
                {
                    return;
                }
                
                AddDialog(m_spellDialog);

                m_spellDialog.openDialogHandle += _onOpenSpellDialog;
                m_spellDialog.disposeHandle += _onClosedSpellDialog;
            }

            m_spellDialog.Show();
        }

        // 打开技能界面时调用
        private void _onOpenSpellDialog()
        {
            // Runs on every show. Page bindings happen only for a new dialog, that is while
            // m_initSpellPage is false. After that, red points are recomputed and pushed to the
            // tabs, the list is marked for a full rebuild from page 1, and finally the chosen page
            // is selected and redrawn.
            GUIDialogManager.Instance().AddDialog(m_spellDialog, true);

            if (!m_initSpellPage)
            {
                m_initSpellPage = true;
                m_profilePage = m_spellDialog.GetSpellPage();
                m_skillPage = m_spellDialog.GetSkillPage();
                m_detailPage = m_spellDialog.GetSpellDetailPage();
                m_jobSpellLogic.SetCurPage(m_spellDialog.GetJobSkillPage());
                m_createSkillLogic.SetCurPage(m_spellDialog.GetThinkingSkillPage(), m_spellDialog.GetResearchSkillPage());
                m_copySkillLogic.SetCurPage(m_spellDialog.GetCopySkillPage());
                m_skillTreeLogic.SetCurPage(m_spellDialog.GetSkillTreePage());
            }

            // Tab states are pushed only on first open or after a close. While the dialog exists,
            // EnableTab already forwards each change directly.
            if (m_spellDialog.IsFirstOpen || m_spellDialog.HasClose)
            {
                for (int i = 0; i < TAB_COUNT; ++i)
                {
                    m_spellDialog.EnableTab(i, m_tabEnable[i]);
                }
            }

            RefreshShowRedPoint();

            for (int i = 0; i < TAB_COUNT; ++i)
            {
                m_spellDialog.ShowRedPoint(i, m_redPointStatus[i]);
            }

            // Each open starts the spell list at page 1 and forces a full rebuild of its pages.
            m_updateSpellPage = false;
            m_curPageNum = 1;

            if (m_curType == -1)
            {
                m_curType = TYPE_SKILL_TREE;
            }

            // The page chosen before opening (OpenJobSkillDialog, OpenCreateSkillDialog) is shown;
            // with none chosen it is the skill tree.
            m_spellDialog.SetCurSelPage(m_curType);
            m_spellDialog.ShowPage(m_curType);
            _updateSpellDialog();
        }

        /// <summary>
        /// Stores the enable state even when no dialog exists, so it applies at the next open. A
        /// call with the current value returns early. Indices outside 0 to 5 are logged and
        /// ignored.
        /// </summary>
        public void EnableTab(int type, bool enable)
        {
            if (type < 0 || type >= TAB_COUNT)
            {
                Log.Error("ItemRemakeLogic.EnableTab index out of range:" + type);
                return;
            }

            if (m_tabEnable[type] == enable)
            {
                return;
            }

            m_tabEnable[type] = enable;

            if (m_spellDialog != null)
            {
                m_spellDialog.EnableTab(type, enable);
            }
        }

        /// <summary>
        /// Out-of-range indices log an error and count as disabled, which also makes
        /// CheckRedPointStatusChange skip them.
        /// </summary>
        public bool IsTabEnable(int type)
        {
            if (type < 0 || type >= TAB_COUNT)
            {
                Log.Error("ItemRemakeLogic.IsTabEnable index out of range:" + type);
                return false;
            }

            return m_tabEnable[type];
        }

        // 关闭技能界面时调用
        private void _onClosedSpellDialog()
        {
            // The disposed dialog's pages must not be touched again, so every page reference and
            // helper binding is cleared. The asset flag is also cleared, so the next open goes
            // through a new load and creates a new dialog.
            m_assetsLoaded = false;
            m_initSpellPage = false;
            m_profilePage = null;
            m_skillPage = null;
            m_detailPage = null;
            m_jobSpellLogic.SetCurPage(null);
            m_createSkillLogic.SetCurPage(null, null);
            m_copySkillLogic.SetCurPage(null);
            m_skillTreeLogic.SetCurPage(null);
            m_updateSpellPage = false;
            m_curType = -1;
            m_spellDialog = null;
        }

        /// <summary>
        /// Only forwards to an existing dialog and leaves m_curType unchanged.
        /// </summary>
        public void SetCurSelPage(int index)
        {
            if (m_spellDialog != null)
            {
                m_spellDialog.SetCurSelPage(index);
            }
        }

        // 判断技能界面是否已经打开
        private bool _isSpellDialogOpened()
        {
            // Requires both a live dialog reference and its shown state. Most refresh paths return
            // early through this check.
            if (m_spellDialog != null && m_spellDialog.IsShow())
            {
                return true;
            }

            return false;
        }

        // 关闭技能界面
        public void CloseSpellDialog()
        {
            // No cleanup happens here. The references are reset in _onClosedSpellDialog, which is
            // registered as the dialog's dispose handler.
            if (_isSpellDialogOpened())
            {
                m_spellDialog.Close();
            }
        }

        // 根据类型判断
        private void _updateSpellDialog()
        {
            // Redraws the page named by m_curType; a value that matches no case, such as -1,
            // redraws nothing. Afterwards the public spell experience label is shown only on the
            // spell list and skill tree pages, and hidden everywhere else.
            if (!_isSpellDialogOpened())
            {
                return;
            }

            switch (m_curType)
            {
                case TYPE_SPELL:
                    _updateSpellPageDatas();
                    break;
                case TYPE_SKILL_CONFIG:
                    _updateSkillConfigPage();
                    break;
                // Also taken when m_curType is TYPE_THINKING, because the two constants share a
                // value.
                case TYPE_SPELL_DETAIL:
                    _updateSpellDetailPage();
                    break;
                case TYPE_JOB_SKILL:
                    UpdateJobSkillItem();
                    break;
                case TYPE_CREATE_SKILL:
                    UpdateCreateSkill();
                    break;
                case TYPE_COPY_SKILL:
                    UpdateCopySkillItem();
                    break;
                case TYPE_SKILL_TREE:
                    UpdateSkillTree();
                    break;
            }

            if (m_curType == TYPE_SPELL || m_curType == TYPE_SKILL_TREE)
            {
                m_spellDialog.SetSpellExpVisible(true);
                m_spellDialog.SetSpellExp(SpellInstManager.Instance().GetPublicSpellExp().ToString());
            }
            else
            {
                m_spellDialog.SetSpellExpVisible(false);
            }
        }

        public void OnTriggerSkillTreeConsumeItem()
        {
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.OnTriggerConsumeItem();
            }
        }

        // 更新心法经验
        public void UpdateSpellExp()
        {
            // Writes straight to m_spellDialog, so it needs an existing dialog.
            m_spellDialog.SetSpellExp(SpellInstManager.Instance().GetPublicSpellExp().ToString());
        }

        /// <summary>
        /// Rebuilds the visible-spell list, then redraws the list page if it is shown. While
        /// m_updateSpellPage is still true, that redraw only flushes dirty IDs and resets the
        /// slider rather than rebuilding the pages.
        /// </summary>
        public void UpdateSpellCount()
        {
            InitCanLearnSpellData();

            if (m_spellDialog != null && m_spellDialog.IsShow())
            {
                _updateSpellPageDatas();
            }
        }

        /// <summary>
        /// Item add, remove and update all reduce to the item's template ID. _updateDirtyItem maps
        /// that ID to the spells and detail rows it affects.
        /// </summary>
        public void OnItemAdd(ItemInst itemInst)
        {
            _updateDirtyItem(itemInst.template_id);
        }

        public void OnItemRemove(ushort PackType, ushort templateID)
        {
            _updateDirtyItem(templateID);
        }

        public void OnItemUpdate(ItemInst item)
        {
            _updateDirtyItem(item.template_id);
        }

        /// <summary>
        /// Learning a skill and updating a learned skill share one path in _onLearnSkillUpdate.
        /// </summary>
        public void OnLearnSkillInstAdd(SkillInstEx skillInst)
        {
            _onLearnSkillUpdate(skillInst);
        }

        public void OnLearnSkillInstUpdate(SkillInstEx skillInst)
        {
            _onLearnSkillUpdate(skillInst);
        }

        /// <summary>
        /// The red point and the skill's required spell are marked dirty even when the dialog is
        /// closed; a RequiredSpell of 0 means there is no spell entry to redraw. After that, each
        /// open page that shows the skill is refreshed. Active or special skills are appended to
        /// the configuration list.
        /// </summary>
        private void _onLearnSkillUpdate(SkillInstEx skillInst)
        {
            m_refreshRedPoint = true;
            ushort requiredSpellID = skillInst.skillTemplate.RequiredSpell;

            if (requiredSpellID != 0)
            {
                _updateDirtySpell(requiredSpellID);
            }

            if (!_isSpellDialogOpened()) return;

            if (_isSkillConfigPageVisiable())
            {
                if (skillInst.skillTemplate.IsActive() || skillInst.skillTemplate.IsSpecial())
                {
                    _addSkillConfigItem(skillInst, false);
                }
            }

            if (_isSpellDetailPageVisiable())
            {
                _onLearnSkillLevelUpdate(skillInst);
            }

            // On the skill tree page, the info panel is refreshed for the skill already selected
            // and the tree data is rebuilt. The selection then moves to the changed skill's
            // instance ID before the spell experience label and the red points are updated.
            if (_isSkillTreePageVisiable())
            {
                ushort cur = m_skillTreeLogic.GetSelectSkillID();
                UpdateSkillTreeSkillInfo(cur);
                m_skillTreeLogic.UpdateBaseSkills(false);
                m_skillTreeLogic.UpdateSkillTreeData();
                m_skillTreeLogic.SetSelectSkillItem(skillInst.id);
                UpdateSpellExp();
                RefreshShowRedPoint();
            }
        }

        // 技能学习
        public void OnLearnSkillInstRemove(ushort templateID, ushort instID)
        {
            // A removal only changes pages that are open: the configuration list drops skills that
            // are both special and active, and the detail page drops its row. Red points are
            // rechecked later by Update.
            m_refreshRedPoint = true;

            if (!_isSpellDialogOpened()) return;

            if (_isSkillConfigPageVisiable())
            {
                var skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(templateID);

                if (skillTemplate != null)
                {
                    if (skillTemplate.IsSpecial() && skillTemplate.IsActive())
                    {
                        m_skillPage.RemoveSkill(templateID);
                    }
                }
            }

            if (_isSpellDetailPageVisiable())
            {
                _removeSpellDetailSkillInfo(templateID);
            }
        }

        public void OnPublicSpellCDEnd()
        {

        }

        /// <summary>
        /// Copy-skill instances are pushed into the copy page only while it is the current page.
        /// The copy tab's red point, however, is rechecked whenever the dialog is open.
        /// </summary>
        public void OnCreateSpellAdd(SkillInstEx skillInst)
        {
            if (!_isSpellDialogOpened()) return;

            if (m_copySkillLogic != null && m_curType == TYPE_COPY_SKILL)
            {
                m_copySkillLogic.UpdateOneCopyInst(skillInst, true);
            }

            CheckRedPointStatusChange(TYPE_COPY_SKILL);
        }

        /// <summary>
        /// Spell add, update and remove only queue the ID. Update redraws the matching list page on
        /// a later frame.
        /// </summary>
        public void OnSpellAdd(SpellInstEx spellInst)
        {
            _updateDirtySpell(spellInst.id);
        }

        public void OnSpellUpdate(SpellInstEx spellInst)
        {
            _updateDirtySpell(spellInst.id);
        }

        public void OnSpellRemove(ushort templateID)
        {
            _updateDirtySpell(templateID);
        }

        /// <summary>
        /// Reports a gain as a system message that carries the amount. The unsigned difference cast
        /// to int turns a drop into a negative number, so losses show no message: new 90 and old
        /// 100 give -10.
        /// </summary>
        public void OnPublicSpellExpChange(uint newValue, uint oldValue)
        {
            RefreshShowRedPoint();

            int addExp = (int)(newValue - oldValue);
            if (addExp > 0)
            {
                SystemInfoArgs args = new SystemInfoArgs(1);
                args.SetValue(0, addExp);
                SystemInfoManager.Instance().ShowSystemInfo(6007, args);
            }

            PulseLogic.Instance().OnPublicSpellExpChange(newValue, oldValue);
            // Clearing the flag makes the next spell page refresh rebuild every page, because
            // skill upgrade red points on any page compare against spell experience.
            m_updateSpellPage = false;

            if (_isSpellDialogOpened())
            {
                if (m_curType == TYPE_JOB_SKILL)
                {
                    UpdateJobSkillItem();
                }

                // The consumption labels of the thinking, research and copy pages are refreshed no
                // matter which page is current.
                if (m_spellDialog != null)
                {
                    m_createSkillLogic.UpdateThinkingConsume();
                    m_createSkillLogic.UpdateResearchConsume();
                    m_copySkillLogic.UpdateCopySkillInfo();
                }

                if (m_curType == TYPE_SPELL)
                {
                    _updateSpellPageDatas();
                }

                // 刷新领悟数据
                if (m_detailPage.isVisible && m_spellTemplate != null)
                {
                    for (int i = 0; i < m_allSkills.Count; ++i)
                    {
                        _updateSpellDetailItem(i);
                    }

                    if (m_curDetailIndex >= 0 && m_curDetailIndex < m_allSkills.Count)
                    {
                        SkillTemplate skillTemplate = m_allSkills[m_curDetailIndex];

                        if (skillTemplate != null)
                        {
                            _updateSpellSkillConditionText(skillTemplate.NextSkillID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A money change can flip any cost check, so red points for all tabs are rechecked first.
        /// The open pages' consumption labels and the detail rows are then redrawn in the same way
        /// as for a spell experience change.
        /// </summary>
        public void OnRoleMoneyChange()
        {
            RefreshShowRedPoint();

            if (_isSpellDialogOpened())
            {
                if (m_copySkillLogic != null)
                {
                    // 刷新临摹界面
                    m_copySkillLogic.UpdateCopySkillInfo();
                }

                if (m_createSkillLogic != null)
                {
                    m_createSkillLogic.UpdateThinkingConsume();
                    m_createSkillLogic.UpdateResearchConsume();
                }

                if (m_curType == TYPE_JOB_SKILL && m_jobSpellLogic != null)
                {
                    m_jobSpellLogic.UpdateJobSkillInfo();
                }
            }

            m_updateSpellPage = false;
            if (_isSpellDialogOpened())
            {
                if (m_curType == TYPE_SPELL)
                {
                    _updateSpellPageDatas();
                }

                // 刷新领悟数据
                if (_isSpellDetailPageVisiable() && m_spellTemplate != null)
                {
                    for (int i = 0; i < m_allSkills.Count; ++i)
                    {
                        _updateSpellDetailItem(i);
                    }

                    if (m_curDetailIndex >= 0 && m_curDetailIndex < m_allSkills.Count)
                    {
                        SkillTemplate skillTemplate = m_allSkills[m_curDetailIndex];

                        if (skillTemplate != null)
                        {
                            // 刷新升级消耗数值
                            _updateSpellSkillConditionText(skillTemplate.NextSkillID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A level change can make new spells visible, so the visible list is rebuilt and a full
        /// page rebuild is forced before the per-page refreshes run.
        /// </summary>
        public void OnRoleLevelChange(ushort netLevelValue, int localLevelValue)
        {
            UpdateSpellCount();
            m_updateSpellPage = false;
            if (m_spellDialog != null)
            {
                if (m_curType == TYPE_JOB_SKILL && m_jobSpellLogic != null)
                {
                    m_jobSpellLogic.UpdateJobSkillInfo();
                }

                if (m_curType == TYPE_CREATE_SKILL)
                {
                    UpdateCreateSkill();
                }

                if (m_curType == TYPE_COPY_SKILL && m_copySkillLogic != null)
                {
                    m_copySkillLogic.UpdateCopySkillInfo();
                }

                if (_isSpellDialogOpened() && _isSkillConfigPageVisiable())
                {
                    // 达到开放等级时显示切换按钮
                    ushort targetLevel = GlobalValueData.MARTIAL_SWITCH_OPEN_LEVEL;
                    // The switch button is shown only when this change crossed the opening level,
                    // with netLevelValue - localLevelValue taken as the level before the change.
                    // For example, net 30, local 3 and opening level 28 give a prior level of 27;
                    // 28 > 27 and 28 <= 30 both hold.
                    if (targetLevel > (ushort)(netLevelValue - localLevelValue) &&
                        targetLevel <= netLevelValue)
                    {
                        UpdateConfigSwitchButton();
                    }
                }
            }

            RefreshShowRedPoint();
        }

        /// <summary>
        /// Ignores a click on the current page. Any page other than the detail page drops the
        /// detail spell, so getting back to details takes another ShowSpellDetailPage.
        /// </summary>
        public void OnSelTabChange(int index)
        {
            if (m_curType == index)
            {
                return;
            }

            m_curType = index;

            if (m_curType != TYPE_SPELL_DETAIL)
            {
                m_spellTemplate = null;
            }

            _updateSpellDialog();
        }

        // 点击界面标签
        public void OnClickTab(int tabIndex)
        {
            // Acts only when the detail page is shown and the spell list tab is clicked. It
            // returns to the list page but, unlike CloseSpellDetailPage, keeps m_spellTemplate.
            if (m_curType == TYPE_SPELL_DETAIL && tabIndex == TYPE_SPELL)
            {
                m_curType = TYPE_SPELL;
                m_spellDialog.ShowPage(tabIndex);
                _updateSpellDialog();
            }
        }

        // 显示心法详情界面
        public void ShowSpellDetailPage(ushort spellid)
        {
            // Details open only from the spell list page. For an unknown ID the template is null,
            // and the detail page is then only cleared.
            if (!_isSpellDialogOpened()) return;
            if (m_curType != TYPE_SPELL) return;

            m_spellTemplate = SpellTemplateData.Instance().GetSpellTemplate(spellid);
            m_curType = TYPE_SPELL_DETAIL;
            m_spellDialog.ShowPage(m_curType);
            _updateSpellDialog();
        }

        /// <summary>
        /// Does nothing while no detail spell is chosen.
        /// </summary>
        public void OnDetailSpellToolTip()
        {
            if (m_spellTemplate != null)
            {
                ToolTipLogic.Instance().ShowToolTip(m_spellTemplate.TipsID);
            }
        }

        // 关闭心法详情页面
        public void CloseSpellDetailPage()
        {
            // Returns to the spell list and clears the detail spell. It does nothing unless the
            // detail page is visible.
            if (_isSpellDialogOpened() && m_detailPage.isVisible)
            {
                m_spellTemplate = null;
                m_curType = TYPE_SPELL;
                m_spellDialog.ShowPage(m_curType);
                _updateSpellDialog();
            }
        }


        // 关闭界面按钮
        public void OnClickCloseButton()
        {
            // On the detail page the close button only steps back to the list; on any other page
            // it closes the dialog.
            if (m_curType == TYPE_SPELL_DETAIL)
            {
                CloseSpellDetailPage();
            }
            else
            {
                CloseSpellDialog();
            }
        }

        // 请求领悟技能
        public void RequestUnderstandSkill(ushort skillid, bool isAuot)
        {
            // Only sends the message and does not wait for a reply. isAuot is true only on the VIP
            // auto-study path.
            C2SS_MartialArt.RequestUnderstandSkill reqUnderstandSkill = new C2SS_MartialArt.RequestUnderstandSkill();
            reqUnderstandSkill.skill_id = skillid;
            reqUnderstandSkill.is_auot = isAuot;
            CommManager.Instance().Send(reqUnderstandSkill);
        }

        // 请求领悟职业技能
        public void RequestLearnJobSkill(ushort jobSkillID)
        {
            // Like the other Request methods here, this builds and sends one protocol message
            // without checking any condition, so callers run their checks first.
            C2SS_MartialArt.RequestLearnSpecialJobSkill reqLearnSkill = new C2SS_MartialArt.RequestLearnSpecialJobSkill();
            reqLearnSkill.id = jobSkillID;
            CommManager.Instance().Send(reqLearnSkill);
        }

        // 请求领悟自创技能
        public void RequestThinkingSkill()
        {
            C2SS_MartialArt.RequestThinkSelfCreateSkill reqLearnSkill = new C2SS_MartialArt.RequestThinkSelfCreateSkill();
            CommManager.Instance().Send(reqLearnSkill);
        }

        public void RequestResearchSelfCreateSkill()
        {
            C2SS_MartialArt.RequestResearchSelfCreateSkill reqLearnSkill = new C2SS_MartialArt.RequestResearchSelfCreateSkill();
            CommManager.Instance().Send(reqLearnSkill);
        }

        // 请求购买技能研究
        public void RequestBuyResearchSelfCreateSkillCount()
        {
            C2SS_MartialArt.RequestBuyResearchSelfCreateSkillCount req = new C2SS_MartialArt.RequestBuyResearchSelfCreateSkillCount();
            CommManager.Instance().Send(req);
        }

        // 请求临摹技能
        public void RequestCopySkill(CopyTemplate copyTemplate)
        {
            // Copies the template's target ID, level and type into the request, with level and
            // type sent as bytes.
            C2SS_SkillCast.RequestCopy request = new C2SS_SkillCast.RequestCopy();
            request.copy_id = copyTemplate.CopyTargetID;
            request.copy_level = (byte)copyTemplate.CopyTargetLevel;
            request.copy_type = (byte)copyTemplate.CopyType;
            CommManager.Instance().Send(request);
        }

        // 推演技能协议
        public void RequestSelfCreateSkillResearchOperate(bool resume)
        {
            C2SS_MartialArt.RequestSelfCreateSkillResearchOperate request = new C2SS_MartialArt.RequestSelfCreateSkillResearchOperate();
            request.op_is_research_self_create_skill = resume;
            CommManager.Instance().Send(request);
        }

        // 更新技能叶
        public void UpdateSkillLeaves()
        {
            if (m_jobSpellLogic != null)
            {
                m_jobSpellLogic.UpdateSkillLeaves();
            }
        }

        // 九张叶子全部学完时调用
        public void OnSucceedLearnJobSkill()
        {
            if (m_jobSpellLogic != null)
            {
                m_jobSpellLogic.OnSucceedLearnJobSkill();
            }
        }

        // 更新职业技能
        public void UpdateJobSkillItem()
        {
            if (m_jobSpellLogic != null)
            {
                m_jobSpellLogic.UpdateJobSkillItem();
            }
        }

        // 点击职业技能领悟按钮
        public void OnTriggerLearnBtn()
        {
            // Job skills start from the level-1 job template of the player's job. Nothing is sent
            // when the job helper says the skill cannot be learned or when no template exists.
            if (m_jobSpellLogic == null) return;
            if (!m_jobSpellLogic.CanLearnJobSkill()) return;

            JobSkillTemplate template = JobSkillData.Instance().GetJobSpellTemplate(MainPlayer.Instance().GetJob(), 1);
            if (template == null) return;
            RequestLearnJobSkill(template.ID);
        }

        // 点击职业技能领悟按钮
        public void OnTriggerUpgradeBtn()
        {
            // Upgrading asks the job helper for the next skill ID and sends it as a normal
            // understand request, not an automatic one.
            if (m_jobSpellLogic == null) return;

            if (m_jobSpellLogic.CanLearnJobSkill())
            {
                RequestUnderstandSkill(m_jobSpellLogic.GetNextSkillID(), false);
            }
        }
        
        // 点击思考技能按钮
        public void OnTriggerResearchSkillBtn()
        {
            if (m_createSkillLogic != null)
            {
                m_createSkillLogic.OnTriggerRequestLearnBtn();
            }
        }

        // 点击思考技能按钮
        public void OnTriggerThinkingSkill()
        {
            if (m_createSkillLogic != null)
            {
                m_createSkillLogic.OnTriggerThinkingBtn();
            }
        }

        public void SetCurCreateSkillID(ushort templateID)
        {
            m_curCreateSkillID = templateID;
        }

        public void PlayThinkingSkillFX()
        {
            if (m_createSkillLogic != null)
            {
                m_createSkillLogic.PlayThinkingSkillFX();
            }
        }

        public void PlayResearchSkillFX()
        {
            if(m_createSkillLogic != null) {
                m_createSkillLogic.PlayResearchSkillFX();
            }
        }

        public ushort GetCurCreateSkillID()
        {
            return m_curCreateSkillID;
        }

        // 更新自创技能
        public void UpdateCreateSkill()
        {
            // Shows the research page only when the selected created skill has an instance and the
            // player's research status is on. Otherwise it shows the thinking page.
            if (m_createSkillLogic != null)
            {
                SkillInstEx skillInstEx = SkillInstManager.Instance().GetSkillInst(m_curCreateSkillID, false);

                if (skillInstEx != null && MainPlayer.Instance().GetResearchSpellStatus())
                {
                    m_createSkillLogic.UpdateResearchSkillPage();
                }
                else
                {
                    m_createSkillLogic.UpdateThinkingSkillPage();
                }
            }
        }

        // 更新研究结果
        public void UpdateReasearchResult()
        {
            // Research results are drawn only while research status is on.
            if (m_createSkillLogic != null)
            {
                if (!MainPlayer.Instance().GetResearchSpellStatus())
                {
                    return;
                }

                m_createSkillLogic.UpdateResearchSkillPage();
            }
        }

        // 打开思考界面
        public void OpenThinkingSkillPage()
        {
            // The button that opens research is shown only for a selected created skill that has
            // an instance whose understand_count is below 100.
            if (m_createSkillLogic != null)
            {
                SkillInstEx skillInstEx = SkillInstManager.Instance().GetSkillInst(m_curCreateSkillID, false);
                bool visible = skillInstEx != null && skillInstEx.understand_count < 100;
                m_createSkillLogic.SetOpenResearchSkillBtnVisible(visible);
                m_createSkillLogic.SetThinkingPageAction(true);
                m_createSkillLogic.SetResearchSkillPage(false);
                m_createSkillLogic.UpdateThinkingSkillPage();
            }
        }

        // 打开研究界面
        public void OpenResearchSkillPage()
        {
            // The research page is not opened when the selected created skill has no instance.
            if (m_createSkillLogic != null)
            {
                SkillInstEx skillInstEx = SkillInstManager.Instance().GetSkillInst(m_curCreateSkillID, false);

                if (skillInstEx != null)
                {
                    m_createSkillLogic.SetThinkingPageAction(false);
                    m_createSkillLogic.SetResearchSkillPage(true);
                    m_createSkillLogic.UpdateResearchSkillPage();
                }
            }
        }

        // 点击临摹技能按钮
        public void OnTriggerCopySkill()
        {
            if (m_copySkillLogic != null)
            {
                m_copySkillLogic.OnTriggerCopySkillBtn();
            }
        }

        // 更新技能树
        public void UpdateSkillTree()
        {
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.UpdateSkillTree();
            }
        }

        // 更新临摹技能
        public void UpdateCopySkillItem()
        {
            if (m_copySkillLogic != null)
            {
                m_copySkillLogic.UpdateCopySkillPage();
            }
        }

        /// <summary>
        /// Copy costs are redrawn only while the dialog is open.
        /// </summary>
        public void UpdateCopySkillConsume()
        {
            if (!_isSpellDialogOpened())
            {
                return;
            }

            if (m_copySkillLogic != null)
            {
                m_copySkillLogic.UpdateCopySkillInfo();
            }
        }

        /// <summary>
        /// A bag change refreshes the skill tree's costs first and then, through OnBagChange, the
        /// detail rows and every spell list page.
        /// </summary>
        public void UpdateBagChange()
        {
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.UpdateSkillTreeConsume();
                m_skillTreeLogic.OnBagChange();
            }

            OnBagChange();
        }

        /// <summary>
        /// Makes the given skill current on the copy helper and redraws its introduction and costs.
        /// </summary>
        public void SetSkillChange(ushort id)
        {
            if (m_copySkillLogic != null)
            {
                m_copySkillLogic.SetCurSkillID(id);
                m_copySkillLogic.UpdateSkillIntroduce();
                m_copySkillLogic.UpdateCopySkillInfo();
            }
        }

        /// <summary>
        /// For an unknown ID the template is null, and it is passed on unchanged.
        /// </summary>
        public void UpdateSkillTreeSkillInfo(ushort id)
        {
            if (m_skillTreeLogic != null)
            {
                SkillTemplate template = SkillTemplateData.Instance().GetSkillTemplate(id);
                m_skillTreeLogic.UpdateSkillInfo(template);
            }
        }

        public void OnTriggerActivate()
        {
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.OnTriggerActivate();
            }
        }

        public void OnTriggerLevelUp()
        {
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.OnTriggerLevelUp();
            }
        }

        public void OnTriggerAutoLevelUp()
        {
            if (m_skillTreeLogic != null)
            {
                m_skillTreeLogic.OnTriggerAutoLevelUp();
            }
        }

        /// <summary>
        /// Adds the picture path of the level-1 job skill for the player's job to path_set. Only
        /// this one path is added, and none when no template exists.
        /// </summary>
        public void AppendUsingTexture(HashSet<string> path_set)
        {
            if (m_createSkillLogic == null) return;

            JobSkillTemplate template = JobSkillData.Instance().GetJobSpellTemplate(MainPlayer.Instance().GetJob(), 1);
            if (template == null) return;
            path_set.Add(template.Picture);
        }

        public void SetRefreshRedPoint(bool refreshRedPoint)
        {
            m_refreshRedPoint = refreshRedPoint;
        }

        /// <summary>
        /// Rechecks tabs 0 to 5. Each check touches the dialog and the system button only when a
        /// status actually changed.
        /// </summary>
        public void RefreshShowRedPoint()
        {
            for (int i = 0; i < TAB_COUNT; i++)
            {
                CheckRedPointStatusChange(i);
            }
        }

        public bool GetShowRedPoint()
        {
            return m_showRedPoint;
        }

        /// <summary>
        /// Caches each tab's red point so the dialog is touched only on a change. The combined
        /// m_showRedPoint turns on as soon as one tab turns on, but turns off only once every tab
        /// reads false, and the system button is refreshed only when that combined value flips.
        /// Disabled tabs and the null configuration entry are skipped and keep their cached state.
        /// </summary>
        public void CheckRedPointStatusChange(int index)
        {
            if (!IsTabEnable(index))
                return;

            if (_spellCores[index] == null)
                return;

            bool curStatus = _spellCores[index].IsShowRedPoint();
            if (curStatus == m_redPointStatus[index])
            {
                return;
            }

            m_redPointStatus[index] = curStatus;
            // The tab icon changes only while the dialog is open; otherwise _onOpenSpellDialog
            // pushes the cached states at the next open.
            if (_isSpellDialogOpened())
            {
                m_spellDialog.ShowRedPoint(index, m_redPointStatus[index]);
            }

            if (m_showRedPoint == curStatus)
            {
                return;
            }

            if (curStatus)
            {
                m_showRedPoint = curStatus;
                SystemButtonLogic.Instance().UpdateOneSystemButton(SPELL_BUTTON);
            }
            else
            {
                // A tab has just turned off, so any other tab that is still on keeps the combined
                // red point lit.
                for (int i = 0; i < TAB_COUNT; ++i)
                {
                    if (m_redPointStatus[i])
                    {
                        return;
                    }
                }

                m_showRedPoint = false;
                SystemButtonLogic.Instance().UpdateOneSystemButton(SPELL_BUTTON);
            }
        }

        /// <summary>
        /// slotIndex is the UI slot 1 to 4, since slot 0 is the normal attack. The config index is
        /// slotIndex - 1, and the server slot ID is that index plus the mode's base; in martial
        /// mode UI slot 2 gives config index 1 and slot ID 4. The checks run in order: alive, slot
        /// unlocked, a skill selected, not in combat.
        /// </summary>
        public void OnSkillSlotClicked(int slotIndex)
        {
            // 判断角色是否有资格请求
            if (MainPlayer.Instance().IsDead())
            {
                Log.Info("角色已死亡，不能配置");
                return;
            }

            int tmpIndex = slotIndex - 1;
            ushort slotIDBase = m_bMartialStatus ? MARTIAL_SLOT_BASE : AID_SLOT_BASE;
            ushort lockSlotIndex = (ushort)(tmpIndex + slotIDBase);

            // 判断当前状态下是否可装备
            if (!ShortCutManager.Instance().IsUnLockSkillSlot(lockSlotIndex))
            {
                Log.Info("技能槽是锁住状态");
                return;
            }

            // 获取心法技能列表选中的技能
            object selInfo = m_skillPage.GetSelectSkillUserData();
            // A missing selection, or a skill that is no longer learned, ends the call with an
            // error log.
            SkillInstEx selSkillInst = GetLearnSkillInst(selInfo);

            if (selSkillInst == null)
            {
                Log.Error("没有选中技能实例");
                return;
            }

            // 战斗状态不能跟换技能
            if (MainPlayer.Instance().IsCombat() || MainPlayer.Instance().IsPKCombat())
            {
                SystemInfoManager.Instance().ShowSystemInfo(22);
                return;
            }

            int selIndex;
            ushort curID;

            // index其实是ID的偏移，所以要特殊处理
            if (m_bMartialStatus)
            {
                // 获取武技当前技能ID
                curID = ShortCutManager.Instance().GetMainSkillID(tmpIndex, false);
                // 神功技能index
                selIndex = ShortCutManager.Instance().GetMainSkillIndex(selSkillInst.id, false);
            }
            else
            {
                // 获取附技当前技能ID
                curID = ShortCutManager.Instance().GetAidSkillID(tmpIndex, false);
                // 神功技能index
                selIndex = ShortCutManager.Instance().GetAidSkillIndex(selSkillInst.id, false);
            }

            // 判断如果选择的是正在装备的技能，直接返回
            if (curID == selSkillInst.id)
            {
                return;
            }

            // A skill may sit in only one slot per mode. If it is already configured elsewhere,
            // that slot is emptied first by assigning ID 0, and only then is the skill placed
            // here.
            if (selIndex >= 0) // 已装备过该技能
            {
                // 解除装备
                MartialArtLogic.Instance().ChangeSkillConfig((ushort)(slotIDBase + selIndex), 0);
            }

            // 设置技能和index的映射
            MartialArtLogic.Instance().ChangeSkillConfig((ushort)(slotIDBase + tmpIndex), selSkillInst.id);

            // 刷新被替换下来的技能
            if (curID != 0)
            {
                // The displaced skill's list row is redrawn so that its configured flag shows it
                // has left the slot.
                SkillInstEx curSkillInst = SkillInstManager.Instance().GetLearnSkillInstByID(curID, false);
                if (curSkillInst != null)
                {
                    _addSkillConfigItem(curSkillInst);
                }
            }
        }

        // 更新技能配置
        private void _updateSkillConfigPage()
        {
            // Redraws the list first, then the slots, then the switch button. The list and slot
            // steps return early when the page is hidden, while the switch button only needs
            // m_skillPage.
            _updateSkillConfigList();
            _updateSkillConfigSlots();

            UpdateConfigSwitchButton();
        }

        // 更新技能配置技能列表
        private void _updateSkillConfigList()
        {
            // Rebuilds the configuration list from scratch: every learned active or special skill
            // is appended in the learn dictionary's order, and then the first row is selected.
            if (!_isSpellDialogOpened() || !m_skillPage.isVisible) return;

            m_skillPage.RemoveAllSkill();

            // 技能配置界面展示所有已经领悟的主动技能，包含武技&附技
            Dictionary<ushort, SkillInstEx> allSkills = SkillInstManager.Instance().GetLearnData();
            foreach (KeyValuePair<ushort, SkillInstEx> keyValue in allSkills)
            {
                SkillInstEx skillInstEx = keyValue.Value;

                if (skillInstEx == null)
                {
                    continue;
                }

                if (!skillInstEx.skillTemplate.IsActive() && !skillInstEx.skillTemplate.IsSpecial())
                {
                    continue;
                }

                // 添加技能
                _addSkillConfigItem(skillInstEx, false);
            }

            m_skillPage.SetSelectIndexOfSkillList(0);
        }

        // 添加或更新技能配置列表中的技能
        private void _addSkillConfigItem(SkillInstEx instEx, bool update = true)
        {
            // With update true the existing row is replaced; otherwise a new row is appended.
            // Skills without a spell template, or whose spell has SpellType 4, never appear.
            // configFlag tells whether the skill sits in a slot of the current mode.
            if (instEx == null)
            {
                return;
            }

            SkillTemplate skillTemplate = instEx.skillTemplate;
            if (skillTemplate.spellTemplate == null)
            {
                Log.Info("Spell Template Is Null " + skillTemplate.SkillTemplateID);
                return;
            }

            if (skillTemplate.spellTemplate.SpellType == 4)
            {
                return;
            }

            SkillConfigItemData itemData = SimplePool<SkillConfigItemData>.FromPool();
            itemData.skillTemplateID = instEx.id;
            itemData.skillIcon = skillTemplate.Icon;
            itemData.configFlag = _isStudiedSkill(instEx);
            itemData.skillName = skillTemplate.Name;
            itemData.skillLevel = string.Format(GlobalStringData.LEVEL_FORMAT, skillTemplate.SkillLevel);
            itemData.spellName = (skillTemplate.spellTemplate == null) ? string.Empty : skillTemplate.spellTemplate.Name;

            if (update)
            {
                m_skillPage.UpdateSkill(itemData);
            }
            else
            {
                m_skillPage.AddSkill(itemData);
            }
        }

        // 更新技能配置槽信息
        private void _updateSkillConfigSlots()
        {
            // UI slot 0 shows the first normal attack. Slots 1 to 4 read config index i - 1 of the
            // current mode and show the empty-slot icon when nothing is configured there. Locked
            // slots show the lock icon and the unlock level from CONFIG_SKILL_UNLOCK_LEVEL[i - 1],
            // which is never read at index -1 because slot 0 is never locked.
            if (!_isSpellDialogOpened() || !m_skillPage.isVisible) return;

            // 5个槽位
            for (int i = 0; i < SKILL_SLOT_COUNT; i++)
            {
                string skillIcon = string.Empty;
                string slotName = string.Empty;

                // 判断槽位是否锁住的状态
                bool isLocked = IsSlotLockd(i);

                // 槽位锁住状态时
                if (isLocked)
                {
                    skillIcon = GlobalStringData.LOCK_SKILL_CONFIG;
                    slotName = string.Format(GlobalStringData.SKILL_UNLOCK_INFO, (int)GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL[i - 1]);
                }
                else // 槽位没有锁
                {
                    SkillInstEx skillInstEx;

                    // 获取一般攻击
                    if (i == 0)
                    {
                        skillInstEx = SkillInstManager.Instance().GetNormalAttackByIndex(0);
                    }
                    // 获取配置技能
                    else
                    {
                        ushort skillID;
                        if (m_bMartialStatus)
                        {
                            skillID = ShortCutManager.Instance().GetMainSkillID(i - 1, false);
                        }
                        else
                        {
                            skillID = ShortCutManager.Instance().GetAidSkillID(i - 1, false);
                        }

                        skillInstEx = SkillInstManager.Instance().GetLearnSkillInstByID(skillID, false);
                    }

                    skillIcon = (skillInstEx == null) ? GlobalStringData.EMPTY_SKILL_CONFIG : skillInstEx.skillTemplate.Icon;
                }

                m_skillPage.SetSkillSlotInfo(i, isLocked, skillIcon, slotName);
            }
        }

        // 更新技能配置切换按钮
        private void UpdateConfigSwitchButton()
        {
            // The martial/aid switch appears once the player's level reaches
            // MARTIAL_SWITCH_OPEN_LEVEL.
            if (m_skillPage == null)
            {
                return;
            }

            bool visible = MainPlayer.Instance().GetLevel() >= GlobalValueData.MARTIAL_SWITCH_OPEN_LEVEL;
            m_skillPage.SetSwitchButtonVisible(visible);
        }

        // 技能槽位更新
        public void OnSkillSlotInfoChange(ushort lockSlotIndex, SkillInstEx instEx)
        {
            // lockSlotIndex is a server slot ID. Subtracting the mode's base gives config index 0
            // to 3, which becomes UI slot 1 to 4, and IDs of the other mode fall outside that
            // range and are ignored: in aid mode ID 9 gives UI slot 3, while in martial mode 9 - 3
            // = 6 is rejected. The new skill's list row is redrawn as well; a null instEx leaves
            // the slot empty and skips that redraw.
            if (!_isSpellDialogOpened() || !m_skillPage.isVisible) return;

            // 先判断是不是陷入的武技技能
            ushort slotIDBase = m_bMartialStatus ? MARTIAL_SLOT_BASE : AID_SLOT_BASE;

            // 过滤
            int tmpIndex = lockSlotIndex - slotIDBase;
            if (tmpIndex < 0 || tmpIndex >= (SKILL_SLOT_COUNT - 1)) return;

            tmpIndex += 1;

            string skillIcon = string.Empty;
            string slotName = string.Empty;

            bool isLocked = IsSlotLockd(tmpIndex);

            if (isLocked)
            {
                skillIcon = GlobalStringData.LOCK_SKILL_CONFIG;
                slotName = string.Format(GlobalStringData.SKILL_UNLOCK_INFO, (int)GlobalValueData.CONFIG_SKILL_UNLOCK_LEVEL[tmpIndex - 1]);
            }
            else
            {
                skillIcon = (instEx == null) ? GlobalStringData.EMPTY_SKILL_CONFIG : instEx.skillTemplate.Icon;
            }

            m_skillPage.SetSkillSlotInfo(tmpIndex, isLocked, skillIcon, slotName);
            _addSkillConfigItem(instEx, true);
        }

        // 技能配置界面是否显示
        private bool _isSkillConfigPageVisiable()
        {
            if (m_spellDialog == null || !m_spellDialog.IsShow())
            {
                return false;
            }

            return m_skillPage.isVisible;
        }

        // 刷新时设置技能状态
        private bool _isStudiedSkill(SkillInstEx instEx)
        {
            // A skill counts as configured when the current mode's shortcut lookup returns any
            // index other than -1.
            if (instEx == null || instEx.skillTemplate == null)
            {
                return false;
            }

            int index = -1;

            if (m_bMartialStatus)
            {
                index = ShortCutManager.Instance().GetMainSkillIndex(instEx.id, false);
            }
            else
            {
                index = ShortCutManager.Instance().GetAidSkillIndex(instEx.id, false);
            }

            if (index != -1)
            {
                return true;
            }

            return false;
        }

        // 判断某个槽是否锁住
        private bool IsSlotLockd(int slotIndex)
        {
            // UI slot 0, the normal attack, is never locked. Slot n maps to server slot ID n - 1
            // plus the mode's base, so aid slot 1 is ID 7.
            if (slotIndex == 0) return false;

            // 最终索引
            ushort slotIDBase = m_bMartialStatus ? MARTIAL_SLOT_BASE : AID_SLOT_BASE;
            ushort lockSlotIndex = (ushort)(slotIndex - 1 + slotIDBase);
            return !ShortCutManager.Instance().IsUnLockSkillSlot(lockSlotIndex);
        }

        // 点击切换按钮
        public void OnTriggerConfigSwitchButton()
        {
            // Flipping the mode changes the base used by every slot lookup, so the whole page is
            // rebuilt, including the configured flags in the list.
            m_bMartialStatus = !m_bMartialStatus;
            _updateSkillConfigPage();
        }

        // 获取技能信息
        private SkillInstEx GetLearnSkillInst(object skillId)
        {
            // The selected row's user data is converted with Convert.ToUInt16 and looked up as a
            // learned skill ID.
            if (skillId == null)
            {
                return null;
            }

            return SkillInstManager.Instance().GetLearnSkillInstByID(Convert.ToUInt16(skillId), false);
        }

        // 更新技能详情数据
        private void _updateSpellDetailPage()
        {
            // Clears the page, rebuilds m_allSkills for the chosen spell, adds one row per entry
            // and selects the first. An empty list leaves the page cleared and the cost panel
            // undrawn.
            if (!_isSpellDialogOpened() || !m_detailPage.isVisible)
                return;

            m_detailPage.Clear();

            if (m_spellTemplate == null)
            {
                return;
            }

            m_detailPage.SetSpellName(m_spellTemplate.Name);
            _getSuitableSkills(m_allSkills, m_spellTemplate);
            int size = m_allSkills.Count;

            if (size <= 0)
            {
                return;
            }

            // 更新技能item
            for (int i = 0; i < size; i++)
            {
                _updateSpellDetailItem(i, true);
            }

            m_curDetailIndex = 0;
            m_detailPage.SetSelectIndex(m_curDetailIndex);
            _updateSpellSkillConditionText(m_allSkills[m_curDetailIndex]);
        }

        // 背包一旦有更新就会检测心法界面技能需求材料是否足够了,从而刷新列表
        public void OnBagChange()
        {
            // Runs whenever the detail page is bound, even if it is hidden; the detail rows are
            // rebuilt only while it is visible, because _updateSpellDetailItem checks that.
            // Afterwards every spell list page is removed and appended again, since list red
            // points depend on the books held in the bag.
            if (null == m_detailPage)
                return;
            m_detailPage.RemoveAllSkillInfoItem();
            // i holds the count and j the position. Every row is appended because all rows were
            // just removed.
            for (int i = m_allSkills.Count, j = 0; j < i; j++)
            {
                _updateSpellDetailItem(j, true);
            }


            if (m_allSkills.Count > 0)
            {
                // m_curDetailIndex is kept, so the cost panel stays on the current selection.
                _updateSpellSkillConditionText(m_allSkills[m_curDetailIndex]);
            }

            m_profilePage.RemoveAllSpellPageItem();
            // Rounded-up page count: 9 spells give (9 + 3) / 4 = 3 pages.
            m_maxPageNum = (m_allSpells.Count + SPELL_COUNT_OF_PAGE - 1) / SPELL_COUNT_OF_PAGE;

            for (int i = 1; i <= m_maxPageNum; ++i)
            {
                _updateSpellPageItem(i, false);
            }
        }

        // 添加技能详情item
        private void _updateSpellDetailItem(int index, bool bAdd = false)
        {
            // index is the position in m_allSkills and, when updating, also the row index passed
            // to the page. The row's red point shows when the skill can be raised, either by a bag
            // book or by a normal level-up.
            if (!_isSpellDetailPageVisiable())
            {
                return;
            }

            if (index < 0 || index >= m_allSkills.Count) return;

            SkillTemplate skillTemplate = m_allSkills[index];

            if (skillTemplate == null) return;

            // 该类心法的技能只有学习之后才会显示
            if (m_spellTemplate.SpellType == 6 &&
                !SkillInstManager.Instance().HasLearnSkill(skillTemplate.SkillTemplateID))
            {
                return;
            }

            SkillItemData itemData = SimplePool<SkillItemData>.FromPool();
            itemData.id = skillTemplate.SkillTemplateBase;
            itemData.skillName = skillTemplate.Name;
            itemData.skillIcon = skillTemplate.Icon;
            itemData.showRedPoint = _isCanUpgradeSkill(skillTemplate);

            if (bAdd)
            {
                m_detailPage.AddSkillInfoItem(itemData);
            }
            else
            {
                m_detailPage.UpdateSkillInfoItem(index, itemData);
            }
        }

        // 更新消耗描述
        private void _updateSpellSkillConditionText(SkillTemplate skillTemplate)
        {
            // Shows the selected skill's current state. The entry is swapped for the learned
            // template of the same skill line. The creator name appears only for created skills
            // and only when the system parameter allows it. The main info and the next-level costs
            // appear only once the skill is learned.
            if (skillTemplate == null) return;
            
            SkillInstEx learnSkillInst = SkillInstManager.Instance().GetLearnSkillInst(skillTemplate.SkillTemplateBase, false);
            if (learnSkillInst != null)
            {
                skillTemplate = learnSkillInst.skillTemplate;
            }

            m_detailPage.SetCreatorName(string.Empty);

            CreateSkillInst createSkillInst = CreateSkillManager.Instance().GetCreateSkillInst(skillTemplate.SkillTemplateBase);
            if (createSkillInst != null && SystemParamLogic.Instance().IsShowSpellCreater())
            {
                SkillCreator creator = createSkillInst.GetFirstCreator();
                if (creator != null)
                {
                    m_detailPage.SetCreatorName(creator.roleName);
                }
            }

            if (!SkillInstManager.Instance().HasLearnSkill(skillTemplate.SkillTemplateID))
            {
                m_detailPage.SetSkillMainInfoVisible(false);
            }
            else
            {
                m_detailPage.SetSkillMainInfoVisible(true);

                m_detailPage.SetSkillLevel(string.Format(GlobalStringData.FEW_LEVEL, skillTemplate.SkillLevel));
                // CD is stored in milliseconds, and integer division drops the fraction, so 4500
                // shows as 4 seconds.
                m_detailPage.SetSkillCD(string.Format(GlobalStringData.FEW_SECOND, (skillTemplate.CD / 1000)));
                // SkillType starts at 1, hence the - 1 when indexing SKILL_TYPE.
                m_detailPage.SetSkillType(GlobalStringData.SKILL_TYPE[skillTemplate.SkillType - 1]);
                m_detailPage.SetSkillInfo(skillTemplate.Introduction);
                m_detailPage.SetSKillHurt(skillTemplate.Summary);

                _updateSpellSkillConditionText(skillTemplate.NextSkillID);
            }
        }

        // 更新领悟消耗
        private void _updateSpellSkillConditionText(ushort skillid)
        {
            // skillid is the next level's template, and 0 means the skill is at its last level,
            // which hides the cost panel. A shortfall is drawn in the warning colour when the
            // level is below RequiredLevel, money below UnderstandMoney, public spell experience
            // below the cost, or held items below UnderstandItemCount.
            if (skillid == 0)
            {
                m_detailPage.SetNextSkillInfoVisible(false);
            }
            else
            {
                m_detailPage.SetNextSkillInfoVisible(true);

                SkillTemplate skillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skillid);
                if (skillTemplate != null)
                {
                    string levelText = TextParser.GetLevelText(skillTemplate.RequiredLevel);

                    if (MainPlayer.Instance().GetLevel() < skillTemplate.RequiredLevel)
                    {
                        levelText = GlobalStringData.FormatColorText(levelText, GlobalStringData.CONSUME_LESS_COLOR);
                    }

                    m_detailPage.SetUpLevel(levelText);

                    uint exp1 = (uint)skillTemplate.UnderstandPublicSpellExp;
                    string expText1 = exp1.ToString();

                    if (exp1 < (uint)skillTemplate.UnderstandPublicSpellExp)
                    {
                        expText1 = GlobalStringData.FormatColorText(expText1, GlobalStringData.COLOR_RED);
                    }

                    expText1 = string.Format(GlobalStringData.TWO_VALUE_FORMAT, expText1, skillTemplate.UnderstandPublicSpellExp);
                    m_detailPage.SetSkillSpellExp(expText1);

                    string moneyText = skillTemplate.UnderstandMoney.ToString();
                    if (MainPlayer.Instance().GetMoney() < skillTemplate.UnderstandMoney)
                    {
                        moneyText = GlobalStringData.FormatColorText(moneyText, GlobalStringData.CONSUME_LESS_COLOR);
                    }
                    m_detailPage.SetSkillMoney(moneyText);

                    string expText2 = SpellInstManager.Instance().GetPublicSpellExp().ToString();
                    if (SpellInstManager.Instance().GetPublicSpellExp() < skillTemplate.UnderstandPublicSpellExp)
                    {
                        expText2 = GlobalStringData.FormatColorText(expText2, GlobalStringData.COLOR_RED);
                    }

                    expText2 = string.Format(GlobalStringData.TWO_VALUE_FORMAT, expText2, skillTemplate.UnderstandPublicSpellExp);
                    m_detailPage.SetSpellExpConsume(expText2);

                    // An item cost ID of 0 means no item is needed, and the item panel is not
                    // updated. An unknown item template ends the method.
                    if (skillTemplate.UnderstandItemID != 0)
                    {
                        var itemTemplate = ItemTemplateData.Instance().GetItemTemplate(skillTemplate.UnderstandItemID);
                        if (itemTemplate == null)
                        {
                            return;
                        }

                        string frameIcon = GlobalStringData.ITEM_QUALITY_SPRITE[(int)itemTemplate.Quality];
                        string uniFx = GlobalStringData.ITEM_QUALITY_FX[(int)itemTemplate.Quality];

                        UIAtlas atlas = UIAssets.GetItemAtlas(itemTemplate);

                        int count = BagManager.Instance().GetItemCountByTemplateID(skillTemplate.UnderstandItemID);

                        string fewCount = string.Format("{0}", BagManager.Instance().GetItemCountByTemplateID(skillTemplate.UnderstandItemID));

                        if (count < skillTemplate.UnderstandItemCount)
                        {
                            fewCount = GlobalStringData.FormatColorText(fewCount, GlobalStringData.COLOR_RED);
                        }

                        fewCount = string.Format(GlobalStringData.TWO_VALUE_FORMAT, fewCount, skillTemplate.UnderstandItemCount);
                        m_detailPage.UpdateConsumeItem(skillTemplate.UnderstandItemID, atlas, itemTemplate.Icon, fewCount, frameIcon, uniFx);
                    }
                }
            }
        }

        // 获取符合精炼等级的技能列表
        private void _getSuitableSkills(List<SkillTemplate> skillTemplates, SpellTemplate template)
        {
            // Produces one entry per skill line of the spell, skipping normal attacks. A learned
            // line contributes its learned level's template, and an unlearned line its level-1
            // template. The several level templates of one learned line all resolve to the same
            // learned template, which the IndexOf check adds only once.
            skillTemplates.Clear();

            if (template == null)
            {
                return;
            }

            List<SkillTemplate> allSkills = template.GetAllSkill();

            foreach (SkillTemplate skillTemplate in allSkills)
            {
                if (skillTemplate == null)
                {
                    continue;
                }

                if (skillTemplate.IsNormalAttack())
                    continue;
                
                SkillInstEx learnSkillInst = SkillInstManager.Instance().GetLearnSkillInst(skillTemplate.SkillTemplateBase, false);
                if (learnSkillInst == null)
                {
                    if (skillTemplate.SkillLevel == 1)
                    {
                        skillTemplates.Add(skillTemplate);
                    }
                }
                else
                {
                    if (skillTemplates.IndexOf(learnSkillInst.skillTemplate) == -1)
                    {
                        skillTemplates.Add(learnSkillInst.skillTemplate);
                    }
                }
            }
        }

        // 技能能否升级
        private bool _isCanUpgradeSkill(SkillTemplate skillTemplate)
        {
            // A learned skill can be raised in two ways: by a usable skill book in the bag whose
            // CommonField1 names a higher level of the same line, or by meeting the next level's
            // requirements. The second check runs with no auto-buy and no tips.
            if (skillTemplate == null)
            {
                return false;
            }

            if (!SkillInstManager.Instance().HasLearnSkill(skillTemplate.SkillTemplateID))
            {
                return false;
            }

            m_itemInsts.Clear();
            // Only skill books are searched here, whereas GetItemInstOfSpell also collects spell
            // books.
            BagManager.Instance().GetItemInstByClass(m_itemInsts, (ushort)AppNetPackType.RBT_SKILL_BOOK, (ushort)SkillBook.SkillBoosSkillBook);

            foreach (var itemInst in m_itemInsts)
            {
                if (itemInst == null)
                {
                    continue;
                }

                // Books count only when CantUseItem() returns 0, the same test that
                // _updateDirtyItem applies.
                if (itemInst.CantUseItem() == 0)
                {
                    if (itemInst.itemTemplate != null && itemInst.itemTemplate.CommonField1 != 0)
                    {
                        SkillTemplate tSkillTemplate = SkillTemplateData.Instance()
                            .GetSkillTemplate((ushort)itemInst.itemTemplate.CommonField1);

                        if (tSkillTemplate != null &&
                            tSkillTemplate.SkillTemplateBase == skillTemplate.SkillTemplateBase &&
                            tSkillTemplate.SkillLevel > skillTemplate.SkillLevel)
                        {
                            return true;
                        }
                    }
                }
            }

            m_itemInsts.Clear();

            if (!_isCanLevelUp(skillTemplate, false, false))
            {
                return false;
            }

            return true;
        }

        // 技能树页面是否已经显示
        private bool _isSkillTreePageVisiable()
        {
            // The tree page counts as visible whenever the dialog is shown and the current type is
            // the skill tree.
            if (m_skillTreeLogic == null || !m_spellDialog.IsShow())
                return false;
            return m_curType == TYPE_SKILL_TREE;
        }

        // 技能详情页面是否已经显示
        private bool _isSpellDetailPageVisiable()
        {
            if (m_spellDialog == null || !m_spellDialog.IsShow())
            {
                return false;
            }

            return m_detailPage.isVisible;
        }

        /// <summary>
        /// Replaces the entry for the same skill line with the new level's template, keeps its
        /// position, and redraws that row. The cost panel is redrawn only when it is the selected
        /// row. Skills of other spells are ignored.
        /// </summary>
        private void _onLearnSkillLevelUpdate(SkillInstEx skillInstEx)
        {
            if (!_isSpellDetailPageVisiable())
            {
                return;
            }

            if (skillInstEx == null)
            {
                return;
            }

            SkillTemplate skillTemplate = skillInstEx.skillTemplate;

            if (m_spellTemplate != null && m_spellTemplate.SpellTemplateID == skillTemplate.RequiredSpell)
            {
                for (int i = 0; i < m_allSkills.Count; i++)
                {
                    SkillTemplate template = m_allSkills[i];
                    if (template == null)
                    {
                        continue;
                    }

                    if (template.SkillTemplateBase == skillTemplate.SkillTemplateBase)
                    {
                        m_allSkills[i] = skillTemplate;
                        _updateSpellDetailItem(i);

                        if (i == m_curDetailIndex)
                        {
                            _updateSpellSkillConditionText(skillTemplate);
                        }
                        break;
                    }
                }
            }
        }

        // 更新升级技能界面
        public void PlaySpellLevelUpFX()
        {
            if (_isSpellDetailPageVisiable())
            {
                m_detailPage.PlaySkillLevelUpFX();
            }
        }

        // 删除技能
        private void _removeSpellDetailSkillInfo(ushort templateid)
        {
            // Only removes the row from the page; m_allSkills keeps the entry. If the removed
            // entry was selected, the selection moves to index 0.
            if (m_spellTemplate != null)
            {
                for (int i = 0; i < m_allSkills.Count; ++i)
                {
                    SkillTemplate skillTemplate = m_allSkills[i];

                    if (skillTemplate == null)
                    {
                        continue;
                    }

                    if (skillTemplate.SkillTemplateID == templateid)
                    {
                        m_detailPage.RemoveSkillInfoItem(templateid);

                        if (m_curDetailIndex == i)
                        {
                            m_curDetailIndex = 0;
                            m_detailPage.SetSelectIndex(m_curDetailIndex);
                        }
                        break;
                    }
                }
            }
        }

        // 物品变化时，标记相关技能书或心法书对应的心法需要更新
        private void _updateDirtyItem(ushort templateID)
        {
            // Only usable books matter. For a skill book, CommonField2 names the spell and
            // CommonField1 the skill, so the spell is queued and matching detail rows are redrawn.
            // For a spell book, CommonField1 names the spell and CommonField2 a level, and the
            // spell is queued only when the player lacks the spell or holds it below that level.
            ItemTemplate itemTemplate = ItemTemplateData.Instance().GetItemTemplate(templateID);
            if (itemTemplate == null)
            {
                return;
            }

            if (itemTemplate.IsBook() && itemTemplate.CantUseItem() == 0)
            {
                if (itemTemplate.ItemSubclass == (ushort)SkillBook.SkillBoosSkillBook)
                {
                    _updateDirtySpell(itemTemplate.CommonField2);

                    for (int i = 0; i < m_allSkills.Count; i++)
                    {
                        SkillTemplate skill = m_allSkills[i];
                        if (skill == null)
                        {
                            continue;
                        }

                        if (skill.SkillTemplateID == (ushort)itemTemplate.CommonField1)
                        {
                            _updateSpellDetailItem(i);
                        }
                    }
                    return;
                }

                if (itemTemplate.ItemSubclass == (ushort)SkillBook.SpellBookSkillBook)
                {
                    SpellInstEx spellInstEx = SpellInstManager.Instance().GetSpellInst((ushort)itemTemplate.CommonField1, false);
                    if (spellInstEx != null && spellInstEx.level >= itemTemplate.CommonField2)
                    {
                        return;
                    }

                    _updateDirtySpell((ushort)itemTemplate.CommonField1);
                }
            }
        }

        // 点击技能升级按钮
        public void OnTriggerSkillLevelUp()
        {
            // Sends a normal understand request for the selected detail skill once _isCanLevelUp
            // passes. A failing check instead shows its tip or starts an auto-buy.
            if (!_isSpellDialogOpened()) return;
            if (!_isSpellDetailPageVisiable()) return;

            SkillTemplate skillTemplate = _getSelectedSkillTemplate();
            if (skillTemplate == null)
            {
                return;
            }

            if (!_isCanLevelUp(skillTemplate))
            {
                return;
            }

            RequestUnderstandSkill(skillTemplate.SkillTemplateID, false);
        }

        // 获取当前选中的技能
        private SkillTemplate _getSelectedSkillTemplate()
        {
            // Returns null when the selection lies outside the current list, for example while the
            // list is empty.
            if (m_curDetailIndex < 0 || m_curDetailIndex >= m_allSkills.Count)
            {
                return null;
            }
            return m_allSkills[m_curDetailIndex];
        }

        // 判断技能是否可以升级
        private bool _isCanLevelUp(SkillTemplate skillTemplate, bool bAutoBuy = true, bool bShowTip = true)
        {
            // Checks in order that a next level exists, that it is not learned yet (tip 41), the
            // player level (tip 48), money, spell experience, and finally items (tip 52). The
            // first failure returns false. When bAutoBuy is set, a money or spell experience
            // shortfall starts an auto-buy of the missing amount, so a cost of 500 with 320 owned
            // buys 180, and SkillLevelUpAutoBuy retries the level-up afterwards.
            if (skillTemplate == null)
            {
                return false;
            }

            // 本身技能
            if (skillTemplate.NextSkillID == 0)
            {
                return false;
            }

            // 下一级技能
            SkillTemplate nextSkillTemplate = SkillTemplateData.Instance().GetSkillTemplate(skillTemplate.NextSkillID);
            if (nextSkillTemplate == null)
            {
                return false;
            }

            if (SkillInstManager.Instance().HasLearnSkill(nextSkillTemplate))
            {
                if (bShowTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(41);
                }

                return false;
            }

            // 等级不足
            if (MainPlayer.Instance().GetLevel() < nextSkillTemplate.RequiredLevel)
            {
                if (bShowTip)
                {
                    // "您等级不够不能提升"
                    SystemInfoManager.Instance().ShowSystemInfo(48);
                }
                return false;
            }

            // 铜钱不足
            if (nextSkillTemplate.UnderstandMoney > (long)MainPlayer.Instance().GetTotalMoney())
            {
                if (bAutoBuy)
                {
                    int moneyAddCount = (int)(nextSkillTemplate.UnderstandMoney - (long)(ulong)MainPlayer.Instance().GetTotalMoney());
                    AutoBuyLogic.Instance().AutoBuyMoney(moneyAddCount, m_levelUpAutoBuy);
                }

                return false;
            }

            // 心法经验不足
            if (nextSkillTemplate.UnderstandPublicSpellExp > SpellInstManager.Instance().GetPublicSpellExp())
            {
                if (bAutoBuy)
                {
                    int paramAddCount = (int)(nextSkillTemplate.UnderstandPublicSpellExp -
                                                               SpellInstManager.Instance().GetPublicSpellExp());

                    AutoBuyLogic.Instance().AutoBuySpellExp(paramAddCount, m_levelUpAutoBuy);
                }

                return false;
            }

            // 所需材料不足
            if (BagManager.Instance().GetItemCountByTemplateID(nextSkillTemplate.UnderstandItemID, true, true) < nextSkillTemplate.UnderstandItemCount)
            {
                if (bShowTip)
                {
                    SystemInfoManager.Instance().ShowSystemInfo(52);
                }

                return false;
            }

            return true;
        }

        // 自动购买研习
        public void OnTriggerAutoRemake()
        {
            // The VIP privilege is checked first. If the silent level-up check fails, the normal
            // path runs instead so its tips and auto-buys apply; only a skill that already
            // qualifies is sent as an automatic request.
            if (!_isSpellDetailPageVisiable()) return;

            if (!_isVipStudyPrivilegeOpen())
            {
                SystemInfoManager.Instance().ShowSystemInfo(6807);
                return;
            }

            SkillTemplate skillTemplate = _getSelectedSkillTemplate();
            if (skillTemplate == null)
            {
                return;
            }

            if (!_isCanLevelUp(skillTemplate, false, false))
            {
                // 当前条件下先以此种方式升级
                OnTriggerSkillLevelUp();
                return;
            }

            _requestVipAutoStudy();
        }

        // 判断当前VIP等级是否有足够的特权
        private bool _isVipStudyPrivilegeOpen()
        {
            return VIPDataManager.Instance().HasPrivilege(TELNERIO.Common.VIPDef.VIPPrivilegeType.AUTO_SKILL_UNDERSTAND);
        }

        // 发送升级请求
        private void _requestVipAutoStudy()
        {
            SkillTemplate skillTemplate = _getSelectedSkillTemplate();
            if (skillTemplate == null)
            {
                return;
            }

            RequestUnderstandSkill(skillTemplate.SkillTemplateID, true);
        }

        // 增加心法经验值
        public void AddPublicSpellExp()
        {
            // With client pre-check on, a confirmation notice shows the experience gained at the
            // player's level and the price of the next purchase (used count + 1), and buying
            // continues from its callback. With pre-check off, the purchase is requested at once.
            if (DebugLogic.Instance().GetClientPreCheck())
            {
                int actionCount;
                int totalCount;
                int limitCount = RoleLimitManager.Instance().GetRoleLimitCount(BUY_SPELL_EXP_MAX_LIMIT,
                    BUY_SPELL_EXP_USED_LIMIT, out actionCount, out totalCount);

                int consumeValue = CommercialLogic.Instance().GetActionConsumeValue((ushort)ActionType.BUY_SPELL_EXP, actionCount + 1);
                bool wealthEnough = CommercialLogic.Instance().CheckActionConsume((ushort)ActionType.BUY_SPELL_EXP, actionCount + 1, false);
                ActionGainTemplate actionGainTemplate = ActionGainData.Instance().GetActionGain((ushort)ActionType.BUY_SPELL_EXP, MainPlayer.Instance().GetLevel());
                int addExp = actionGainTemplate == null ? 0 : actionGainTemplate.GainPublicSpellExp;
                SystemInfoArgs args = new SystemInfoArgs(2);
                args.SetValue(0, addExp);
                args.SetValue(1, consumeValue);
                ConsumeNoticeLogic.Instance().ShowConsumeNotice(ConsumeNoticeLogic.CONSUME_SPELL_EXP, wealthEnough, 20, args, _buySpellExpCallback);
                return;
            }

            _buySpellExpCallback();
        }

        private void _buySpellExpCallback()
        {
            _onBuySpellExp();
        }

        // 购买经验值
        private bool _onBuySpellExp()
        {
            // Prices and logs the purchase as number actionCount + 1 and then requests it. With
            // pre-check on, an unaffordable purchase returns false before anything is sent.
            int actionCount;
            int totalCount;
            int limitCount = RoleLimitManager.Instance().GetRoleLimitCount(BUY_SPELL_EXP_MAX_LIMIT,
                BUY_SPELL_EXP_USED_LIMIT, out actionCount, out totalCount);

            if (DebugLogic.Instance().GetClientPreCheck())
            {
                if (!CommercialLogic.Instance().CheckActionConsume((ushort)ActionType.BUY_SPELL_EXP, actionCount + 1, true))
                {
                    return false;
                }
            }
            CommercialLogic.Instance().LogActionEvent(Game.External.SMoneyActionID.BUY_SPELL_PUBLIC_EXP, (ushort)ActionType.BUY_SPELL_EXP, actionCount + 1);
            CommercialLogic.Instance().RequestBuyAction((ushort)ActionType.BUY_SPELL_EXP);
            return true;
        }

        // 自动购买心法，返回false表示当前无法购买（比如已达购买上限）
        public bool AutoBuySpellExp(int needExp, Callback endFunc)
        {
            // needExp is used as a count of purchases, not an amount: OnBuySpellExpSuccess
            // subtracts one per success and calls endFunc when it reaches 0. The method returns
            // false when no purchases are left (limitCount 0) or when a chain is already running;
            // in the second case the running chain is also cancelled.
            int actionCount;
            int totalCount;
            int limitCount = RoleLimitManager.Instance().GetRoleLimitCount(BUY_SPELL_EXP_MAX_LIMIT,
                BUY_SPELL_EXP_USED_LIMIT, out actionCount, out totalCount);
            // 超过购买上限
            if (limitCount == 0)
            {
                return false;
            }

            if (m_buySpellExpCount != 0)
            {
                m_buySpellExpCount = 0;
                m_buySpellExpEndFunc = null;
                Log.Error("SpellLogic.AutoBuySpellExp already auto buy");
                return false;
            }

            m_buySpellExpCount = needExp;
            m_buySpellExpEndFunc = endFunc;


            if (!_onBuySpellExp())
            {
                m_buySpellExpCount = 0;
                m_buySpellExpEndFunc = null;
            }
            return true;
        }

        // 点击购买经验值按钮
        public void OnTriggerBuySpellExp()
        {
            if (m_curDetailIndex < 0 || m_curDetailIndex >= m_allSkills.Count)
            {
                return;
            }

            AddPublicSpellExp();
        }
        
        // 购买经验值成功
        public void OnBuySpellExpSuccess()
        {
            // Continues the auto-buy chain by one purchase per success. A count of 3 sends the
            // second purchase after the first success and the third after the second, then calls
            // the end callback after the third success. A purchase that cannot be sent ends the
            // chain without calling the callback.
            if (m_buySpellExpCount > 0)
            {
                --m_buySpellExpCount;
                if (m_buySpellExpCount == 0)
                {
                    if (m_buySpellExpEndFunc != null)
                    {
                        m_buySpellExpEndFunc();
                    }
                }
                else if (!_onBuySpellExp())
                {
                    Log.Error("ExchangeConsumeCore.OnExchangeSuccess error");
                    m_buySpellExpCount = 0;
                    m_buySpellExpEndFunc = null;
                }
            }
        }

        // 是否有能力进行自动兑换，reqValue要兑换的数量
        // inOutResult当前已经能够进行兑换的数量，inOutNeedPrice当前兑换的数量需要花费的银两，返回true可以兑换
        // 如果返回true同时inOutResult小于reqValue，表示还需要购买，否则表示无需购买
        public bool CanAutoBuySpellExp(int reqValue, out int inOutResult, out int inOutNeedPrice)
        {
            // Simulates purchases up to the remaining limit, adding each one's price (purchase n
            // is priced at used count + n) and the level's fixed experience gain until the total
            // reaches reqValue. With 100 experience per purchase and reqValue 250, it returns true
            // after 3 purchases with the three prices summed. With only 2 purchases left, it
            // returns false.
            inOutResult = 0;
            inOutNeedPrice = 0;

            int actionCount;
            int totalCount;
            int limitCount = RoleLimitManager.Instance().GetRoleLimitCount(BUY_SPELL_EXP_MAX_LIMIT,
                BUY_SPELL_EXP_USED_LIMIT, out actionCount, out totalCount);
            // 超过限制，提示银两不足
            if (limitCount == 0)
            {
                return false;
            }

            ActionGainTemplate actionGainTemplate = ActionGainData.Instance().GetActionGain((ushort)ActionType.BUY_SPELL_EXP, MainPlayer.Instance().GetLevel());
            int gainSpellExp = 0;
            while (limitCount > 0)
            {
                ++inOutResult;
                inOutNeedPrice += CommercialLogic.Instance().GetActionConsumeValue((ushort)ActionType.BUY_SPELL_EXP, actionCount + inOutResult);
                gainSpellExp += actionGainTemplate.GainPublicSpellExp;
                if (gainSpellExp >= reqValue)
                {
                    return true;
                }

                --limitCount;
            }
            return false;
        }

        // 心法详情界面index变化
        public void OnIndexChangeBySpellDetail(ushort signID)
        {
            // signID is a skill line's base ID. The selection moves to that line's entry, and the
            // cost panel shows the learned level's template when the line is learned.
            int index = -1;
            if (m_spellTemplate == null)
            {
                return;
            }
            index = GetSkillDetailIndex(signID);
            if (index == -1)
                return;
            m_curDetailIndex = index;
            SkillTemplate skillTemplate = m_allSkills[m_curDetailIndex];
            SkillInstEx learnSkillInst = SkillInstManager.Instance().GetLearnSkillInst(signID, false);
            if (learnSkillInst != null)
            {
                skillTemplate = learnSkillInst.skillTemplate;
            }

            _updateSpellSkillConditionText(skillTemplate);
        }

        // 查找skill索引
        private int GetSkillDetailIndex(ushort signId)
        {
            // Linear search by base ID; returns -1 when the spell has no such line.
            for (int i = 0; i < m_allSkills.Count; i++)
            {
                if (m_allSkills[i].SkillTemplateBase == signId)
                {
                    return i;
                }
            }

            return -1;
        }

        // 初始化可学习心法数据
        public void InitCanLearnSpellData()
        {
            // Rebuilds the visible-spell list from all spell templates. The list order also fixes
            // the page and position of every spell.
            m_allSpells.Clear();

            Dictionary<ushort, SpellTemplate> allSpellTemplate = SpellTemplateData.Instance().GetData();
            foreach (KeyValuePair<ushort, SpellTemplate> keyValue in allSpellTemplate)
            {
                SpellTemplate template = keyValue.Value;

                if (template == null)
                {
                    continue;
                }

                // 过滤
                if (!_isCanLearnSpell(template))
                {
                    continue;
                }

                m_allSpells.Add(template);
            }
        }

        // 是否能够学习该心法
        private bool _isCanLearnSpell(SpellTemplate template)
        {
            // A spell is visible when it is for any job (SpellJob 0) or for the player's job, and
            // the player has reached SpellViewLevel. A spell of SpellType 6 must also already be
            // held and must pass SpellInstManager.CanLearnSpell.
            if (template == null)
            {
                return false;
            }

            if (template.SpellJob == 0 || (template.SpellJob == MainPlayer.Instance().GetJob()))
            {
                if (MainPlayer.Instance().GetLevel() >= template.SpellViewLevel)
                {
                    if (template.SpellType == 6)
                    {
                        SpellInstEx spellInstEx = SpellInstManager.Instance().GetSpellInst(template.SpellTemplateID, false);

                        if (spellInstEx == null)
                        {
                            return false;
                        }

                        return SpellInstManager.Instance().CanLearnSpell(template);
                    }

                    return true;
                }
            }

            return false;
        }

        // 保存滚动数据,由新手指引触发
        public void SetScrollItem(bool bSet, SpellTemplate scrollItem)
        {
            // Consumed by the next full page rebuild, which scrolls to the page holding
            // scrollItem.
            m_setScrollItem = bSet;
            m_scrollItem = scrollItem;
        }

        // 判断技能界面是否显示
        public bool IsShowProfilePage()
        {
            if (m_spellDialog == null || !m_spellDialog.IsShow())
            {
                return false;
            }

            return m_profilePage.isVisible;
        }

        // 更新心法界面数据
        private void _updateSpellPageDatas()
        {
            // The first call after m_updateSpellPage is cleared does a full rebuild: pending dirty
            // IDs are discarded, all pages are added again and the slider is set to the current
            // page. Later calls only redraw dirty pages. A pending scroll request moves the list
            // to the page holding m_scrollItem and is then dropped.
            if (!IsShowProfilePage())
            {
                return;
            }

            if (m_updateSpellPage)
            {
                if (m_dirtySpellIDs.Count > 0)
                {
                    CheckSpellCountChange();
                }

                m_profilePage.SetPageValue(_getPageOffset(m_curPageNum));
            }
            else
            {
                m_updateSpellPage = true;
                m_dirtySpellIDs.Clear();
                m_profilePage.RemoveAllSpellPageItem();
                // (n + 3) / 4 rounds up, so 8 spells make 2 pages and 9 make 3.
                m_maxPageNum = (m_allSpells.Count + SPELL_COUNT_OF_PAGE - 1) / SPELL_COUNT_OF_PAGE;

                for (int i = 0; i < m_maxPageNum; ++i)
                {
                    _updateSpellPageItem(i + 1, false);
                }

                m_profilePage.SetPageValue(_getPageOffset(m_curPageNum));

                if (m_setScrollItem)
                {
                    if (m_scrollItem == null)
                    {
                        return;
                    }

                    // _getIndex returns a 1-based page, so index - 1 is the page position passed
                    // to ScrollToItem.
                    int index = _getIndex(m_scrollItem);

                    if (index == 0)
                    {
                        return;
                    }

                    // 滚动到数据所在界面
                    m_profilePage.ScrollToItem(index - 1);
                    m_setScrollItem = false;
                }
            }
        }

        // 获得需要滚动的索引
        private int _getIndex(SpellTemplate scrollItem)
        {
            // Returns the 1-based page that holds scrollItem, or -1 when it is absent. List index
            // 5 gives (5 + 4) / 4 = 2.
            if (scrollItem == null)
            {
                return -1;
            }

            for (int i = 0; i < m_allSpells.Count; i++)
            {
                if (scrollItem == m_allSpells[i])
                {
                    return (i + SPELL_COUNT_OF_PAGE) / SPELL_COUNT_OF_PAGE;
                }
            }

            return -1;
        }

        // 刷新有变化的心法所在的页
        private void CheckSpellCountChange()
        {
            // Runs only while the list page is shown and fully built; otherwise the dirty IDs stay
            // queued. A page that holds several dirty spells is redrawn only once. Spells not in
            // the visible list (page 0) are dropped.
            if (!_isSpellDialogOpened())
            {
                return;
            }

            if (!m_profilePage.isVisible)
            {
                return;
            }

            if (!m_updateSpellPage)
            {
                return;
            }

            m_pagesToUpdate.Clear();
            for (int i = 0; i < m_dirtySpellIDs.Count; i++)
            {
                ushort templateID = m_dirtySpellIDs[i];
                int page = _checkPageNum(templateID);
                m_pagesToUpdate[page] = page > 0;
            }

            foreach (int page in m_pagesToUpdate.Keys)
            {
                if (m_pagesToUpdate[page])
                {
                    _updateSpellPageItem(page, true);
                }
            }

            m_dirtySpellIDs.Clear();
        }

        /// <summary>
        /// The spell tab's red point is true as soon as any visible spell can be raised by a spell
        /// book or has a skill that can be upgraded.
        /// </summary>
        public override bool IsShowRedPoint()
        {
            foreach (SpellTemplate spellTemplate in m_allSpells)
            {
                SpellInstEx spellInstEx = SpellInstManager.Instance().GetSpellInst(spellTemplate.SpellTemplateID, false);

                if (_updateShowRedPoint(spellInstEx))
                {
                    return true;
                }
            }

            return false;
        }

        // 更新心法数据
        private void _updateSpellPageItem(int page, bool updateOne = true)
        {
            // Builds one pooled page of up to four entries and either appends it or replaces
            // position page - 1 in the page list. Spells of SpellType 1 are skipped, which leaves
            // that page with fewer entries. Held spells show the studied icon without a mask and
            // get a red point; others show their own icon with a mask.
            SpellPageItemData pageData = SimplePool<SpellPageItemData>.FromPool();

            for (int pos = 1; pos <= SPELL_COUNT_OF_PAGE; ++pos)
            {
                // Page p covers list indices (p-1)*4 through (p-1)*4+3; for page 2 that is 4 to
                // 7. Indices at or past the end of m_allSpells stop the loop, so the last page can
                // hold fewer than four items.
                int tmpIndex = (page - 1) * SPELL_COUNT_OF_PAGE + pos - 1;

                if (tmpIndex >= m_allSpells.Count)
                {
                    break;
                }

                SpellTemplate spellTemplate = m_allSpells[tmpIndex];

                if (spellTemplate.SpellType == 1)
                {
                    // 书籍心法不会再显示
                    continue;
                }

                SpellItemData itemData = SimplePool<SpellItemData>.FromPool();
                itemData.templateID = spellTemplate.SpellTemplateID;
                itemData.spellName = spellTemplate.Name;
                itemData.spellIntroduce = spellTemplate.Desc;

                SpellInstEx spellInstEx = SpellInstManager.Instance().GetSpellInst(spellTemplate.SpellTemplateID, false);

                if (spellInstEx != null)
                {
                    itemData.showMask = false;
                    itemData.spellIcon = GlobalStringData.SPELL_HAS_STUDY;
                    itemData.quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)spellTemplate.Quality];

                    itemData.showRedPoint = _updateShowRedPoint(spellInstEx);
                }
                else
                {
                    itemData.showMask = true;
                    itemData.spellIcon = spellTemplate.ICON;
                    itemData.quality = GlobalStringData.ITEM_QUALITY_SPRITE[(int)spellTemplate.Quality];
                    itemData.showRedPoint = false;
                }

                pageData.allSpellItemData.Add(itemData);
            }

            pageData.page = page;

            if (updateOne)
            {
                // Full rebuilds append pages in ascending order right after
                // RemoveAllSpellPageItem, so appended page p lands at position p - 1, the same
                // position that updateOne replaces.
                m_profilePage.UpdateSpellPageItem(page - 1, pageData);
            }
            else
            {
                m_profilePage.AddSpellPageItem(pageData);
            }
        }

        // 更新脏心法
        private void _updateDirtySpell(ushort templateID)
        {
            // Keeps each ID at most once, so repeated events for one spell cause a single redraw.
            if (m_dirtySpellIDs.Contains(templateID))
            {
                return;
            }

            m_dirtySpellIDs.Add(templateID);
        }

        // 查询心法所在页编号
        private int _checkPageNum(ushort templateID)
        {
            // Returns the 1-based page for the spell's position in m_allSpells, or 0 when the
            // spell is not listed. Index 4 gives 4 / 4 + 1 = 2.
            for (int i = 0; i < m_allSpells.Count; i++)
            {
                SpellTemplate spellTemplate = m_allSpells[i];
                if (spellTemplate == null)
                {
                    continue;
                }

                if (spellTemplate.SpellTemplateID == templateID)
                {
                    int index = i / SPELL_COUNT_OF_PAGE + 1;
                    return index;
                }
            }

            return 0;
        }

        // 背包中是否有该心法可用的心法书或技能书
        private bool _updateShowRedPoint(int spellTemplateID)
        {
            // True when the bag holds a usable spell book for this spell (matched on CommonField1)
            // or a usable skill book for one of its skills (matched on CommonField2).
            List<ItemInst> tmpItems = GetItemInstOfSpell();

            foreach (var itemInst in tmpItems)
            {
                if (itemInst == null)
                {
                    continue;
                }

                // 心法书未锁，判断ID是否相等
                if (itemInst.itemTemplate.ItemSubclass == (ushort)SkillBook.SpellBookSkillBook && itemInst.itemTemplate.CantUseItem() == 0 &&
                    itemInst.itemTemplate.CommonField1 == spellTemplateID)
                {
                    return true;
                }

                // 技能书未锁，判断所属心法是否相等
                if (itemInst.itemTemplate.ItemSubclass == (ushort)SkillBook.SkillBoosSkillBook && itemInst.itemTemplate.CantUseItem() == 0 &&
                    itemInst.itemTemplate.CommonField2 == spellTemplateID)
                {
                    return true;
                }
            }

            return false;
        }

        // 更新红点
        private bool _updateShowRedPoint(SpellInstEx spellInstEx)
        {
            // A held spell gets a red point when a usable spell book for it carries a level above
            // the held level. It also gets one when any of its suitable skill lines can be
            // upgraded; skills of SkillClass 2 are skipped. m_allSkills2 is used so that the
            // detail page's m_allSkills is left alone.
            if (spellInstEx == null)
            {
                return false;
            }

            List<ItemInst> tmpItems = GetItemInstOfSpell();

            foreach (var itemInst in tmpItems)
            {
                if (itemInst == null)
                {
                    continue;
                }

                // 心法未锁，使用该物品能提升心法
                if (itemInst.itemTemplate.ItemSubclass == (ushort)SkillBook.SpellBookSkillBook && itemInst.itemTemplate.CantUseItem() == 0)  // 心法
                {
                    if (itemInst.itemTemplate.CommonField1 == spellInstEx.id && itemInst.itemTemplate.CommonField2 > spellInstEx.level)
                    {
                        return true;
                    }
                }
            }

            // 获取该心法下所有技能
            SpellTemplate template = SpellTemplateData.Instance().GetSpellTemplate(spellInstEx.id);

            if (template == null)
            {
                return false;
            }

            _getSuitableSkills(m_allSkills2, template);

            // 判断是否有技能可提升
            for (int i = 0; i < m_allSkills2.Count; i++)
            {
                SkillTemplate skillTemplate = m_allSkills2[i];
                if (skillTemplate.SkillClass == 2)
                {
                    continue;
                }

                if (skillTemplate == null)
                {
                    continue;
                }

                // 技能可升级
                if (_isCanUpgradeSkill(skillTemplate))
                {
                    return true;
                }
            }

            return false;
        }

        // 获取背包中的心法书和技能书
        public List<ItemInst> GetItemInstOfSpell()
        {
            // Returns the shared m_itemInsts filled with spell books, then skill books. The next
            // call, or a call to _isCanUpgradeSkill, clears it, so callers finish iterating before
            // making either call.
            m_itemInsts.Clear();
            BagManager.Instance().GetItemInstByClass(m_itemInsts, (ushort)AppNetPackType.RBT_SKILL_BOOK, (ushort)SkillBook.SpellBookSkillBook);
            BagManager.Instance().GetItemInstByClass(m_itemInsts, (ushort)AppNetPackType.RBT_SKILL_BOOK, (ushort)SkillBook.SkillBoosSkillBook);
            return m_itemInsts;
        }

        // 是否能够领悟
        private bool _updateShowRedPoint()
        {
            // Checks every learned skill line of every held visible spell for a possible upgrade,
            // skipping normal attacks and unlearned lines.
            foreach (var spellTemplate in m_allSpells)
            {
                if (spellTemplate == null)
                {
                    continue;
                }

                // 该心法未学习
                if (SpellInstManager.Instance().GetSpellInst(spellTemplate.SpellTemplateID, false) == null)
                {
                    continue;
                }

                List<SkillTemplate> skillTemplates = spellTemplate.GetAllSkill();

                foreach (var skillTemplate in skillTemplates)
                {
                    if (skillTemplate == null || skillTemplate.IsNormalAttack())
                    {
                        continue;
                    }

                    // 未学习该技能
                    if (SkillInstManager.Instance().GetLearnSkillInst(skillTemplate.SkillTemplateBase, false) == null)
                    {
                        continue;
                    }

                    // 满足条件
                    if (_isCanUpgradeSkill(skillTemplate))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        // 滑条改变
        public void OnPageValueChange(float value)
        {
            // Converts the slider value to a page number and shows it as current/max. Only values
            // strictly between 0 and 1 are converted; any other value gives page 1.
            m_curPageNum = 1;

            if (value > 0.0f && value < 1.0f)
            {
                m_curPageNum = _getPageIndex(value);
            }

            m_profilePage.SetPageInfo(string.Format("{0}/{1}", m_curPageNum, m_maxPageNum));
        }

        // 左按钮
        public void OnLeftButtonClicked(float value)
        {
            // Page steps stop at 1 and at m_maxPageNum. The slider is tweened to the new page's
            // offset.
            if (m_curPageNum - 1 < 1)
            {
                return;
            }

            --m_curPageNum;
            m_profilePage.SetTweenPageValue(_getPageOffset(m_curPageNum));
        }

        // 右按钮
        public void OnRightButtonClicked(float value)
        {
            if (m_curPageNum + 1 > m_maxPageNum)
            {
                return;
            }

            ++m_curPageNum;
            m_profilePage.SetTweenPageValue(_getPageOffset(m_curPageNum));
        }

        // 滑条值
        private float _getPageOffset(int page)
        {
            // Page p sits at (p - 1) / (max - 1) along the slider, so page 3 of 5 gives 2 * 0.25 =
            // 0.5. With fewer than four pages, the offset is always 0.
            if (m_maxPageNum < 4)
            {
                return 0.0f;
            }

            // 平均分界点个数
            int num = m_maxPageNum - 1;
            float averageValue = 1.0f / num;
            float result = ((page - 1) * averageValue);

            return result;
        }

        // 滑条值为正确的滑条索引
        private int _getPageIndex(float value)
        {
            // Reverses _getPageOffset, rounded to the nearest page. Adding half a step before
            // rounding up turns 0.4 with 5 pages into ceil((0.4 + 0.125) / 0.25) = ceil(2.1) = 3.
            if (m_maxPageNum == 1)
            {
                return 1;
            }

            int num = m_maxPageNum - 1;
            float averageValue = 1.0f / num;
            value += averageValue / 2;

            int page = Mathf.CeilToInt(value / averageValue);
            return page;
        }

        // 技能升级自动购买
        private class SkillLevelUpAutoBuy : IAutoBuyListener
        {
            /// <summary>
            /// Listener method for the auto-buys that _isCanLevelUp starts. It re-runs the full
            /// level-up check, which either sends the request or starts the next missing purchase.
            /// </summary>
            public void OnBuyFinish()
            {
                SpellLogic.Instance().OnTriggerSkillLevelUp();
            }
        }
    }
}
