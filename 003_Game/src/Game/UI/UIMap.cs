/*
 * Overlay component shared by both map dialogs. It finds the player pointer, target mark, mouse
 * label and background under its object, and keeps one keyed UIDictionaryCtrl per marker type plus
 * one UIListCtrl for path points. Markers are added, updated and removed by type and roleID;
 * GetMapPointCtrl drops a type at or above Type_Max, so such calls do nothing. Positions passed in
 * are set as localPosition, so they are read in the space of each element's parent.
 */
using UnityEngine;
using Engine.UI;

namespace Game.UI
{
    public class UIMap : UIComponent
    {
        // 地图上各种元素
        private UISprite mMainPointer = null;
        private UISprite mTargetLocation = null;
        private UILabel mMouseLocation = null;
        private UISprite mMouseLoationBg = null;
        private GameObject mPathParent = null; // 寻路点父节点
        private GameObject mMapPointParent = null; // 地图标签父节点
        /// <summary>
        /// One controller slot per marker type, indexed by the type value; Type_Max is the count,
        /// so valid types run from 0 to Type_Max - 1.
        /// </summary>
        private UIDictionaryCtrl[] mMapPointCtrl = new UIDictionaryCtrl[(int)EMapPointType.Type_Max];
        private UIListCtrl mPathPointCtrl = null;

        protected override void Awake()
        {
            base.Awake();
            mMainPointer = GetChild<UISprite>("MainPointer");
            mTargetLocation = GetChild<UISprite>("TargetLocation",false);
            mMouseLocation = GetChild<UILabel>("MouseLocation",false);
            mMouseLoationBg = GetChild<UISprite>("MouseLocationBg",false);
            mPathParent = GetChildObject("PathPoint",false);
            mMapPointParent = GetChildObject("MapPoint",false);

            // The controllers are separate components on this GameObject, one per type, each with
            // its own listener over MapPointItem and MapPointItemData.
            for (int i = 0; i < (int)EMapPointType.Type_Max; i++)
            {
                mMapPointCtrl[i] = gameObject.AddComponent<UIDictionaryCtrl>();
                if (mMapPointCtrl[i] != null)
                {
                    mMapPointCtrl[i].SetListener(new ListCtrlListener<MapPointItem, MapPointItemData>(mMapPointParent, mMapPointCtrl[i].gameObject));
                }
            }

            // Path points use a UIListCtrl with the same item types, built with the PathPoint
            // child instead.
            mPathPointCtrl = gameObject.AddComponent<UIListCtrl> ();
            if (mPathPointCtrl != null)
                mPathPointCtrl.SetListener (new ListCtrlListener<MapPointItem,MapPointItemData> (mPathParent,gameObject));
        }

        private UIDictionaryCtrl GetMapPointCtrl(ushort type)
        {
            // Bounds check on the array: a type at or above Type_Max returns null, and every
            // caller in this class treats null as "do nothing".
            if (type >= (int)EMapPointType.Type_Max)
            {
                return null;
            }

            return mMapPointCtrl[type];
        }

        /// <summary>
        /// 添加图标
        /// </summary>
        public void AddMapUnit(ushort type, MapPointItemData unitData)
        {
            UIDictionaryCtrl ctrl = GetMapPointCtrl(type);
            if (ctrl == null)
            {
                return;
            }

            // roleID is the key, so a marker is found later by type plus roleID; the same roleID
            // under two types gives two separate markers.
            ctrl.AddItem(unitData, unitData.roleID);
        }

        /// <summary>
        /// 移除图标
        /// </summary>
        public void RemoveMapUnit(ushort type, ulong roleID)
        {
            UIDictionaryCtrl ctrl = GetMapPointCtrl(type);
            if (ctrl == null)
            {
                return;
            }

            ctrl.RemoveItem(roleID);
        }

        public void RemoveAllMapUnit(ushort type)
        {
            // Type_Null clears every controller; any other value clears only the controller whose
            // index equals it. For example, type 2 clears just slot 2, while a value at or above
            // Type_Max matches no index and clears nothing.
            for (ushort i = 0; i < (int)EMapPointType.Type_Max; i++)
            {
                if (type == (ushort)EMapPointType.Type_Null || type == i)
                {
                    RemoveAllUnit(i);
                }
            }
        }

        private void RemoveAllUnit(ushort type)
        {
            UIDictionaryCtrl ctrl = GetMapPointCtrl(type);
            if (ctrl == null)
            {
                return;
            }

            ctrl.RemoveAllItem();
        }

        /// <summary>
        /// 更新图标
        /// </summary>
        public void UpdateMapUnit(ushort type, MapPointItemData unitData)
        {
            UIDictionaryCtrl ctrl = GetMapPointCtrl(type);
            if (ctrl == null)
            {
                return;
            }

            // The roleID in the new data picks which marker of that type is replaced.
            ctrl.UpdateItemAt(unitData.roleID, unitData);
        }

        /// <summary>
        /// 添加寻路点
        /// </summary>
        public void AddPathPoint(MapPointItemData data)
        {
            if (mPathPointCtrl != null)
            {
                // Path points are keyed by roleID, which BigMapDialog.AddPathPoint fills from the
                // int id.
                mPathPointCtrl.AddItem(data, data.roleID);
            }
        }

        /// <summary>
        /// 移除寻路点
        /// </summary>
        public void RemovePathPoint(int id)
        {
            if (mPathPointCtrl != null)
            {
                mPathPointCtrl.RemoveItem(id);
            }
        }

        /// <summary>
        /// 移除所有寻路点
        /// </summary>
        public void RemoveAllPathPoint()
        {
            if (mPathPointCtrl != null)
            {
                mPathPointCtrl.RemoveAllItem();
            }
        }

        /// <summary>
        /// 设置人物箭头位置
        /// </summary>
        public void SetMainPointer(Vector3 localPosition)
        {
            if (mMainPointer != null)
            {
                // The value is set as localPosition, so it is in the pointer's parent space, not
                // world space.
                mMainPointer.transform.localPosition = localPosition;
            }
        }

        /// <summary>
        /// 设置人物箭头显隐
        /// </summary>
        public void SetMainPointerVisible(bool visible)
        {
            if (mMainPointer != null)
            {
                mMainPointer.isVisible = visible;
            }
        }

        /// <summary>
        /// 设置目标位置
        /// </summary>
        public void SetTargetLocation(Vector3 localPosition)
        {
            if (mTargetLocation != null)
            {
                mTargetLocation.transform.localPosition = localPosition;
            }
        }

        /// <summary>
        /// 设置目标标显隐
        /// </summary>
        public void SetTargetVisible(bool visible)
        {
            if (mTargetLocation != null)
            {
                mTargetLocation.isVisible = visible;
            }
        }

        /// <summary>
        /// 设置鼠标位置
        /// </summary>
        public void SetMouseLocation(Vector3 localPosition)
        {
            // Label and background are moved to the same point so they stay together; BigMapDialog
            // adds its 10-unit offset before calling.
            if (mMouseLocation != null)
            {
                mMouseLocation.transform.localPosition = localPosition;
            }
            if (mMouseLoationBg != null)
            {
                mMouseLoationBg.transform.localPosition = localPosition;
            }
        }

        /// <summary>
        /// 设置鼠标标显隐
        /// </summary>
        public void SetMouseVisible(bool visible)
        {
            if (mMouseLocation != null)
            {
                mMouseLocation.isVisible = visible;
            }
            if (mMouseLoationBg != null)
            {
                mMouseLoationBg.isVisible = visible;
            }
        }

        /// <summary>
        /// 设置鼠标位置在地图片里显示内容
        /// </summary>
        public void SetMouseLocationInMap(string location)
        {
            if (mMouseLocation != null)
            {
                mMouseLocation.text = location;
            }
        }

    }
}
