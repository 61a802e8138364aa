/*
 * Drives the minimap panel. A header holds the map name, a fold toggle and a red dot. A body holds
 * the minimap image with its UIMap overlay, the location label, the mail button with its count and
 * red dot, and an occupy button. Toggling slides the body with a TweenPosition. Clicking the
 * minimap opens the big map through BigMapLogic, the mail button goes to MailLogic and the occupy
 * button goes to MainUILogic. Marker methods mirror BigMapDialog's and forward pooled
 * MapPointItemData to UIMap. The mail red-dot state is kept in a field so a later toggle change
 * can reapply it.
 */
using Engine.UI;
using UnityEngine;
using Game.GameLogic;

namespace Game.UI
{
    public class SmallMapDialog : Dialog, IMapPointListener
    {
        // 上部分是地图名和打开地图按钮
        private UIWidget mHeadContainer = null;
        // 地图名
        private UILabel mMapNameLabel = null;
        // 人物坐标
        private UILabel mLocationLabel = null;

        private UISprite mHeadRedPoint = null;

        private UIToggle mMapToggle = null;

        // 内容
        private UIWidget mBodyContainer = null;
        // 小地图
        private UIImage mMapImage = null;
        // 小地图
        private UIMap mMapWindow = null;
        // 小地图按钮
        private UIButton mUIMapBtn = null;

        private TweenPosition mTweenPosition = null;

        // 邮件
        private UIButton mMailButton = null;

        private UILabel mMailCount = null;
        private UISprite mMailRedPoint = null;

        
        /// <summary>
        ///点击占领按钮
        /// </summary>
        private UIButton mMapOccupyButton = null;



        protected override void Awake()
        {
            base.Awake();

            mHeadContainer = GetChild<UIWidget>("HeadContainer");
            mMapNameLabel = GetChild<UILabel>("HeadContainer/MapName");
            mLocationLabel = GetChild<UILabel>("BodyContainer/MiniMap/MapLocation",false);
            mHeadRedPoint = GetChild<UISprite>("HeadContainer/RedPoint",false);
            // OnChangeFoldout is registered only when the toggle is found, so that handler can
            // read mMapToggle.value without a null check.
            mMapToggle = GetChild<UIToggle>("HeadContainer/Toggle");
            if (mMapToggle != null)
            {
                EventDelegate.Add(mMapToggle.onChange, OnChangeFoldout);
            }
            
            mBodyContainer = GetChild<UIWidget>("BodyContainer");
            
            // Image, UIMap and click button share the MiniMap child, so a click anywhere on the
            // minimap opens the big map through OnClickTip.
            mMapImage = AddComponentToChild<UIImage>("BodyContainer/MiniMap");
            mMapWindow = AddComponentToChild<UIMap>("BodyContainer/MiniMap");

            // The tween sits on BodyContainer; it plays forward when the toggle turns on and in
            // reverse when it turns off.
            mTweenPosition = GetChild<TweenPosition>("BodyContainer");

            mUIMapBtn = GetChild<UIButton>("BodyContainer/MiniMap");
            if (mUIMapBtn != null)
            {
                EventDelegate.Add(mUIMapBtn.onClick, OnClickTip);
            }

            mMailButton = GetChild<UIButton>("BodyContainer/Mail",true);
            mMailCount = GetChild<UILabel>("BodyContainer/MailCount",true);
            mMailRedPoint = GetChild<UISprite>("BodyContainer/RedPoint",false);

            mMapOccupyButton = GetChild<UIButton>("BodyContainer/MapOccupyButton",false);
            if(mMapOccupyButton != null)
            {
                EventDelegate.Add(mMapOccupyButton.onClick, OnClickFightApply);
            }

            // Starts with both red dots hidden and mIsRedPointShowed false, before the mail
            // handler is registered.
            ShowMailRedPoint(false);
            // 点击事件
            if (mMailButton != null)
            {
                EventDelegate.Add(mMailButton.onClick, OnClickMail);
            }
        }


        public void ShowOccupyInfoButton(bool isShow)
        {
			if(mMapOccupyButton!=null)
			{
				mMapOccupyButton.isVisible=isShow;
			}
		}

        private void OnClickFightApply()
        {
            MainUILogic.Instance().OpenOccupyInfoDialog();
        }

        /// <summary>
        /// 展开地图
        /// </summary>
        void OnChangeFoldout()
        {
			// A toggle that is on plays the tween forward; a toggle that is off plays it back. The
			// header dot is then recomputed from the stored mail state: it shows only when mail is
			// flagged and the toggle is on, the same rule ShowMailRedPoint applies through
			// IsToggleFold.
			if(mTweenPosition!=null)
			{
				if (mMapToggle.value)
					mTweenPosition.PlayForward();
				else
					mTweenPosition.PlayReverse();
			}

			if (mHeadRedPoint != null)
			{
				mHeadRedPoint.isVisible = mIsRedPointShowed && mMapToggle.value;
			}
        }

        void OnClickTip()
        {
            BigMapLogic.Instance().OpenBigMapDialog(0);
        }
        /// <summary>
        /// 点击邮件按钮
        /// </summary>
        void OnClickMail()
        {
            MailLogic.Instance().OnTriggerOpenMail();
        }

        public void SetMailCount(string mailCount)
        {
            if (mMailCount != null)
            {
                // A null or empty count hides the label; any other text, for example "3", shows
                // it.
                mMailCount.isVisible = string.IsNullOrEmpty(mailCount) == false;
                mMailCount.text = mailCount;
            }
        }

        /// <summary>
        /// Holds the last value passed to ShowMailRedPoint, so OnChangeFoldout can redo the header
        /// dot without the caller.
        /// </summary>
        bool  mIsRedPointShowed = false;
        public void ShowMailRedPoint(bool show)
        {
            mIsRedPointShowed = show;
			if (mHeadRedPoint != null)
			{
				// With the toggle on, or with no toggle found, IsToggleFold is false and the
				// header dot follows show. With the toggle off, the header dot stays hidden while
				// the body dot still follows show.
				mHeadRedPoint.isVisible = !IsToggleFold() && show ;
			}
			if(mMailRedPoint != null)
			{
				mMailRedPoint.isVisible = show;
			}
        }

        /// <summary>
        /// Folded means the toggle is off; without a toggle, the panel counts as unfolded.
        /// </summary>
        private bool IsToggleFold()
        {
            if (mMapToggle != null)
            {
                return !mMapToggle.value;
            }

            return false;
        }

        /// <summary>
        /// 设置小地图名
        /// </summary>
        public void SetMapName(string mapName)
        {
            if (mMapNameLabel != null)
            {
                mMapNameLabel.text = mapName;
            }
        }

        /// <summary>
        /// 设置小地图人物位置
        /// </summary>
        public void SetSceneLocation(string location)
        {
            if (mLocationLabel != null)
            {
                mLocationLabel.text = location;
            }
        }

        /// <summary>
        /// 设置地图图标显隐
        /// </summary>
        public void SetMapPointVisible(bool visible)
        {

        }

        /// <summary>
        /// 设置小地图贴图
        /// </summary>
        public void SetMapImage(string name)
        {
            if (mMapImage != null)
            {
                mMapImage.SetTexture(name, 399);
            }
        }

        /// <summary>
        /// 设置小地图UV
        /// </summary>
        public void SetMapImageUV(Rect uv)
        {
            if (mMapImage != null)
            {
                mMapImage.SetTextureUVRect(uv);
            }
        }

        /// <summary>
        /// Returns 0 when the image component is missing; GetMapHeight does the same.
        /// </summary>
        public float GetMapWidth()
        {
            if (mMapImage != null)
            {
                return mMapImage.GetTextureWidth();
            }

            return 0f;
        }

        public float GetMapHeight()
        {
            if (mMapImage != null)
            {
                return mMapImage.GetTextureHeight();
            }

            return 0f;
        }

        /// <summary>
        /// 设置小地图上箭头位置
        /// </summary>
        public void SetLocationPointer(Vector3 location)
        {
            // The location is applied as the pointer's local position inside the UIMap.
            if (mMapWindow != null)
            {
                mMapWindow.SetMainPointer(location);
            }
        }

        /// <summary>
        /// 设置地图里主角内箭头显示
        /// </summary>
        public void SetMainPointerVisible(bool visible)
        {
            if (null != mMapWindow)
            {
                mMapWindow.SetMainPointerVisible(visible);
            }
        }

        /// <summary>
        /// 小地图添加图标 add
        /// </summary>
        private void AddSmallMapPoint(ushort type, MapPointItemData itemData)
        {
            if (mMapWindow != null)
            {
                mMapWindow.AddMapUnit(type, itemData);
            }
        }

        /// <summary>
        /// 小地图移除图标 remove
        /// </summary>
        private void RemoveSmallMapPoint(ushort type, ulong roleID)
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemoveMapUnit(type, roleID);
            }
        }

        private void UpdateSmallMapPoint(ushort type, MapPointItemData itemData)
        {
            if (mMapWindow != null)
            {
                mMapWindow.UpdateMapUnit(type, itemData);
            }
        }

        private void RemoveAllSmallMapPoint(ushort type)
        {
            if (mMapWindow != null)
            {
                mMapWindow.RemoveAllMapUnit(type);
            }
        }

        /// <summary>
        /// Same construction as BigMapDialog.AddMapPoint: a pooled MapPointItemData is filled,
        /// needSetSize is set only for Type_Collect, and the object is handed to UIMap under its
        /// type and roleID.
        /// </summary>
        public void AddMapPoint(ulong roleID, ushort mapPointType, string name, Vector3 location, float width = 28f, float height = 28f, float rotate = 0)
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
                AddSmallMapPoint(mapPointType, data);
            }
		}

        /// <summary>
        /// Replaces the marker whose roleID matches within that type; UIMap ignores a type at or
        /// above Type_Max.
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
                UpdateSmallMapPoint(mapPointType, data);
            }
		}

		public void RemoveMapPoint(ulong roleID, ushort mapPointType)
        {
            if (mMapWindow != null)
            {
                RemoveSmallMapPoint(mapPointType, roleID);
            }
        }

        public void RemoveAllMapPoint()
        {
            if (mMapWindow != null)
            {
                // Type_Null makes UIMap clear every marker type at once; unlike BigMapDialog, no
                // type is kept.
                mMapWindow.RemoveAllMapUnit((ushort)EMapPointType.Type_Null);
            }
        }

        public override void Clear()
        {
            base.Clear();
            // The texture is reset to an empty name after the base clear, through the same
            // null-checked setter.
            SetMapImage(string.Empty);
            
		}
    }
}
