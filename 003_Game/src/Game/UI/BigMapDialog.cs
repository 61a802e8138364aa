/*
 * Drives the full map dialog: map-name and location labels, a list of map entries, and a map image
 * overlaid by a UIMap holding markers, the player pointer, the target mark, the mouse readout and
 * path points. Awake finds these children and wires two clicks: the world-map button goes to
 * MapLogic, and a click on the map image is converted to map-local coordinates for BigMapLogic.
 * Each public setter checks its component for null, so a child that was not found turns the call
 * into a no-op. Markers are built from pooled MapPointItemData and forwarded to UIMap, keyed by
 * point type and roleID.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class BigMapDialog : Dialog, IMapPointListener
    {
        // title
        private UILabel mMapNameLabel = null;
        private UILabel mLocationLabel = null;

        // top left button
        private UIButton mWorldMapButton = null;

        // left list
        private UIListCtrl mList = null;

        // big map border
        private UIMap mMapWindow = null;

        // big map image
        private UIImage mMapImage = null;
        private UIButton mTransPointButton = null;

        private UISprite mOccupyIcon = null;   
        protected override void Awake()
        {
            base.Awake();
            // title
            mMapNameLabel = GetChild<UILabel>("MapName", true);
            mLocationLabel = GetChild<UILabel>("Location", true);
          
            // top left button
            mWorldMapButton = GetChild<UIButton>("WorldMapButton", true);

            // left list
            mList = AddComponentToChild<UIListCtrl>("SubPanel/Grid", true);
            GameObject item = GetChildObject("SubPanel/Grid/ListItem", true);
            if (mList != null)
            {
                // The listener ties BigMapListItem rows to BigMapListItemData entries, with the
                // ListItem child handed over as the row object.
                mList.SetListener(new ListCtrlListener<BigMapListItem, BigMapListItemData>(item, mList.gameObject));
            }

            // UIMap, UIImage and the click button all sit on the same BigMap child. A click on the
            // map image therefore reaches OnClickTransPoint, and the point converted through
            // UIMap's transform is relative to the object that carries the image.
            mMapWindow = AddComponentToChild<UIMap>("BigMap", true);
            mMapImage = AddComponentToChild<UIImage>("BigMap", true);
            mTransPointButton = GetChild<UIButton>("BigMap",true);
            mOccupyIcon = GetChild<UISprite>("BigMap/OccupyIcon",true);

            // add click event
            if (mWorldMapButton != null)
            {
                EventDelegate.Add(mWorldMapButton.onClick, OnClickOfShowWorldMap);
            }
            

            if (mTransPointButton != null)
            {
                EventDelegate.Add(mTransPointButton.onClick, OnClickTransPoint);
            }
        }

        /// <summary>
        /// Handles a click on the map. The mouse position is taken in world space, converted into
        /// the local space of UIMap's transform, and passed by reference to
        /// BigMapLogic.OnFindPathOfClickMap. Nothing happens if UIMap was not added.
        /// </summary>
        void OnClickTransPoint()
        {
            if (mMapWindow != null)
            {
                Vector3 localPos = mMapWindow.transform.InverseTransformPoint(GetMouseWorldPos());
                BigMapLogic.Instance().OnFindPathOfClickMap(ref localPos);
            }
        }

        /// <summary>
        /// Swaps the occupy marker's sprite and moves it to x, y in one call; if the OccupyIcon
        /// child was not found, nothing changes.
        /// </summary>
        public void SetOccupyIcon(string spriteName, float x, float y)
        {
			if (mOccupyIcon != null)
			{
                mOccupyIcon.spriteName=spriteName;
				mOccupyIcon.x = x;
				mOccupyIcon.y = y;
			}
        }
		
        void OnClickOfShowWorldMap()
        {
            MapLogic.Instance().OpenWorldMapDialog();
        }
        
        /// <summary>
        /// Converts Input.mousePosition, which is in screen pixels, into world space through the UI
        /// camera; OnClickTransPoint then maps the result into UIMap's local space.
        /// </summary>
        public Vector3 GetMouseWorldPos()
        {
            return UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        }
        
        /// <summary>
        /// 设置人物位置
        /// </summary>
        public void SetMainRoleLocation(string location)
        {
            if (mLocationLabel != null)
            {
                mLocationLabel.text = location;
            }
        }

        /// <summary>
        /// 设置地图名
        /// </summary>
        public void SetMapName(string name)
        {
            if (mMapNameLabel != null)
            {
                mMapNameLabel.text = name;
            }
        }

        /// <summary>
        /// 设置大地图贴图
        /// </summary>
        public void SetBigMapImg(string name)
        {
            if (mMapImage != null)
            {
                mMapImage.SetTexture(name, 500);
            }
        }

        /// <summary>
        /// 设置大地图UV
        /// </summary>
        public void SetBigMapUV(Rect uv)
        {
            if (mMapImage != null)
            {
                mMapImage.SetTextureUVRect(uv);
            }
        }

        /// <summary>
        /// Returns the texture width reported by the image, or 0 when the image component is
        /// missing; GetBigMapHeight follows the same rule.
        /// </summary>
        public float GetBigMapWidth()
        {
            if (mMapImage != null)
            {
                return mMapImage.GetTextureWidth();
            }

            return 0f;
        }

        public float GetBigMapHeight()
        {
            if (mMapImage != null)
            {
                return mMapImage.GetTextureHeight();
            }

            return 0f;
        }

        /// <summary>
        /// 设置目标位置
        /// </summary>
        public void SetTargetLocation(Vector3 location)
        {
            if (mMapWindow != null)
            {
                mMapWindow.SetTargetLocation(location);
            }
        }

        /// <summary>
        /// 设置目标标显隐
        /// </summary>
        public void SetTargetVisible(bool visible)
        {
            if (mMapWindow != null)
            {
                mMapWindow.SetTargetVisible(visible);
            }
        }

        /// <summary>
        /// 设置鼠标相对地图的位置
        /// </summary>
        public void SetMouseLocation(Vector3 location)
        {
            if (mMapWindow != null)
            {
                // The readout is shifted 10 units along x and y before it reaches UIMap, so label
                // and background are drawn offset from the given point; for example (120, 40, 0)
                // becomes (130, 50, 0).
                location.x += 10;
                location.y += 10;
                mMapWindow.SetMouseLocation(location);
            }
        }

        /// <summary>
        /// 设置鼠标标显隐
        /// </summary>
        public void SetMouseVisible(bool visible)
        {
            if (mMapWindow != null)
            {
                mMapWindow.SetMouseVisible(visible);
            }
        }

        /// <summary>
        /// 设置大地图里显示的鼠标相对地图位置
        /// </summary>
        public void SetMouseLocationInMap(string location)
        {
            if (mMapWindow != null)
            {
                mMapWindow.SetMouseLocationInMap(location);
            }
        }

        /// <summary>
        /// 设置大地图中主角箭头位置
        /// </summary>
        public void SetMainPointer(Vector3 location)
        {
            if (mMapWindow != null)
            {
                mMapWindow.SetMainPointer(location);
            }
        }

        /// <summary>
        /// 设置大地图中主角内箭头显示
        /// </summary>
        public void SetMainPointerVisible(bool visible)
        {
            if (mMapWindow != null)
            {
                mMapWindow.SetMainPointerVisible(visible);
            }
        }

        /// <summary>
        /// 大地图添加图标 add
        /// </summary>
        private void AddBigMapPoint(ushort type, MapPointItemData itemData)
        {
            if (mMapWindow != null)
            {
                mMapWindow.AddMapUnit(type, itemData);
            }
        }

        /// <summary>
        /// 大地图移除图标 remove
        /// </summary>
        private void RemoveBigMapPoint(ushort type, ulong roleID)
        {
            Module.Log.Info(type);
            if (mMapWindow != null)
            {
                mMapWindow.RemoveMapUnit(type, roleID);
            }
        }

        /// <summary>
		/// 大地图更新图标 update
		/// </summary>
        private void UpdateBigMapPoint(ushort type, MapPointItemData itemData)
        {
            if (mMapWindow != null)
            {
                mMapWindow.UpdateMapUnit(type, itemData);
            }
        }

        /// <summary>
        /// 大地图移除所有图标
        /// </summary>
        private void RemoveAllBigMapPoint(ushort type)
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemoveAllMapUnit(type);
            }
        }

        /// <summary>
        /// Builds a marker from a pooled MapPointItemData and adds it under its type. Width and
        /// height default to 28, the same size MapPointItemData.Reset sets. The pooled object is
        /// handed to UIMap and not returned to the pool here.
        /// </summary>
        public void AddMapPoint(ulong roleID ,ushort mapPointType, string name, Vector3 location, float width = 28f, float height = 28f, float rotate = 0)
        {
            if (mMapWindow != null)
            {
                var data = Engine.Pool.SimplePool<MapPointItemData>.FromPool();

                data.roleID = roleID;
                data.image = name;
                data.location = location;
                data.size = new Vector2(width,height);
                data.rotate = rotate;
                // Only Type_Collect markers get needSetSize, so MapPointItem resizes only those to
                // width by height; every other type keeps the sprite's own size even when width
                // and height are passed.
                data.needSetSize = mapPointType == (ushort)EMapPointType.Type_Collect;
                AddBigMapPoint(mapPointType, data);
            }
		}

        /// <summary>
        /// Fills a fresh pooled object the same way as AddMapPoint. UIMap uses its roleID to pick
        /// the existing marker of that type, so the roleID must match the one used when adding.
        /// </summary>
        public void UpdateMapPoint(ulong roleID, ushort mapPointType, string name, Vector3 location, float width = 28f, float height = 28f, float rotate = 0)
        {
            if (mMapWindow != null)
            {
                var data = Engine.Pool.SimplePool<MapPointItemData>.FromPool();

                data.roleID = roleID;
                data.image = name;
                data.location = location;
                data.size = new Vector2(width,height);
                data.rotate = rotate;
                data.needSetSize = mapPointType == (ushort)EMapPointType.Type_Collect;
                UpdateBigMapPoint(mapPointType, data);
            }
		}

		/// <summary>
		/// Goes straight to UIMap rather than through RemoveBigMapPoint; a type at or above
		/// Type_Max is ignored by UIMap.
		/// </summary>
		public void RemoveMapPoint(ulong roleID, ushort mapPointType)
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemoveMapUnit(mapPointType, roleID);
            }
        }

        public void RemoveAllMapPoint()
        {
            if (mMapWindow != null)
            {
                // When BigMapLogic reports faction NPC info, only the player-self, faction NPC and
                // allied faction NPC markers are cleared and every other type stays. Otherwise
                // Type_Null is passed, which UIMap treats as "clear every type".
                if (BigMapLogic.Instance().HasFactionNpcInfo())
                {
                    mMapWindow.RemoveAllMapUnit((ushort)EMapPointType.Type_PlayerSelf);
                    mMapWindow.RemoveAllMapUnit((ushort)EMapPointType.Type_FactionNpc);
                    mMapWindow.RemoveAllMapUnit((ushort)EMapPointType.Type_AllianceFactionNpc);
                }
                else
                    mMapWindow.RemoveAllMapUnit((ushort)EMapPointType.Type_Null);
            }
        }

        /// <summary>
        /// Clears one marker type. Per UIMap.RemoveAllMapUnit, Type_Null clears all types and a
        /// value at or above Type_Max clears nothing.
        /// </summary>
        public void RemoveAllMapPoint(ushort type)
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemoveAllMapUnit(type);
            }
        }

        /// <summary>
        /// 添加寻路点
        /// </summary>
        public void AddPathPoint(int id,string name, Vector3 location)
        {
            if (mMapWindow != null)
            {
                // Path points reuse MapPointItemData: the int id is cast to ulong and stored as
                // roleID, which UIMap uses as the key. Size, rotation and needSetSize are not set
                // here.
                var data = Engine.Pool.SimplePool<MapPointItemData>.FromPool();

                data.roleID = (ulong)id;
                data.image = name;
                data.location = location;

                mMapWindow.AddPathPoint(data);
            }
        }

        /// <summary>
        /// 移除寻路点
        /// </summary>
        public void RemovePathPoint(int id)
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemovePathPoint(id);
            }
        }

        /// <summary>
        /// 移除所有寻路点
        /// </summary>
        public void RemoveAllPathPoint()
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemoveAllPathPoint();
            }
        }

        /// <summary>
        /// 添加地图列表
        /// </summary>
        public void AddMapItem(BigMapListItemData data)
        {
            if (mList != null)
            {
                // The entry's own index is the list key, matching what BigMapListItem.Assign
                // stores as user data and what BigMapListItemData.IsUserDataEqual compares.
                mList.AddItem(data, data.index);
            }
        }

        /// <summary>
        /// 更新地图列表
        /// </summary>
        public void UpdateMapItem(int index, BigMapListItemData data)
        {
            if (mList != null)
            {
                mList.UpdateItemAt(index, data);
            }
        }

        /// <summary>
        /// 更新地图列表
        /// </summary>
        public void UpdateMapItem(BigMapListItemData data)
        {
            if (mList != null)
            {
                // Looks up the row position from the entry's index key. A result of -1 means no
                // row carries that key, and the update is dropped instead of being written to an
                // invalid position.
                int index = mList.GetItemIndexByUserData(data.index);
                if (index == -1)
                {
                    return;
                }

                UpdateMapItem(index, data);
            }
        }

        /// <summary>
        /// 移除地图列表
        /// </summary>
        public void RemoveMapItem(int index)
        {
            if (mList != null)
            {
                mList.RemoveItem(index);
            }
        }

        /// <summary>
        /// 移除所有地图列表
        /// </summary>
        public void RemoveAllMapItem()
        {
            if (mList != null)
            {
                mList.RemoveAllItem();
            }
        }

        public override void Clear()
        {
            base.Clear();
            // Runs after base.Clear and goes through SetBigMapImg, so a missing image component is
            // tolerated.
            SetBigMapImg(string.Empty);
            
		}
    }
}
