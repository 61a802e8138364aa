/*
 * Converts between scene coordinates (x, z) and positions on a map widget whose origin is its
 * centre, for one scene at a time. Setting mSceneID loads that scene's MapDisplay, which supplies
 * the image path, the name and the scene size that every conversion divides by. Changing the
 * centre position or a clip scale raises mScaleChange and mLocationIsChange and marks the cached
 * UV rect stale; GetUIMapUV then rebuilds the rect only when asked. The class only raises
 * mSceneNeedRefresh and mLocationIsChange; callers read and clear them.
 */
using Data;
using Engine.Utility;
using UnityEngine;

namespace Game.GameLogic
{
    public class MapHelper
    {
        private ushort _sceneID = 0;							//当前地图ID
        private float _centerCurrentX = 0;							//当前小地图中心X轴坐标
        private float _centerCurrentY = 0;							//当前小地图中心Y轴坐标
        private float _centerWidth = 0;								//当前小地图UI中心X
        private float _centerHeight = 0;							//当前小地图UI中心Y
        private float _rightClipScale = 1.0f;						//右侧比例
        private float _bottomClipScale = 1.0f;						//底部比例

        private bool _isSceneNeedRefresh = false;
        private bool _isScaleChange = false;				        //是否重新计算截取坐标
        private bool _locationIsChange = false;						//是否需要刷新自身坐标

        /// <summary>
        /// true means _uvRect is up to date; setters set it to false so the next GetUIMapUV
        /// recalculates.
        /// </summary>
        private bool _isUVReCal = false;					//UVRect是否需要重新计算
        private MapDisplay _mapDisplay = null;             //  地图数据
        /// <summary>
        /// Covers the whole texture by default.
        /// </summary>
        private Rect _uvRect = new Rect(0, 0, 1, 1);            //UVRect 用于NGUI的UIRoot的Texture.uvRect

        /// <summary>
        /// The UV cache starts out marked valid with the full rect, so nothing is cropped until a
        /// centre or clip setter runs.
        /// </summary>
        public MapHelper()
        {
            _sceneID = 0;
            _centerCurrentX = 0;
            _centerCurrentY = 0;
            _centerWidth = 0;
            _centerHeight = 0;
            _rightClipScale = 1.0f;
            _bottomClipScale = 1.0f;
            _isSceneNeedRefresh = false;
            _isScaleChange = false;
            _locationIsChange = false;
            _isUVReCal = true;
            _mapDisplay = null;
            _uvRect = new Rect(0, 0, 1, 1);
        }

        /// <summary>
        /// 地图ID，改变则重设地图数据
        /// </summary>
        public ushort mSceneID                 
        {
            get
            {
                return _sceneID;
            }
            set
            {
                // Assigning the same id changes nothing and raises no flags. Any new id, including
                // 0, reloads the display data. If none is found for that id, the name and path are
                // empty and the scene size is 0.
                if (_sceneID == value)
                {
                    return;
                }

                _sceneID = value;
                _mapDisplay = MapDisplayData.Instance().GetMapDisplay(_sceneID);
                mSceneNeedRefresh = true;
                mScaleChange = true;
                mLocationIsChange = true;
                _isUVReCal = false;
            }
        }

        /// <summary>
        /// 获取地图姓名
        /// </summary>
        /// <returns></returns>
        public string GetMapName()
        {
            if (null == _mapDisplay)
            {
                return string.Empty;
            }
            return _mapDisplay.LogicMapName;
        }


        /// <summary>
        /// 获取地图资源路径
        /// </summary>
        /// <returns></returns>
        public string GetMapPath()
        {
            if (null == _mapDisplay)
            {
                return string.Empty;
            }
            return _mapDisplay.MiniMapResource;
        }

        /// <summary>
        /// 地图X轴中心位置，设置则UV值需要重新计算
        /// </summary>
        public float mCenterCurrentX
        {
            get
            {
                return _centerCurrentX;
            }
            set
            {
                // float.Epsilon is the smallest positive float, so only practically identical
                // values are skipped. Any real move raises the flags.
                if (Mathf.Abs(_centerCurrentX - value) <= float.Epsilon)
                {
                    return;
                }
                _centerCurrentX = value;
                mScaleChange = true;
                mLocationIsChange = true;
                _isUVReCal = false;
            }
        }


        /// <summary>
        /// 地图Y轴中心位置，设置则UV值需要重新计算
        /// </summary>
        public float mCenterCurrentY
        {
            get
            {
                return _centerCurrentY;
            }
            set
            {
                if (Mathf.Abs(_centerCurrentY - value) <= float.Epsilon)
                {
                    return;
                }
                _centerCurrentY = value;
                mScaleChange = true;
                mLocationIsChange = true;
                _isUVReCal = false;
            }
        }


        /// <summary>
        /// 获取地图宽度
        /// </summary>
        /// <returns></returns>
        public float GetSceneWidth()
        {
            if (null == _mapDisplay)
            {
                return 0;
            }
            return _mapDisplay.MiniMapWidth;
        }

        /// <summary>
        /// 获取地图长度
        /// </summary>
        /// <returns></returns>
        public float GetSceneHeight()
        {
            if (null == _mapDisplay)
            {
                return 0;
            }
            return _mapDisplay.MiniMapHeight;
        }

        /// <summary>
        /// UI地图宽
        /// </summary>
        public float mCenterWidth
        {
            get
            {
                return _centerWidth;
            }
            // There is no equality check here, so every assignment raises mLocationIsChange.
            set
            {
                _centerWidth = value;
                mLocationIsChange = true;
            }
        }


        /// <summary>
        /// UI地图长
        /// </summary>
        public float mCenterHeight
        {
            get
            {
                return _centerHeight;
            }
            set
            {
                _centerHeight = value;
                mLocationIsChange = true;
            }
        }

        /// <summary>
        /// 右侧截断比，设置则UV值需要重新计算
        /// </summary>
        public float mRightClipScale
        {
            get
            {
                return _rightClipScale;
            }
            set
            {
                if (Mathf.Abs(_rightClipScale - value) <= float.Epsilon)
                {
                    return;
                }
                _rightClipScale = value;
                mScaleChange = true;
                mLocationIsChange = true;
                _isUVReCal = false;
            }
        }

        /// <summary>
        /// 底部截断比，设置则UV值需要重新计算
        /// </summary>
        public float mBottomClipScale
        {
            get
            {
                return _bottomClipScale;
            }
            set
            {
                if (Mathf.Abs(_bottomClipScale - value) <= float.Epsilon)
                {
                    return;
                }
                _bottomClipScale = value;
                mScaleChange = true;
                mLocationIsChange = true;
                _isUVReCal = false;
            }
        }


        /// <summary>
        /// 小地图大地图图片是否需要刷新
        /// </summary>
        public bool mSceneNeedRefresh
        {
            get
            {
                return _isSceneNeedRefresh;
            }
            set
            {
                _isSceneNeedRefresh = value;
            }
        }

        /// <summary>
        /// 是否重新计算截取坐标
        /// </summary>
        public bool mScaleChange
        {
            get
            {
                return _isScaleChange;
            }
            set
            {
                _isScaleChange = value;
            }
        }

        /// <summary>
        /// 是否需要刷新自身坐标
        /// </summary>
        public bool mLocationIsChange
        {
            get
            {
                return _locationIsChange;
            }
            set
            {
                _locationIsChange = value;
            }
        }


        /// <summary>
        /// 获取实例化后的地图数据
        /// </summary>
        /// <returns></returns>
        public MapDisplay GetMapDisplay()
        {
            return _mapDisplay;
        }

        /// <summary>
        /// 获取上侧uv值
        /// </summary>
        /// <returns></returns>
        public Rect GetUIMapUV()
        {
            if (!_isUVReCal)
            {
                _isUVReCal = true;
                CalUV(ref _uvRect);
            }
            return _uvRect;
        }


        /// <summary>
        /// The visible fraction is 1/clipScale clamped to [0,1], and the window is centred on the
        /// current position but kept inside the texture. For example, with scale 2 and scene width
        /// 1000, the fraction is 0.5 and the half-width 0.25. A centre x of 100 gives 0.1 - 0.25 =
        /// -0.15, which clamps to 0. A centre x of 900 gives 0.65, which clamps to 1 - 0.5 = 0.5.
        /// </summary>
        private void CalUV(ref Rect uvRect)
        {
            float totalWidth = Mathf.Clamp01(1 / _rightClipScale);
            float totalHeight = Mathf.Clamp01(1 / _bottomClipScale);

            float halfWidth = totalWidth / 2f;
            float halfHeight = totalHeight / 2f;

            float aimX = _centerCurrentX / GetSceneWidth();
            float aimY = _centerCurrentY / GetSceneHeight();

            float x1 = aimX - halfWidth;
            float y1 = aimY - halfHeight;

            x1 = (x1 < 0) ? 0 : ((x1 > (1 - totalWidth)) ? (1 - totalWidth) : x1);
            y1 = (y1 < 0) ? 0 : ((y1 > (1 - totalHeight)) ? (1 - totalHeight) : y1);

            uvRect.x = x1;
            uvRect.y = y1;
            uvRect.width = totalWidth;
            uvRect.height = totalHeight;
        }

        /// <summary>
        /// UI上的位置转为场景中的坐标
        /// </summary>
        /// <param name="uiPos"></param>
        /// <param name="x"></param>
        /// <param name="z"></param>
        public void CalScenePosFromUIPos(ref Vector3 uiPos, out float x, out float z)
        {
            x = 0;
            z = 0;

            float scaleX = uiPos.x / mCenterWidth + 0.5f;
            float scaleZ = uiPos.y / mCenterHeight + 0.5f;

            scaleX = MathUtils.Clamp(scaleX, 0, 1);
            scaleZ = MathUtils.Clamp(scaleZ, 0, 1);

            if (_rightClipScale != 1.0f || _bottomClipScale != 1.0f)
            {
                float totalWidth = Mathf.Clamp01(1 / _rightClipScale);
                float totalHeight = Mathf.Clamp01(1 / _bottomClipScale);

                UnityEngine.Rect uvRect = GetUIMapUV();

                scaleX = scaleX * totalWidth + uvRect.x;
                scaleZ = scaleZ * totalHeight + uvRect.y;
            }

            x = scaleX * GetSceneWidth();
            z = scaleZ * GetSceneHeight();
        }



        /// <summary>
        /// 根据场景位置计算UI位置，计算失败则返回false
        /// </summary>
        /// <param name="uiPos"></param>
        /// <param name="sceneX"></param>
        /// <param name="sceneZ"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public bool CalUIPosFromScenePos(ref Vector3 uiPos, float sceneX, float sceneZ, float width = 0, float height = 0)
        {
            uiPos.x = 0;
            uiPos.y = 0;

            float scaleX = sceneX / GetSceneWidth();
            float scaleY = sceneZ / GetSceneHeight();

            scaleX = MathUtils.Clamp(scaleX, 0, 1);
            scaleY = MathUtils.Clamp(scaleY, 0, 1);

            if (_rightClipScale != 1.0f || _bottomClipScale != 1.0f)
            {
                float totalWidth = Mathf.Clamp01(1 / _rightClipScale);
                float totalHeight = Mathf.Clamp01(1 / _bottomClipScale);

                UnityEngine.Rect uvRect = GetUIMapUV();

                scaleX = (scaleX - uvRect.x) / totalWidth;
                scaleY = (scaleY - uvRect.y) / totalHeight;
            }

            float tmpWidth = width / 2.0f / mCenterWidth;
            float scaleXMin = tmpWidth;
            float scaleXMax = 1 - tmpWidth;
            float tmpHeight = height / 2.0f / mCenterHeight;
            float scaleYMin = tmpHeight;
            float scaleYMax = 1 - tmpHeight;

            if (scaleX <= scaleXMin || scaleX >= scaleXMax)
            {
                return false;
            }
            if (scaleY <= scaleYMin || scaleY >= scaleYMax)
            {
                return false;
            }

            scaleX -= 0.5f;
            scaleY -= 0.5f;

            uiPos.x = scaleX * mCenterWidth;
            uiPos.y = scaleY * mCenterHeight;

            // A NaN result is replaced by the centre, but the method still returns true.
            if (float.IsNaN(uiPos.x) || float.IsNaN(uiPos.y))
            {
                uiPos.x = 0;
                uiPos.y = 0;
            }

            return true;
        }
    }
}
