/*
 * Scene-wide UI helper reached through a static instance that Awake sets. It finds the 2D and 3D
 * UI cameras and the GUIRoot object by name. It converts positions between world space, screen
 * space, viewport space and UI space by chaining the main camera, the 2D UI camera and the 3D UI
 * camera. Update compares the screen size with the last seen values and raises onScreenSizeChange
 * when it differs. It also keeps a widget inside the screen and queries NGUI input state.
 */
namespace Engine.UI
{
    using UnityEngine;

    public class UIManager : MonoBehaviour
    {
        private const float POSZ = -8;
        private const int UI_WIDTH = 1280;

        private const int UI_HEIGHT = 720;

        private static UIManager _instance = null;

        private Camera m_camera;
        private Camera _camera2D;
        private UICamera uiCamera;
        private int _curScreenWidth = 0;
        private int _curScreenHeight = 0;
        private UIRoot _uiroot;
        private GameObject _uiRootRT;

        public delegate void DelegateScreenSizeChange();
        public event DelegateScreenSizeChange onScreenSizeChange;

        private float _uiScale = 0.0027f;

        public static UIManager Instance()
        {
            // Returns the manager whose Awake ran last, or null before any Awake.
            return _instance;
        }

        void Awake()
        {
            _instance = this;
            
            // These lookups use object names. A camera that is not found leaves its field null,
            // and the methods that use that field do not check for null.
            GameObject uiroot = GameObject.Find("3DUICamera");
            if (uiroot)
                m_camera = uiroot.GetComponent<Camera>();
            
            uiroot = GameObject.Find("2DUICamera");
            if (uiroot)
            {
                _camera2D = uiroot.GetComponent<Camera>();
                uiCamera = uiroot.GetComponent<UICamera>();
            }
            
            _uiRootRT = GameObject.Find("GUIRoot");
            if (_uiRootRT != null)
            {
                _uiroot = _uiRootRT.GetComponent<UIRoot>();
            }

            // Reference scale: 2 divided by the 720 layout height, about 0.00278. GetUIScale
            // compares the root's real scale against it.
            _uiScale = 2f / UI_HEIGHT;
        }
        
        public Camera Get2DCamera()
        {
            return _camera2D;
        }

        public void Enable3DUICamera(bool bEnable)
        {
            m_camera.enabled = bEnable;
        }

        public bool IsMouseOnUI()
        {
            Vector3 raySource = Input.mousePosition;

            // True when NGUI's raycast from the mouse position hits a UI collider.
            return UICamera.Raycast(raySource);
        }

        public bool IsInputing()
        {
            return UICamera.inputHasFocus && UIInput.selection != null;
        }
        
        void Start ()
        {
        }

        void Update()
        {
            // The stored size starts at 0, so the first Update with a real screen size raises the
            // event once.
            if (_curScreenWidth != Screen.width || _curScreenHeight != Screen.height)
            {
                _curScreenWidth = Screen.width;
                _curScreenHeight = Screen.height;
                
                if (this.onScreenSizeChange != null)
                    this.onScreenSizeChange();
            }
        }
        
        /// <summary>
        /// Resets the drag.
        /// 停止UIScrollView拖动操作
        /// </summary>
        /// <param name='go'>
        /// 拖动的UIScrollView GameObject
        /// </param>
        public void ResetDrag(GameObject go)
        {
            //消息会传递到下一帧被按下的ui预设上，造成误操作
            if(UICamera.selectedObject == go)
            {
                UICamera.selectedObject = null;
            }
            UICamera.isDragging = false;
            Input.ResetInputAxes();
        }
        
        public float GetUIScale()
        {
            if (_uiRootRT != null)
            {
                // If the root's y scale is twice the reference, about 0.00556, the result is 2.
                return _uiRootRT.transform.localScale.y / _uiScale;
            }
            
            return _uiScale;
        }
        
        public Vector3 WorldTo2DUIPos(Vector3 vecWorldPos)
        {
        	// Projects through the main camera to screen space, drops the depth, and converts back
        	// through the 2D UI camera.
        	Vector3 v = Camera.main.WorldToScreenPoint(vecWorldPos);
			v.z = 0;
			Vector3 uiPos = _camera2D.ScreenToWorldPoint(v);
			return uiPos;
        }
        
        public Vector3 UIPosTo3DCameraWorldPos(GameObject uigo,Vector3 vecUIPos)
        {
            // Chains UI local to UI world, then to screen through the 2D camera, then to a world
            // point of the 3D UI camera.
            Vector3 vecUIWorldPos = UIPosToWorldPos(uigo, vecUIPos);
            vecUIWorldPos = UIWorldPosToUIScreenPos(vecUIWorldPos);
            return UIScreenTo3DWorldPos(vecUIWorldPos);
        }
        
        /// <summary>
        /// Converts UI space local position to worldspace position
        /// 转换UI局部坐标到worldspace
        /// </summary>
        public Vector3 UIPosToWorldPos(GameObject uigo, Vector3 point)
        {
            return uigo.transform.TransformPoint(point);
        }
        
        /// <summary>
        /// Converts UI worldspace position to Screen space position
        /// 转换UI Worldspace 转到Screen空间坐标
        /// </summary>
        public Vector3 UIWorldPosToUIScreenPos(Vector3 uiworldpos)
        {
            return _camera2D.WorldToScreenPoint(uiworldpos);
        }
        
        /// <summary>
        /// Converts UI Screen position to worldSpace position
        /// 转换UI screen 空间坐标转到UI worldspace空间坐标
        /// </summary>
        public Vector3 UIScreenPosToUIWorldSpace(Vector3 point)
        {
            return _camera2D.ScreenToWorldPoint(point);
        }

        public Vector3 UIWorldPosToViewPort(Vector3 uiworldpos)
        {
            return _camera2D.WorldToViewportPoint(uiworldpos);
        }
        
        /// <summary>
        /// Converts UI viewport to UI world position
        /// 转换UI viewport坐标到UI worldspace坐标
        /// </summary>
        public Vector3 UIViewPortToUIWorldPos(Vector3 viewport)
        {
            return _camera2D.ViewportToWorldPoint(viewport);
        }
        
        public Vector3 UIScreenTo3DWorldPos(Vector3 uiscreenpos)
        {
            Vector3 viewport = _camera2D.ScreenToViewportPoint(uiscreenpos);
            // Because POSZ is -8, the point is placed 8 units in front of the 3D UI camera.
            viewport.z = -POSZ;       
            return m_camera.ViewportToWorldPoint(viewport);
        }
        
        /// <summary>
        /// One shared buffer used by every call to RestrictionScreen.
        /// </summary>
        private static Vector3 pos = Vector3.one;
        /// <summary>
        /// 保证UI窗体不会移出屏幕之外
        /// </summary>
        /// <param name="uiWidget">UI component</param>
        public void RestrictionScreen(UIWidget uiWidget)
        {
            if (uiWidget == null)
            {
                return;
            }
            Transform trans = uiWidget.transform;
            float x = trans.localPosition.x;
            float y = trans.localPosition.y;

            float uiWidth = uiWidget.width;
            float uiHeight = uiWidget.height;
            
            // Converts the widget size into the units of the half-screen bounds below, using the
            // camera's orthographic size taken in the parent's scale.
            float fOrthoSize = _camera2D.orthographicSize / trans.parent.lossyScale.y;
            float orthoToUISize = Screen.height * 0.5f / fOrthoSize;
            uiHeight = uiHeight * orthoToUISize;
            uiWidth = uiWidth * orthoToUISize;

            float halfX = (Screen.width/ 2f);
            float halfY = (Screen.height / 2f);

            // Left and top are clamped first, then right and bottom, so the bottom wins if the
            // widget is taller than the screen. With a width of 1280, halfX is 640 and x = -700
            // becomes -640.
            if (x < -(halfX))
            {
                x = -halfX;
            }

            if (y > (halfY))
            {
                y = (halfY);
            }

            if (x + (uiWidth) > halfX)
            {
                x = halfX - uiWidth;
            }

            if (y - (uiHeight) < -halfY)
            {
                // The position is treated as the top-left corner: y is kept at least one height
                // above the bottom edge.
                y = -halfY + (uiHeight); 
            }
            
            pos.x = x;
            pos.y = y;
            pos.z = 0;

            trans.localPosition = pos;
        }
    };
}
