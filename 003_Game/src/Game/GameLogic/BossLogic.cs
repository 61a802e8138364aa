/*
 * Drives the boss dialog. It loads the panel on demand, lists the bosses for the current tab, and
 * shows the chosen boss's name, level, description, avatar, drops and travel target. The chosen
 * tab (_curPage, where -1 means unset) survives a close, so OpenWorldBossDialog can preset it
 * before opening. UpdateBossList rebuilds _activitys, and OnSelBossChange indexes into that same
 * list. OnTriggerGo looks up the templates again from _curBossId and sends the main player to the
 * resolved map position.
 */
using System;
using System.Collections.Generic;

using Game.UI;
using Game.GameConstant;
using Data;
using World;
using Game.Control;
using TELNERIO.Proto;
using UnityEngine;
using VFS;

namespace Game.GameLogic
{
    public class BossLogic : LogicBase
    {
        private const int COMMON_PAGE = 0;
        private const int NOBLE_PAGE = 1;
        private const int WORLD_PAGE = 2;

        private static BossLogic _instance = null;

        private BossDialog _bossDialog;
        private BossPage _bossPage;
        private GameObject _avatarGameObjectContainer;
        private UInt32 _curBossId;
        /// <summary>
        /// -1 means no tab is chosen, and the open handler then falls back to COMMON_PAGE. The
        /// close handler does not reset it, so the last tab is reused.
        /// </summary>
        private int _curPage = -1;

        /// <summary>
        /// Rebuilt by UpdateBossList. Indices coming from the page's boss list point into this
        /// list.
        /// </summary>
        private List<ActivityTemplate> _activitys = new List<ActivityTemplate>();

        /// <summary>
        /// A single avatar holder reused for every boss. The previous avatar is destroyed before
        /// each new one is created.
        /// </summary>
        private AvatarShow _avatarShow = new AvatarShow();

        public BossLogic()
        {
        }

        public static BossLogic Instance()
        {
            return _instance ?? (_instance = new BossLogic());
        }

        /// <summary>
        /// 打开BOSS界面
        /// </summary>
        public void OpenBossDialog()
        {
            if ( _bossDialog == null )
            {
                // Asynchronous load. _OpenBossDialog shows the dialog once progress reaches 1.
                UIAssets.LoadUIPanel( "ActivityPanel.dat", _OpenBossDialog );
            }
            else
            {
                _ShowBossDialog();
            }
        }

        public void OpenWorldBossDialog()
        {
            // Set before opening so that the open handler shows the world tab instead of the
            // default.
            _curPage = WORLD_PAGE;
            OpenBossDialog();
        }

        void _OpenBossDialog(float progress)
        {
            if (progress >= 1)
            {
               _ShowBossDialog();
            }
        }

        
        void _ShowBossDialog()
        {
            if (_bossDialog == null)
            {
                // The dialog is created and wired once. On failure nothing opens, and a later call
                // retries.
                _bossDialog = UIAssets.CreateDialog<BossDialog>("ActivityPanel.dat", "BossDialog");
                if (_bossDialog == null)
                {
                    return;
                }

                AddDialog(_bossDialog);
                _bossDialog.openDialogHandle += _OnBossDialogOpenHandler;
                _bossDialog.closeDialogHandle += _OnBossDialogCloseHandler;
                _bossDialog.disposeHandle += _OnBossDialogDisposeHandler;
                
            }
            _bossDialog.Show();
        }

        void _OnBossDialogOpenHandler()
        {
            GUIDialogManager.Instance().AddDialog(_bossDialog, true);
            // The page and avatar container are cached only on first open. Dispose clears
            // _bossPage.
            if (_bossDialog.IsFirstOpen)
            {
                _bossPage = _bossDialog.bossPage;
                _avatarGameObjectContainer = _bossPage.getAvatarContainer;
            }

            if (_curPage == -1)
            {
                _curPage = COMMON_PAGE;
            }

            _bossDialog.SetCurSelPage(_curPage);

            // The boss list is rebuilt on every open for the current tab.
            UpdateBossList();
        }

        private void _OnBossDialogCloseHandler()
        {
            if (_avatarShow != null)
            {
                // Closing only hides the avatar. _UpdateSelBoss destroys it before showing the
                // next boss.
                _avatarShow.HideAvatar();
            }
        }

        void _OnBossDialogDisposeHandler()
        {
            _bossPage = null;

            RemoveDialog(_bossDialog);
            _bossDialog = null;
        }


        private bool _IsBossDialogVisible()
        {
            return _bossDialog != null && _bossDialog.IsShow();
        }

        public void OnTriggerBossPage( int index )
        {
            _curPage = index;
            UpdateBossList();
        }

        private void UpdateBossList()
        {
            // Before the first open there is no page, so no list is built.
            if ( _bossPage == null )
            {
                return;
            }

            _activitys.Clear();
            _GetBosseDataFromActivityGroup( _activitys );

            _bossPage.RemoveAllBoss();

            foreach ( var bossData in _activitys )
            {
                SimpleListItemData data = Engine.Pool.SimplePool<SimpleListItemData>.FromPool();
                data.itemKey = (int)bossData.key;
                data.text = bossData.Name;
                _bossPage.AddBoss( data );
            }

            // Selects the first entry after the rebuild.
            _bossPage.SetCurSelBoss( 0 );
        }


        public void OnSelBossChange( int index )
        {
            if ( index < 0 )
            {
                return;
            }

            // An index past the end of the list clears the page and logs an error. Negative
            // indices are ignored without a log.
            if ( index >= _activitys.Count )
            {
                _bossPage.Clear();
                Module.Log.Error( "BossLogic.OnSelBossChange index out of range:" + index );
                return;
            }


            _curBossId = _activitys[ index ].key;
            _UpdateSelBoss();
        }

        private void _UpdateSelBoss()
        {
            if ( _bossPage == null )
            {
                return;
            }
            _bossPage.Clear();

            // boss信息模板
            ActivityTemplate bossTemplate = ActivityTemplateData.Instance().GetActivityTemplate( _curBossId );
            if ( bossTemplate == null )
            {
                return;
            }

            _bossPage.SetBossName( bossTemplate.Name );

            string bossLevel = string.Format( GlobalStringData.LEVEL_FORMAT, bossTemplate.StartLevel );
            _bossPage.SetBossLevel( bossLevel );

            // The previous avatar is destroyed only after the new template has been found.
            _avatarShow.DestroyAvatar();

            // boss信息描述表
            ActivityInfoTemplate bossInfoTemplate = ActivityInfoData.Instance().GetActivityInfoTemplate(bossTemplate.MapID);
            if( bossInfoTemplate != null)
            {
                _bossPage.SetDesc( bossInfoTemplate.Desc );

                // boss形象
                _avatarShow.SetTransformByUI(_avatarGameObjectContainer, bossInfoTemplate.PictureScale);
                _avatarShow.CreateAvatar(bossInfoTemplate.Picture);

                //boss掉落
               List<UInt16> lootItems = bossInfoTemplate.GetLootItemID();

               // Reward slot i gets the i-th loot item id, in list order.
               for (int i = 0; i < lootItems.Count; i++)
               {
                   _bossPage.SetReward(i, lootItems[i]);
               }


               MapDisplay mapDis = MapDisplayData.Instance().GetMapDisplay((UInt16)bossInfoTemplate.JoinID);
               if (mapDis != null)
               {
                    _bossPage.SetGoButtonLabel(mapDis.LogicMapName);
               }        
            }

        }

        public void OnTriggerGo()
        {
            // 传送
            ActivityTemplate bossTemplate = ActivityTemplateData.Instance().GetActivityTemplate( _curBossId );
            if ( bossTemplate == null )
            {
                return;
            }
            ActivityInfoTemplate bossInfoTemplate = ActivityInfoData.Instance().GetActivityInfoTemplate( bossTemplate.MapID );
            if ( bossInfoTemplate == null )
            {
                return;
            }

            // The travel target comes from the layout for JoinID and InstID. A missing template or
            // layout makes the button do nothing.
            Layout layout = LayoutData.Instance().GetLayout( (ushort)bossInfoTemplate.JoinID,bossInfoTemplate.InstID,true);
            if ( layout == null )
            {
                return;
            }

            MainPlayerController.Instance().OnUIClickMapLink( layout.MapID, layout.PosX, layout.PosZ, layout.TemplateID, true );
        }

        //得到活动列表
        private List<ActivityTemplate> _GetBosseDataFromActivityGroup( List<ActivityTemplate> tempList )
        {
            ActivityTemplateGroup activityTOofs = null;

            // 第几个页签
            switch ( _curPage )
            {
                case NOBLE_PAGE:
                    activityTOofs = ActivityTemplateData.Instance().GetTagActivityGroup( (int)ACTIVITY_BUFF_TAG.NOBLE_BOSS );
                    if (null != activityTOofs)
                    {
                        tempList.AddRange( activityTOofs.data );
                    }
                    break;

                case WORLD_PAGE:
                    activityTOofs = ActivityTemplateData.Instance().GetTagActivityGroup( (int)ACTIVITY_BUFF_TAG.WORLD_BOSS );
                    if (null != activityTOofs)
                    {
                        tempList.AddRange( activityTOofs.data );
                    }
                    break;

                // The common tab merges world bosses first and noble bosses second, and it is the
                // only tab filtered by level.
                case COMMON_PAGE:
                    activityTOofs = ActivityTemplateData.Instance().GetTagActivityGroup( (int)ACTIVITY_BUFF_TAG.WORLD_BOSS );
                    if (null != activityTOofs)
                    {
                        tempList.AddRange( activityTOofs.data );
                    }

                    activityTOofs = ActivityTemplateData.Instance().GetTagActivityGroup( (int)ACTIVITY_BUFF_TAG.NOBLE_BOSS );
                    if (null != activityTOofs)
                    {
                        tempList.AddRange( activityTOofs.data );
                    }

                    // 过滤掉不符合要求的数据
                    tempList.RemoveAll( _filterActivityOutOfTimeAndHigherLevel );
                    break;

                // An unknown tab leaves the list empty.
                default:
                    break;
            }

            return tempList;
        }

        private static bool _filterActivityOutOfTimeAndHigherLevel( ActivityTemplate template )
        {
            // Returns true to remove. A boss is kept only when StartLevel <= player level <=
            // StartLevel + BOSS_SHOW_DELTA_LEVEL; for example, with StartLevel 30 and a delta of
            // 10, levels 30 to 40 keep it, while 29 or 41 drop it.
            return template.StartLevel + GlobalValueData.BOSS_SHOW_DELTA_LEVEL < World.AoI.MainPlayer.Instance().GetLevel() || World.AoI.MainPlayer.Instance().GetLevel() < template.StartLevel;
        }
    }
}
