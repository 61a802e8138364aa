/*
 * Drives the overhead HUD of a unit: name, guild, faction, up to ten title sprites laid out in a
 * UITable, HP and power bars, a timed chat bubble and a stack of system messages. Awake finds the
 * child widgets once, and every setter skips a widget that was not found. Changes that alter the
 * table's layout only set _needReposition, and Update makes a single Reposition call on the next
 * frame however many changes came in. Panels are recycled through a static stack as in HudFXPanel,
 * with Reset clearing the content first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Engine;
using Engine.UI;

namespace World.AoI
{

public class HudPanel : UIComponent {
    /// <summary>
    /// Titles are looked up as Container/TitleSprite1 to TitleSprite10; missing ones are skipped,
    /// so _titleSprite can hold fewer than this.
    /// </summary>
    private const int MAX_TITLE_COUNT = 10;
    private const Single USER_CHAT_DURATION = 3.0F; // 3 seconds

    #region ResourcsName
    private const string hudPanelName = "HudPanel.dat";
    private const string hudPanelPath = "media/UI/";
    private const string hudPanelFullName = "media/UI/HudPanel.dat";
    #endregion

    private UILabel _roleName;
    private UIProgressBar _hp;
    private UIProgressBar _power;
    private UISprite _faction;
    private UITable _childrensContainer; 
    private UISprite _factionName;
    private List<UISprite> _titleSprite;
    private UILabel _guildName;
    private UIChatLabel _chatContent;
    private HudSystemInfo _hudSystemInfo;
    /// <summary>
    /// Seconds left for the chat bubble; any value at or below 0 means no countdown is running.
    /// </summary>
    private Single _chatDuration = -1.0F;
    /// <summary>
    /// Set by layout changes and cleared by Update after one Reposition call.
    /// </summary>
    private Boolean _needReposition = false;

    public HudPanel() {}

    protected override void Awake()
    {
        base.Awake();

        // title sprite
        _titleSprite = new List<UISprite>(MAX_TITLE_COUNT);
        for (int i = 1; i <= MAX_TITLE_COUNT; i++)
        {
            var titleSpriteComponent = GetChild<UISprite>("Container/TitleSprite" + i, false);
            if (titleSpriteComponent == null)
            {
                continue;
            }
            _titleSprite.Add(titleSpriteComponent);
        }

        // system messages
        _hudSystemInfo = AddComponentToChild<HudSystemInfo>("SystemInfoContainer", true);

        _childrensContainer = GetChild<UITable>("Container", true);
        _roleName = GetChild<UILabel>("Container/RoleName", true);
        _factionName = GetChild<UISprite>("Container/FactionName", true);
        _guildName = GetChild<UILabel>("Container/GuildName", true);        
        _hp = GetChild<UIProgressBar>("HPBar", true);
        _power = GetChild<UIProgressBar>("PowerBar", true);
        _faction = GetChild<UISprite>("Faction", true);
        _chatContent = AddComponentToChild<UIChatLabel>("ChatContent", true);
        // The chat bubble and, through FillDefaultValues, the titles start hidden; the first
        // Update lays the table out.
        ClearChatContent();

        FillDefaultValues(); 
        _needReposition = true;
    }

    public void AddSystemInfo(string info)
    {
        if (_hudSystemInfo != null)
        {
            _hudSystemInfo.AddSystemInfo(info);
        }
    }

    /// <summary>
    /// A non-empty message shows the bubble and restarts the 3-second timer, replacing any running
    /// one; null or empty hides it at once and stops the timer.
    /// </summary>
    public void SetChatContent(string content)
    {
        if (_chatContent != null)
        {
            _chatContent.Visible = true;
            _chatContent.content = content;
        }

        if (!string.IsNullOrEmpty(content))
        {
            _chatDuration = USER_CHAT_DURATION;
        }
        else
        {
            ClearChatContent();
            _chatDuration = -1.0F;
        }
    }

    /// <summary>
    /// Countdown example: 3.0 seconds at a steady 0.016-second frame takes about 188 frames before
    /// the bubble is hidden.
    /// </summary>
    void Update()
    {
        if (_needReposition)
        {
            _needReposition = false;

            if (_childrensContainer != null)
            {
                _childrensContainer.Reposition();
            }             
        }

        if (_chatDuration > 0F)
        {
            _chatDuration -= UnityEngine.Time.deltaTime;
            if (_chatDuration <= 0F)
            {                
                ClearChatContent();
            }
        }
    }

    private void ClearChatContent()
    {
        if (_chatContent != null)
        {
            _chatContent.Visible = false;
        }
    }

    public void SetFaction(string sprite)
    {
        if (_faction != null)
        {
            _faction.spriteName = sprite;
        }
    }

    public void SetGuildName(string guildName)
    {
        if (_guildName != null)
        {
            _guildName.text = guildName;
        }
    }

    public void SetFactionName(string sprite)
    {
        if (_factionName != null)
        {
            _factionName.spriteName = sprite;
        }
    }

    /// <summary>
    /// An empty sprite name hides the title and any other name shows it; either way the title's row
    /// height in the table is forced to resizeHeight and a reposition is queued.
    /// </summary>
    public void SetTitleSprite(int index, string sprite, float resizeHeight)
    {
        UISprite titleObj = GetTitleObject(index);
        if (titleObj == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(sprite))
        {
            titleObj.isVisible = false;
        }
        else
        {
            titleObj.isVisible = true;
            titleObj.spriteName = sprite;
        }

        if (_childrensContainer != null)
        {
            _childrensContainer.ForceItemHeight(titleObj.name, resizeHeight);
        }

        _needReposition = true;
    }

    private UISprite GetTitleObject(int index)
    {
        // An index past the titles found gives null, which callers treat as nothing to do.
        if (index >= _titleSprite.Count)
        {
            return null;
        }
        return _titleSprite[index];
    }

    public void SetRoleName(string roleName)
    {
        if (_roleName != null)
        {
            _roleName.text = roleName;
        }
    }

    /// <summary>
    /// The value goes straight to the progress bar with no scaling here.
    /// </summary>
    public void SetHP(float value)
    {
        if (_hp != null)
        {
            _hp.value = value;
        }
    }

    public void SetPower(float value)
    {
        if (_power != null)
        {
            _power.value = value;
        }
    }

    /// <summary>
    /// HP and power bars sit outside Container, so toggling them queues no reposition, unlike the
    /// name, guild, faction and title toggles.
    /// </summary>
    public void ShowHPBar(bool isShow)
    {
        if (_hp != null)
        {
            _hp.isVisible = isShow;
        }            
    }

    public void ShowPowerBar(bool isShow)
    {
        if (_power != null)
        {
            _power.isVisible = isShow;
        }
    }

    public void ShowRoleName(bool isShow)
    {
        if (_roleName != null)
        {
            _roleName.isVisible = isShow;
        }        
        _needReposition = true;
    }

    public void ShowGuildName(bool isShow)
    {
        if (_guildName != null)
        {
            _guildName.isVisible = isShow;
        }
        _needReposition = true;
    }

    public void ShowFactionName(bool isShow)
    {
        if (_factionName != null)
        {
            _factionName.isVisible = isShow;
        }
        _needReposition = true;
    }

    public void ShowTitleSprite(int index, bool isShow)
    {
        UISprite titleObj = GetTitleObject(index);
        if (titleObj == null)
        {
            return;
        }

        titleObj.isVisible = isShow;

        _needReposition = true;
    }

    /// <summary>
    /// Hides every title; used by Awake and by Reset.
    /// </summary>
    private void FillDefaultValues()
    {
        foreach (var titleSprite in _titleSprite)
        {
            if (titleSprite != null)
            {
                titleSprite.isVisible = false;
            }
        }        
    }

    #region Pooled Resource Operate
    private static List<HudPanel> _pool = new List<HudPanel>();
    private static GameObject _recylePool = null;
    public static bool initDepComplete = false;
    /// <summary>
    /// Pops the last pooled panel or instantiates a new one from the resource; returns null only
    /// when that instantiation fails.
    /// </summary>
    public static HudPanel FromPool()
    {

        HudPanel hudPanel;
        if (_pool.Count > 0)
        {
            hudPanel = _pool[_pool.Count - 1];
            _pool.RemoveAt(_pool.Count - 1);
        }
        else
        {
            GameObject hudPanelGO = ResourceManager.Instance().Instantiate(hudPanelFullName);
            if (hudPanelGO == null)
            {
                return null;
            }
            hudPanelGO.SetActive(true);

            hudPanel = hudPanelGO.AddComponent<HudPanel>();
        }

        return hudPanel;
    }

    /// <summary>
    /// Null is ignored; Reset always runs, and the IndexOf check keeps a panel from being pooled
    /// twice.
    /// </summary>
    public static void ToPool(HudPanel hudPanel)
    {
        if (hudPanel == null)
        {
            return;
        }

        hudPanel.Reset();

        if (_pool.IndexOf(hudPanel) != -1)
        {
            return;
        }

        _pool.Add(hudPanel);
    }

    /// <summary>
    /// Number of panels InitPool pre-creates; it stops early at the first failed instantiation.
    /// </summary>
    private const int MAX_HUD_POOL_COUNT = 30;
    public static void InitPool()
    {
        for (int i = 0; i < MAX_HUD_POOL_COUNT; i++)
        {
            GameObject hudPanelGO = ResourceManager.Instance().Instantiate(hudPanelFullName);
            if (hudPanelGO == null)
            {
                return;
            }
            hudPanelGO.SetActive(true);

            var hudPanel = hudPanelGO.AddComponent<HudPanel>();

            ToPool(hudPanel);
        }
    }

    /// <summary>
    /// Clears faction, guild, name and titles, hides both bars and the chat bubble, and moves the
    /// panel under the cached RecylePool object so it can be handed out again.
    /// </summary>
    public HudPanel Reset()
    {
        if (_recylePool == null)
        {
            _recylePool = GameObject.Find("RecylePool");
        }

        SetFaction(string.Empty);
        SetFactionName(string.Empty);
        SetGuildName(string.Empty);
        SetRoleName(string.Empty);
        ShowHPBar(false);
        ShowPowerBar(false);

        // 重置头衔
        FillDefaultValues();

        transform.parent = _recylePool.transform;

        SetFaction(string.Empty);

        ClearChatContent();

        return this;
    }
    #endregion
}

} // namespace World.AoI
