/*
 * Plays floating combat numbers for one unit and recycles both the numbers and the panels that
 * hold them. Awake builds one pool of CombatFXDigit per effect type from the panel's CombatFX1 to
 * CombatFX4 children. PlayFX takes a digit from the type's pool and registers that type's
 * completion handler, which returns CombatFXDigit.current to the same pool when the digit
 * finishes. Panels live in a static stack: InitPool pre-creates them, FromPool pops or
 * instantiates one, and ToPool parks it under the RecylePool object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;
using Engine.Pool;

namespace World.AoI
{

public class HudFXPanel : UIComponent {
    #region FXType
    /// <summary>
    /// Effect types double as indices into _fxPoolList and as the fixed indices the completion
    /// handlers use.
    /// </summary>
    public const Int32 FXTYPE_NORMAL = 0;
    public const Int32 FXTYPE_CRITICAL = 1;
    public const Int32 FXTYPE_DODGE = 2;
    public const Int32 FXTYPE_CURE = 3;
    public const Int32 FXTYPE_COUNT = 4;
    #endregion

    #region ResourcsName
    private const string HUDFXPANEL_NAME = "HudFXPanel.dat";
    private const string HUDFXPANEL_PATH = "media/UI/";
    private const string HUDFXPANEL_FULLNAME = "media/UI/HudFXPanel.dat";
    #endregion

    /// <summary>
    /// Number of panels InitPool pre-creates, not digits per pool.
    /// </summary>
    private const Int32 MAX_FX_POOL_COUNT = 30;
    private List<GameObjectPool<CombatFXDigit>> _fxPoolList;
    private List<GameObject> _fxPrefabList;

    public HudFXPanel()
    { }

    #region Pooled Resource Operate
    /// <summary>
    /// Shared by every panel and used as a stack, last in first out.
    /// </summary>
    private static List<HudFXPanel> _pool = new List<HudFXPanel>();
    private static GameObject _recylePool = null;
    public static bool initDepComplete = false;
    #endregion

    protected override void Awake()
    {
        base.Awake();

        _fxPoolList = new List<GameObjectPool<CombatFXDigit>>();
        _fxPrefabList = new List<GameObject>();

        for (Int32 i = 0; i < FXTYPE_COUNT; i++)
        {
            // Type i uses child CombatFX(i+1); a missing child is skipped and added to neither
            // list.
            var fxObj = GetChildObject("CombatFX" + (i+1), true);
            if (fxObj == null)
            {
                continue;
            }
            _fxPrefabList.Add(fxObj);
            _fxPoolList.Add(new GameObjectPool<CombatFXDigit>(fxObj, gameObject));
        }
    }

    // 混合战斗播放
    public void PlayFX(
        Int32 fxType,
        string prefix,
        string postfix,
        Int32 impact,
        string parrySprite)
    {
        // A type at or past the pool count is logged by GetFXPool and nothing plays.
        GameObjectPool<CombatFXDigit> fx_pool = GetFXPool(fxType);
        if (fx_pool == null)
        {
            return;
        }

        CombatFXDigit df = fx_pool.FromPool();
        df.Visible = true;
        switch (fxType)
        {
            case FXTYPE_NORMAL:
                // The handler is added to this digit's onComplete; when it fires,
                // CombatFXDigit.current tells the handler which digit to return.
                EventDelegate.Add(df.onComplete, OnCombatFXNormalDone);
                break;
            case FXTYPE_CRITICAL:
                EventDelegate.Add(df.onComplete, OnCombatFXCriticalDone);
                break;
            case FXTYPE_DODGE:
                EventDelegate.Add(df.onComplete, OnCombatFXDodgeDone);
                break;
            case FXTYPE_CURE:
                EventDelegate.Add(df.onComplete, OnCombatFXCureDone);
                break;
        }

        // Digit text and sprite are set last, after visibility and the handler are in place.
        df.SetDigit(prefix, postfix, impact, parrySprite);
    }

    private GameObjectPool<CombatFXDigit> GetFXPool(int index)
    {
        if (index >= _fxPoolList.Count)
        {
            Module.Log.Error("CombatFXDialog.GetFXPool inde out of range:"  + index);
            return null;
        }
        return _fxPoolList[index];
    }

    private GameObject GetFXPrefab(int index)
    {
        if (index >= _fxPrefabList.Count)
        {
            Module.Log.Error("CombatFXDialog.GetFXPrefab index out of range:" + index);
            return null;
        }
        return _fxPrefabList[index];
    }

    private void OnCombatFXNormalDone()
    {
        // Index 0 matches FXTYPE_NORMAL; the other handlers use 1 to 3 in the same order as the
        // constants.
        GameObjectPool<CombatFXDigit> fx_pool = GetFXPool(0);
        if (fx_pool == null)
        {
            return;
        }          
        fx_pool.ToPool(CombatFXDigit.current);        
    }

    private void OnCombatFXCriticalDone()
    {
        GameObjectPool<CombatFXDigit> fx_pool = GetFXPool(1);
        if (fx_pool == null)
        {
            return;
        }
        fx_pool.ToPool(CombatFXDigit.current);   
    }

    private void OnCombatFXDodgeDone()
    {
        GameObjectPool<CombatFXDigit> fx_pool = GetFXPool(2);
        if (fx_pool == null)
        {
            return;
        }
        fx_pool.ToPool(CombatFXDigit.current);
    }

    private void OnCombatFXCureDone()
    {
        GameObjectPool<CombatFXDigit> fx_pool = GetFXPool(3);
        if (fx_pool == null)
        {
            return;
        }
        fx_pool.ToPool(CombatFXDigit.current);
    }

    public static HudFXPanel FromPool()
    {
        HudFXPanel hudFXPanel;
        // Reuses the most recently pooled panel; otherwise a new one is instantiated from the
        // resource, and null is returned if that fails.
        if (_pool.Count > 0)
        {
            hudFXPanel = _pool[_pool.Count - 1];
            _pool.RemoveAt(_pool.Count - 1);
        }
        else
        {
            GameObject hudFXPanelGO = ResourceManager.Instance().Instantiate(HUDFXPANEL_FULLNAME);
            if (hudFXPanelGO == null)
            {
                return null;
            }
            hudFXPanelGO.SetActive(true);

            hudFXPanel = hudFXPanelGO.AddComponent<HudFXPanel>();
        }

        return hudFXPanel;
    }

    public static void ToPool(HudFXPanel hudFXPanel)
    {
        if (hudFXPanel == null)
        {
            return;
        }
        // Reset runs before the duplicate check, so a panel already in the pool is still
        // reparented but not added twice.
        hudFXPanel.Reset();

        if (_pool.IndexOf(hudFXPanel) != -1)
        {
            return;
        }

        _pool.Add(hudFXPanel);
    }

    public static void InitPool()
    {
        // Stops at the first failed instantiation, leaving the pool with whatever was made so far.
        for (int i = 0; i < MAX_FX_POOL_COUNT; i++)
        {
            GameObject hudFXPanelGO = ResourceManager.Instance().Instantiate(HUDFXPANEL_FULLNAME);
            if (hudFXPanelGO == null)
            {
                return;
            }
            hudFXPanelGO.SetActive(true);

            var hudFXPanel = hudFXPanelGO.AddComponent<HudFXPanel>();

            ToPool(hudFXPanel);
        }
    }

    public HudFXPanel Reset()
    {
        // The RecylePool object is looked up once by name and cached in a static field shared by
        // all panels.
        if (_recylePool == null)
        {
            _recylePool = GameObject.Find("RecylePool");
        }

        transform.parent = _recylePool.transform;

        return this;
    }
}

} // namespace World.AoI
