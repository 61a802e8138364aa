/*
 * Keeps the client's view of billboard ranking activities in step with the server and drives their
 * dialog. Network notifications add, finish or delete activities in the shared
 * BillboardActivityManager. Rank replies fill page 1 of the matching billboard entry. The dialog
 * is loaded on demand, and its open, close and dispose handlers bind the content page to _core,
 * rebuild the activity list and track the selected activity, where 0 means none is selected. Two
 * static tables translate between the local TYPE_ constants and the server's billboard type
 * numbers.
 */
using System.Collections.Generic;
using Engine;
using TELNERIO.Common;
using PKit;
using UnityEngine;
using Data;
using VFS;
using Game.UI;
using World;
using TELNERIO.Proto;
using TELNERIO.Proto.C2TS_Billboard;
using TELNERIO.Proto.TS2C_Billboard;

namespace Game.GameLogic
{
    /// <summary>
    /// Built once through Instance(). The constructor registers this object as the manager's
    /// listener and subscribes its message handlers, so constructing it has those side effects.
    /// </summary>
    public class BillboardActivityLogic : LogicBase , World.IBillboardActivityListener
    {
        public const int TYPE_LEVEL = 0;                               // 等级榜
        public const int TYPE_FACTION = 1;                             // 军团榜
        public const int TYPE_COMBATVALUE = 2;                             // 战力榜
        public const int TYPE_GEM = 3;		                           //宝石总等级排行榜
        public const int TYPE_RIDE_STRENGTHEN = 4;                     //坐骑强度榜
        public const int TYPE_TOTAL_PAY = 5;		                       //累计充值榜
        public const int TYPE_PET_COMBATVALUE = 6;                            //玩家宠物战力榜
        /// <summary>
        /// TYPE_COUNT is one past the last index, and the constructor maps every index below it.
        /// </summary>
        public const int TYPE_COUNT = 7;		                           //活动榜数量
        /// <summary>
        /// 单件
        /// </summary>
        private static BillboardActivityLogic _instance = null;
        /// <summary>
        /// Both tables are filled only by AddMappings in the constructor. They are static, so every
        /// instance shares them.
        /// </summary>
        private static Dictionary<int, ushort> _logicTypeToActivityTypeTable = new Dictionary<int, ushort>();
        private static Dictionary<ushort, int> _activityTypeToLogicTypeTable = new Dictionary<ushort, int>();
        private BillboardActivityCore _core;
        // 选中的活动
        private uint _curSelActivityID;
        /// <summary>
        /// Stays null until the panel is loaded and the dialog is created, and returns to null on
        /// dispose. UI paths therefore check _IsActivityDialogVisible before touching it.
        /// </summary>
        private BillboardActivityDialog _activityDialog;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BillboardActivityLogic()
        {
            _core = new BillboardActivityCore();

            // Dictionary.Add throws on a duplicate key, so each local type and each server type
            // number may appear only once in these calls.
            AddMappings( TYPE_LEVEL, 2 );
            AddMappings( TYPE_FACTION, 52 );
            AddMappings( TYPE_COMBATVALUE, 1 );
            AddMappings( TYPE_GEM, 53 );
            AddMappings( TYPE_RIDE_STRENGTHEN, 54 );
            AddMappings( TYPE_TOTAL_PAY, 55 );
            AddMappings( TYPE_PET_COMBATVALUE, 56 );

            //设置委托对象 
            World.WorldSingleton<World.BillboardActivityManager>.Instance().SetListener( this );

            // Before these subscriptions, the object is set as the manager's listener, so the
            // IBillboardActivityListener methods below can be called back. Each handler is keyed
            // by its message type: entering the game, starting, finishing or deleting an activity,
            // and the rank reply.
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.WS2C_Common.NotifyBillboardActivity2OnEnterGame>( _OnNetNotifyBillboardActivityOnEnterGame );
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.WS2C_Common.NotifyStartBillboardActivity2>( _OnNetNotifyStartBillboardActivity );
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.WS2C_Common.NotifyFinishBillboardActivity2>( _OnNetNotifyFinishBillboardActivity );
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.WS2C_Common.NotifyDelBillboardActivity2>( _OnNetNotifyDelBillboardActivity );
            PKit.MessageCenter.Instance().Register<TELNERIO.Proto.TS2C_Billboard.ReplyBillboardActivityRankInfo>( _OnNetReplyBillboardActivityRankInfo );
        }

        /// <summary>
        /// 取得单件
        /// </summary>
        public static BillboardActivityLogic Instance()
        {
            // Creates the instance on the first call, without any locking.
            return _instance != null ? _instance : ( _instance = new BillboardActivityLogic() );
        }

        /// <summary>
	    /// 清除数据
	    /// </summary>
        public override void Clear()
        {
            base.Clear();

            World.WorldSingleton<World.BillboardActivityManager>.Instance().Clear();
        }

        /// <summary>
        /// 刷新循环
        /// </summary>
        public override void Update( float deltaTime )
        {
            base.Update( deltaTime );

            // _core only advances while the dialog is on screen, so no time passes for it while
            // the dialog is hidden.
            if ( _IsActivityDialogVisible() )
            {
                _core.Update( deltaTime );
            }
        }

        private void _OnNetReplyBillboardActivityRankInfo(ReplyBillboardActivityRankInfo _msg)
        {
            // The billboard entry must already exist in the manager. A reply for an unknown type
            // is logged and dropped.
            World.BillboardInst billboardInst = World.WorldSingleton<World.BillboardActivityManager>.Instance().GetBillboardInst( _msg.billboard_type );
            if ( null == billboardInst )
            {
                Module.Log.Error( "BillboardActivityLogic.OnNetReplyBillboardActivityRankInfo invlaid " );
                return;
            }

            // Only the hour of the server's current time is stored; for example, 14:35 gives 14.
            billboardInst.updateTime = World.WorldSingleton<World.ServerTime>.Instance().GetDateTime().Hour;
            // The player's own rank and score arrive with every reply and are stored before the
            // page check.
            billboardInst.SetMayRank( _msg.your_rank );
            billboardInst.ownScore = (uint)_msg.your_val;

            // Only page 1 is filled. If that page is missing, the own rank and score stay set but
            // the list is skipped.
            World.BillboardInfoPage page = billboardInst.GetBillboardInfoPage( 1 );
            if ( null == page )
            {
                return;
            }

            // 填入信息
            for ( int i = 0; i < _msg.datum.Count; i++ )
            {
                BillboardDef.BillboardActivityRoleData scoreWithName = _msg.datum[i];
                World.BillboardInfo info = Engine.Pool.SimplePool<World.BillboardInfo>.FromPool();
                // Rank comes from the position in datum, so the server's order is taken as the
                // ranking; for example, the third entry (i = 2) gets rank 3 in slot 2.
                info.rank = i + 1;
                info.name = scoreWithName.role_name;                
                info.value = scoreWithName.value;
                page.AddBillboardInfo( i, info );
            }

            // 刷新排行榜(只有选中了这个排行榜才刷 否则觉着空进入的时候去刷去)
            Dictionary<uint, BillboardActivityInst> activities = World.WorldSingleton<World.BillboardActivityManager>.Instance().activityDict;
            foreach ( var pair in activities )
            {
                BillboardActivityInst activity = pair.Value;
                // The content refreshes only when the selected activity uses this billboard type.
                // Otherwise the new data waits until that activity is selected.
                if ( activity.billboardType == _msg.billboard_type && _curSelActivityID == activity.id )
                {
                    _core.UpdateActivityContent( _curSelActivityID );
                }
            }
        }

        private void _OnNetNotifyDelBillboardActivity( TELNERIO.Proto.WS2C_Common.NotifyDelBillboardActivity2 msg )
        {
            World.WorldSingleton<World.BillboardActivityManager>.Instance().RemoveActivity( msg.sequence_id );
        }

        private void _OnNetNotifyFinishBillboardActivity( TELNERIO.Proto.WS2C_Common.NotifyFinishBillboardActivity2 msg)
        {
            // A finished activity stays in the list. Only its cached billboard is discarded and,
            // if the dialog is open, requested again.
            _UpdateActivityList( msg.sequence_id );
        }

        //更新点击项处理
        private void _UpdateActivityList( uint id )
        {
            // inst is read before RemoveBillboard so that its billboardType is still available for
            // the request. An unknown id does nothing.
            World.BillboardActivityInst inst = World.WorldSingleton<World.BillboardActivityManager>.Instance().GetActivity( id );

            // 移除
            if (null != inst)
            {
                World.WorldSingleton<World.BillboardActivityManager>.Instance().RemoveBillboard( inst.billboardType );
            }

            // 发一次请求让他重拿一下之前活动的排行榜信息 注意是Remove之前的
            if ( _IsActivityDialogVisible() && null != inst )
            {
                // Asks for BILLBOARD_ACTIVITY_SHOW_COUNT rows. The answer arrives later in
                // _OnNetReplyBillboardActivityRankInfo, which needs the billboard entry to exist
                // again by then.
                RequestBillboard( inst.billboardType, GlobalValueData.BILLBOARD_ACTIVITY_SHOW_COUNT );
            }
        }

        private void _OnNetNotifyStartBillboardActivity( TELNERIO.Proto.WS2C_Common.NotifyStartBillboardActivity2 msg )
        {
            World.WorldSingleton<World.BillboardActivityManager>.Instance().AddActivity( msg.activity );
        }

        private void _OnNetNotifyBillboardActivityOnEnterGame( TELNERIO.Proto.WS2C_Common.NotifyBillboardActivity2OnEnterGame msg )
        {
            // The enter-game snapshot replaces everything: all activities and billboards are
            // dropped before the listed activities are added again.
            World.WorldSingleton<World.BillboardActivityManager>.Instance().RemoveAllActivity();
            World.WorldSingleton<World.BillboardActivityManager>.Instance().RemoveAllBillboard();
            foreach ( BillboardDef.BillboardActivity2 item in msg.activities )
            {
                World.WorldSingleton<World.BillboardActivityManager>.Instance().AddActivity( item );
            }

            // Refreshes notice button 13 after the list changes. OnActivityAdd and
            // OnActivityRemove do the same.
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton( 13 );
        }

        private static void AddMappings( int logicType,ushort activityType )
        {
            _logicTypeToActivityTypeTable.Add( logicType, activityType );
            _activityTypeToLogicTypeTable.Add( activityType, logicType );
        }

        /// <summary>
        /// An unknown server type returns 0, which is the same value as TYPE_LEVEL.
        /// </summary>
        public static int GetLogicByBillboardType( ushort net )
        {
            int logicType;
            _activityTypeToLogicTypeTable.TryGetValue( net, out logicType );
            return logicType;
        }

        /// <summary>
        /// Returns the server number widened to int. An unknown logic index returns 0.
        /// </summary>
        public static int GetBillboardTypeByLogic( int logicIndex )
        {
            ushort netType;
            _logicTypeToActivityTypeTable.TryGetValue( logicIndex, out netType );
            return netType;
        }

        #region 界面
        /// <summary>
        /// 打开活动界面
        /// </summary>
        public void OpenActivityDialog()
        {
            if ( _activityDialog == null )
            {
                // The panel loads asynchronously. _OpenActivityDialog receives progress reports
                // and shows the dialog only once progress reaches 1.
                UIAssets.LoadUIPanel( "WelfarePanel.dat", _OpenActivityDialog );
            }
            else
            {
                _ShowActivityDialog();
            }
        }

        private void _OpenActivityDialog( float progress )
        {
            if ( progress >= 1 )
            {
                _ShowActivityDialog();
            }
        }

        private void _ShowActivityDialog()
        {
            if ( _activityDialog == null )
            {
                // Creation, AddDialog and the handler hookup happen once per dialog lifetime;
                // later opens go straight to Show.
                _activityDialog = UIAssets.CreateDialog<BillboardActivityDialog>( "WelfarePanel.dat", "BillboardActivityDialog" );
                // If creation fails, nothing is shown, and the next open tries again from scratch.
                if ( _activityDialog == null )
                {
                    return;
                }

                AddDialog( _activityDialog );
                _activityDialog.openDialogHandle += _OnActivityDialogOpenHandler;
                _activityDialog.closeDialogHandle += _OnActivityDialogCloseHandler;
                _activityDialog.disposeHandle += _OnActivityDialogDisposeHandler;
            }
            _activityDialog.Show();
        }

        private void _OnActivityDialogOpenHandler()
        {
            GUIDialogManager.Instance().AddDialog( _activityDialog, true );
            // The content page is bound to _core only on first open. Dispose unbinds it, and a
            // newly created dialog binds it again.
            if ( _activityDialog.IsFirstOpen )
            {
                _core.SetActivityPage( _activityDialog.billboardPage );
            }

            // The list is rebuilt on every open, because activities can be added or removed while
            // the dialog is closed.
            UpdateActivityList();
            // Selection is reset to 0 by every close, so each open selects the first entry.
            if ( _curSelActivityID == 0 )
            {
                _SelFirstActivity();
            }
        }

        private void _OnActivityDialogCloseHandler()
        {
            // Resetting here lets the next open pick the first activity, and keeps
            // _OnSelActivityChange from skipping an id that matches a stale selection.
            _curSelActivityID = 0;
        }

        private void _OnActivityDialogDisposeHandler()
        {
            // Unbinds the page from _core before the dialog reference is dropped, so _core holds
            // no page of a disposed dialog.
            _core.SetActivityPage( null );

            RemoveDialog( _activityDialog );
            _activityDialog = null;
        }

        private bool _IsActivityDialogVisible()
        {
            return _activityDialog != null && _activityDialog.IsShow();
        }

        //选中第一个活动
        private void _SelFirstActivity()
        {            
            if ( _IsActivityDialogVisible() )
            {
                _activityDialog.SetSelActivityIndex( 0 );
            }
        }

        /// <summary>
        /// 活动列表选中项发生改变时
        /// </summary>
        /// <param name="activityID">活动id</param>
        public void OnTriggerActivity( uint activityID )
        {
            _OnSelActivityChange( activityID );
        }

        private void _OnSelActivityChange( uint activityId )
        {
            // Reselecting the current id does nothing, so content is rebuilt only on a real
            // change.
            if ( _curSelActivityID == activityId )
            {
                return;
            }

            _curSelActivityID = activityId;
            _core.UpdateActivityContent( activityId );
        }

        // 发送排行榜请求
        public void RequestBillboard( ushort billboardType, ushort count )
        {
            RequestBillboardActivityRankInfo request = new RequestBillboardActivityRankInfo();
            request.billboard_type = billboardType;
            request.count = count;
            // The request carries the main player's role id along with the type and row count.
            request.role_id = World.AoI.MainPlayer.Instance().GetRoleID();
            World.CommManager.Instance().Send( request );

            Module.Log.Info( string.Format( "请求排行榜数据:{0}", request.billboard_type ) );
        }

        //更新活动列表
        private void UpdateActivityList()
        {
            if ( !_IsActivityDialogVisible() )
            {
                return;
            }            

            // Empties the dialog's list and refills it from the manager's activityDict, in
            // dictionary enumeration order.
            _activityDialog.RemoveAllActivity();

            Dictionary<uint, BillboardActivityInst> activities = World.WorldSingleton<World.BillboardActivityManager>.Instance().activityDict;
            foreach ( var pair in activities )
            {
                BillboardActivityInst inst = pair.Value;
                _AddActivity( inst );
            }
        }

        private void _AddActivity( BillboardActivityInst activity, bool isForceShow = false )
        {
            SimpleListItemData data = Engine.Pool.SimplePool<SimpleListItemData>.FromPool();
            // The list key is the activity id cast to int, which is the same id OnActivityRemove
            // passes when removing the entry.
            data.itemKey = (int)activity.id;
            data.text = activity.activityName;
            // isForceShow switches from appending a new item to updating an existing one in place.
            if ( false == isForceShow )
            {
                _activityDialog.AddActivity( data );
            }
            else
            {
                _activityDialog.UpdateActivity( data );
            }
        }

        public void OnActivityAdd( World.BillboardActivityInst activity )
        {
            // A new activity is appended to an open list at once. A closed dialog picks it up on
            // its next open through UpdateActivityList.
            if ( _IsActivityDialogVisible() )
            {
                _AddActivity( activity );
            }

            ActivityNoticeLogic.Instance().UpdateOneNoticeButton( 13 );

            // Drops any cached billboard of the new activity's type and, if the dialog is open,
            // requests it afresh.
            _UpdateActivityList( activity.id );
        }

        public void OnActivityShowTimeEnd( uint activityId, ushort activityType )
        {            
        }

        public void OnActivityEnd( uint activityId, ushort activityType )
        {            
        }

        public void OnActivityRemove( uint activityId, ushort activityType )
        {
            if ( _IsActivityDialogVisible() )
            {
                _activityDialog.RemoveActivity( activityId );

                // 如果移除的是当前选中的活动
                if ( _curSelActivityID == activityId )
                {
                    // Selection is cleared before _SelFirstActivity so that the new choice is not
                    // mistaken for the current one and ignored.
                    _curSelActivityID = 0;
                    _core.ClearContent();
                    _SelFirstActivity();
                }
            }

            // The notice button refreshes even when the dialog is closed.
            ActivityNoticeLogic.Instance().UpdateOneNoticeButton( 13 );
        }


        public void OnDynamicGiftDetailChange( uint giftId )
        {
            // 是否需要变更当前选中活动的信息
            Dictionary<uint, BillboardActivityInst> activities = World.WorldSingleton<World.BillboardActivityManager>.Instance().activityDict;
            foreach ( var pair in activities )
            {
                // First check: the selected activity lists this gift among its dynamic gifts.
                if ( pair.Value.HasAnyDynamicGift( giftId ) && pair.Key == _curSelActivityID )
                {
                    _core.MakeBillboardChange();
                }
            }

            // 是的在排行榜页签上也要变
            if ( _curSelActivityID != 0 )
            {
                BillboardActivityInst activityInst = World.WorldSingleton<World.BillboardActivityManager>.Instance().GetActivity( _curSelActivityID );
                if ( null != activityInst )
                {
                    World.BillboardInst billBoardInst =  World.WorldSingleton<World.BillboardActivityManager>.Instance().GetBillboardInst( activityInst.billboardType );

                    // 有玩家领取
                    if ( null != billBoardInst && billBoardInst.myRank > 0 )
                    {
                        // Second check, reached only when the player has a positive rank: the gift
                        // for that rank, cast to ushort, matches giftId (for example, myRank 3
                        // looks up GetGiftID(3)). Both checks can mark the same change.
                        uint mayGift = activityInst.GetGiftID( (ushort)billBoardInst.myRank );

                        if ( mayGift == giftId )
                        {
                            _core.MakeBillboardChange();
                        }
                    }
                }
            }

        }
        #endregion

    }
}
