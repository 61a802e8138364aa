/*
 * Owns the UI layer roots (common, exclusive, always-show and mask) under one singleton object. It
 * decides where each dialog is parented and which layers are visible when a dialog opens or
 * closes. Dialog.Show and Close call ShowDialog and CloseDialog. These look up the panel's layer
 * in UIPanelData by the name of the dialog's parent, reparent that container, swap the common and
 * exclusive layers, raise the mask and show-change callbacks, and fire the dialog's own open or
 * close event. An exclusive panel hides the common layer until no exclusive dialog remains active.
 * The manager also keeps a name map of panels added by hand.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using Engine.Utility;
using Engine;
using Engine.Pool;
using Engine.Utility;
using UnityEngine;
using Data;

using Game;
using Game.UI;

//面板管理及层级逻辑类
namespace Game.UI
{
    public class DialogManager : MonoBehaviour
    {
        private static DialogManager s_instance;
        
        /// <summary>
        /// Raised with the new visibility whenever the common layer is toggled through ShowLayer or
        /// ChangeLayerVisible. excludeLayerChange does the same for the exclusive layer.
        /// </summary>
        public Callback<bool> commonLayerChange;           // common layer change callback
        public Callback<bool> excludeLayerChange;           // exclude layer change callback
        //面板显示隐藏变化
        public Callback<string, bool> dialogShowChange;
        //打开一个阻挡面板
        public Callback openMaskDialog;
        //关闭一个阻挡面板
        public Callback closeMaskDialog;
        //打开一个阻挡面板
        public Callback openLowLayerMaskDialog;
        //关闭一个阻挡面板
        public Callback closeLowLayerMaskDialog;
        //UI全部层
        private GameObject[] _allUILayer = new GameObject[LAYER_COUNT];
        //普通层
        private GameObject _commonLayer = null;
        //独立层
        private GameObject _excludeLayer;
        //总是显示层
        private GameObject _alwaysShowLayer;
        //遮罩层
        private GameObject _maskLayer;
        //动态UI面板集合
        private Dictionary<string, GameObject> _lifeManualPanels;
        //层显示标记
        private bool m_showFlag = true;
        //隐藏前各层的显示状态
        private bool[] m_layerShown = new bool[LAYER_COUNT];

        /// <summary>
        /// Unity layer names. A dialog whose GameObject is on TopUILayer gets the top mask
        /// callbacks when it opens or closes, and any other gets the low-layer ones.
        /// </summary>
        private const string GUILAYER = "GUILayer";
        private const string Ui3DLayer = "3DUILayer";
        private const string TopUiLAYER = "TopUILayer";

        /// <summary>
        /// 普通面板
        /// </summary>
        public const int LAYER_COMMON = 1;
        /// <summary>
        /// 互斥面板
        /// </summary>
        public const int LAYER_EXCLUDE = 2;

        /// <summary>
        /// 常显面板
        /// </summary>
        public const int LAYER_ALWALYS_SHOW = 3;
        /// <summary>
        /// 遮罩层
        /// </summary>
        public const int LAYER_MASK = 4;

        /// <summary>
        /// 层数量
        /// </summary>
        public const int LAYER_COUNT = 5;

        // 获取唯一实例
        public static DialogManager Instance()
        {
            return s_instance;
        }

        private void Awake()
        {
            // The last DialogManager to wake becomes the instance.
            s_instance = this;
            // _allUILayer is indexed by the LAYER_ constants. Slot 0 is never filled, so loops
            // over it meet a null entry. All four roots must exist as direct children with these
            // names, or reading .gameObject fails here.
            _allUILayer[LAYER_COMMON] = _commonLayer = base.transform.FindChild("CommonLayer").gameObject;
            _allUILayer[LAYER_MASK] = _maskLayer = base.transform.FindChild("MaskLayer").gameObject;
            _allUILayer[LAYER_EXCLUDE] = _excludeLayer = base.transform.FindChild("ExcludeLayer").gameObject;
            _allUILayer[LAYER_ALWALYS_SHOW] = _alwaysShowLayer = base.transform.FindChild("AlwaysShowLayer").gameObject;

            _lifeManualPanels = new Dictionary<string, GameObject>();
        }

        public bool IsShowCommonLayer()
        {
            return _commonLayer != null && _commonLayer.activeSelf;
        }

        public void SwitchShow()
        {
            // Hiding keeps each layer's state and showing restores it, so a layer that was hidden
            // (the common layer under an exclusive panel) stays hidden.
            m_showFlag = !m_showFlag;
            // The first call always hides, because m_showFlag starts true. That way m_layerShown
            // is filled before any show reads it.
            for (int i = 0; i < LAYER_COUNT; ++i)
            {
                GameObject obj = _allUILayer[i];
                if (obj != null)
                {
                    if (!m_showFlag)
                        m_layerShown[i] = obj.activeSelf;
                    obj.SetActive(m_showFlag && m_layerShown[i]);
                }
            }
        }

        public void ShowLayer(int layer, bool bShow)
        {
            // Indexes at or above LAYER_COUNT, the empty slot 0 and calls that change nothing all
            // return without a callback. Unlike ChangeLayerVisible, this does not notify the
            // dialogs inside the layer.
            if (layer >= LAYER_COUNT)
                return;

            GameObject layerObj = _allUILayer[layer];
            if (layerObj == null)
                return;

            if (layerObj.activeSelf == bShow)
                return;

            layerObj.SetActive(bShow);

            if (layer == LAYER_COMMON)
            {
                if (commonLayerChange != null)
                    commonLayerChange(bShow);
            }
            else if (layer == LAYER_EXCLUDE)
            {
                if (excludeLayerChange != null)
                    excludeLayerChange(bShow);
            }
        }

        public void ShowDialog(Dialog dlg, bool mutex)
        {
            if (dlg == null || dlg.gameObject == null)
            {
                Module.Log.Info("DialogManager.ShowDialog dialog empty");
                return;
            }

            dlg.gameObject.SetActive(true);
            // The dialog's parent is treated as its panel container. That object's name selects
            // the layer, and it is the object that gets reparented and rescaled. A dialog without
            // a parent is handled on its own.
            Transform dialogTransform = null;
            if (dlg.transform.parent != null)
            {
                dialogTransform = dlg.transform.parent;
            }
            else
            {
                dialogTransform = dlg.transform;
            }

            //处理层
            int layer = GetPanelLayer(dialogTransform.name);
            //优先根据是否需要遮罩设置它的父窗体
            dialogTransform.parent = GetParentTransform(dialogTransform.name, dlg.NeedTweenAnim);
            // The layer still comes from the template even when NeedTweenAnim put the container
            // under the mask layer. A tween-animated exclusive panel therefore still hides the
            // common layer.
            if (layer == LAYER_EXCLUDE)
            {
                Engine.Audio.AudioSystem.Instance().PlaySoundByID(1, 148, 1, 0f);
            }

            switch (layer)
            {
                case LAYER_EXCLUDE:
                    ChangeLayerVisible(_commonLayer, false, commonLayerChange, dlg);
                    ChangeLayerVisible(_excludeLayer, true, excludeLayerChange, dlg);
                    break;
                case LAYER_COMMON:
                    // A common dialog brings the common layer back only when the caller asked for
                    // mutex and the common layer is hidden. Otherwise the exclusive layer stays
                    // up. Always-show and mask layers change no visibility here.
                    if (mutex && !_commonLayer.activeInHierarchy)     // close exclude layer
                    {
                        ChangeLayerVisible(_excludeLayer, false, excludeLayerChange, dlg);
                        ChangeLayerVisible(_commonLayer, true, commonLayerChange, dlg);
                    }
                    break;
            }

            // Reset after reparenting, because assigning Transform.parent keeps the world scale
            // and can leave an odd local scale.
            dialogTransform.localScale = Vector3.one;

            dlg.gameObject.SetActive(true);
            if (dlg.NeedTweenAnim)
            {
                if (dlg.gameObject.layer == LayerMask.NameToLayer(TopUiLAYER))
                {
                    if (openMaskDialog != null)
                        openMaskDialog();
                }
                else
                {
                    if (openLowLayerMaskDialog != null)
                        openLowLayerMaskDialog();
                }
            }

            // Open handlers run once the dialog is active and placed. Clearing NeedOpenClose
            // afterwards makes later Show calls pass mutex as false until it is set again.
            dlg.TriggerOpen();
            dlg.NeedOpenClose = false;

            if (dialogShowChange != null)
            {
                dialogShowChange(dlg.GetDialogName(), true);
            }
        }

        private void ChangeLayerVisible(GameObject layer, bool isVisible, Callback<bool> callback, Dialog curDialog)
        {
            // Returns early when the layer already has the wanted state, so no dialog or callback
            // hears of a non-change. Inactive dialogs are included in the search, and the dialog
            // being opened or closed is skipped.
            if (layer.activeSelf == isVisible)  // no change
                return;

            layer.SetActive(isVisible);
            Dialog[] diags = layer.GetComponentsInChildren<Dialog>(true);
            if (diags != null)
            {
                foreach (Dialog diag in diags)
                {
                    if (diag != null && diag != curDialog)       // filter himself
                        diag.OnLayerVisibleChange(isVisible);
                }
            }

            if (callback != null)
                callback(isVisible);
        }

        /// <summary>
        /// 通过面板名字获取面板的UI显示层级
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private int GetPanelLayer(string name)
        {
            int layer = LAYER_COMMON;

            // A panel with no template counts as common. The record's Layer is cast as is, so a
            // template value of 4 (mask) or any unknown value falls to the common parent in
            // GetParentTransform.
            Data.UIPanelTemplate record = Data.UIPanelData.Instance().GetPanelTemplate(name);
            if (record != null)
                layer = (int)record.Layer;

            return layer;
        }

        private Transform GetParentTransform(string dialogName, bool mask)
        {
            if (mask)
                return _maskLayer.transform;

            int layer = GetPanelLayer(dialogName);
            switch (layer)
            {
                case LAYER_COMMON:
                    return _commonLayer.transform;
                case LAYER_EXCLUDE:
                    return _excludeLayer.transform;
                case LAYER_ALWALYS_SHOW:
                    return _alwaysShowLayer.transform;
                default:
                    return _commonLayer.transform;
            }
        }

        public void CloseDialog(Dialog dlg)
        {
            if (dlg == null || dlg.gameObject == null)
            {
                Module.Log.Info("DialogManager.ShowDialog dialog empty");
                return;
            }

            if (dlg.NeedTweenAnim)
            {
                if (dlg.gameObject.layer == LayerMask.NameToLayer(TopUiLAYER))
                {
                    if (closeMaskDialog != null)
                        closeMaskDialog();
                }
                else
                {
                    if (closeLowLayerMaskDialog != null)
                        closeLowLayerMaskDialog();
                }
            }

            // Deactivated before TriggerClose, so close handlers see IsShow as false.
            // GUIDialogManager may show the previous dialog from inside this call.
            dlg.gameObject.SetActive(false);

            dlg.TriggerClose();

            Transform dialogTransform = null;
            if (dlg.transform.parent != null)
            {
                dialogTransform = dlg.transform.parent;
            }
            else
            {
                dialogTransform = dlg.transform;
            }

            // Tween-animated dialogs count as the mask layer, so closing them never restores the
            // common layer. For an exclusive dialog, the common layer returns only when no other
            // exclusive dialog is still active, and the exclusive layer itself is left active.
            int layer = dlg.NeedTweenAnim ? LAYER_MASK : GetPanelLayer(dialogTransform.name);
            if (layer == LAYER_EXCLUDE && !CheckExcludeLayerVisible())    // when ExcludeLayer hide
            {
                ChangeLayerVisible(_commonLayer, true, commonLayerChange, dlg);
            }

            if (dialogShowChange != null)
            {
                dialogShowChange(dlg.GetDialogName(), false);
            }
        }

        private bool CheckExcludeLayerVisible()
        {
            // Looks two levels down: first the panel containers directly under the exclusive
            // layer, then their children. The dialog just closed was already deactivated, so it
            // does not count.
            if (_excludeLayer == null)
                return false;
            foreach (Transform item in _excludeLayer.transform)
            {
                foreach (Transform subItem in item)
                {
                    if (subItem.gameObject.activeSelf)
                        return true;
                }
            }

            return false;
        }

        public void AddPanel(string PanelName, GameObject PanelObj)
        {
            GameObject panel;
            // A name already present is logged and ignored, and the new object is left where it
            // was. Otherwise the object is reparented to the manager root.
            if (_lifeManualPanels.TryGetValue(PanelName, out panel))
            {
                Module.Log.Error("DialogManager.AddPanel exsited:" + PanelName);
                return;
            }
            PanelObj.transform.parent = base.gameObject.transform;

            _lifeManualPanels[PanelName] = PanelObj;
        }

        public GameObject TryGetPanel(string PanelName)
        {
            GameObject go;
            if (_lifeManualPanels.TryGetValue(PanelName, out go))
            {
                return go;
            }
            return null;
        }

        public void ShowMaskDialog(Dialog dlg)
        {
            if (dlg == null || dlg.gameObject == null)
            {
                Module.Log.Info("DialogManager.OpenMaskDialog dialog empty");
                return;
            }

            dlg.gameObject.SetActive(true);
            // Always uses the mask layer and skips layer switching, the mask callbacks,
            // NeedOpenClose and dialogShowChange. Only the dialog's open event is raised.
            Transform dialogTransform = null;
            if (dlg.transform.parent)
            {
                dialogTransform = dlg.transform.parent;
            }
            else
            {
                dialogTransform = dlg.transform;
            }

            dialogTransform.parent = _maskLayer.transform;
            dialogTransform.localScale = Vector3.one;
            dlg.gameObject.SetActive(true);
            dlg.TriggerOpen();
        }

        public Dialog GetDialogByName(string name)
        {
            if (String.IsNullOrEmpty(name))
                return null;

            // Names are paths below the manager in the form GetDialogName produces, such as
            // "CommonLayer/BagPanel/BagDialog", so a name without a slash is rejected. Returns
            // null when the path or its Dialog component is missing.
            int index = name.IndexOf('/');
            if (index < 0)
            {
                Module.Log.Error("DialogManager.GetDialogByName invalid name:" + name);
                return null;
            }

            Transform trans = base.transform.FindChild(name);
            if (trans == null)
                return null;

            return trans.gameObject.GetComponent<Dialog>();
        }


        public void CloseAllExcludeDialog()
        {
            // There is nothing to close while the exclusive layer is hidden.
            if (_excludeLayer == null || !_excludeLayer.activeSelf)
            {
                return;
            }

            // Closes every active dialog found under the exclusive layer.
            Dialog[] dlgs = _excludeLayer.GetComponentsInChildren<Dialog>();
            // Each CloseDialog checks the exclusive layer again. For dialogs whose template layer
            // is exclusive, the common layer comes back once the last active one has closed.
            foreach (Dialog dlg in dlgs)
            {
                if (dlg != null)
                    CloseDialog(dlg);
            }
        }
    }
}
