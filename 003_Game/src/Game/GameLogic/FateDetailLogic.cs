/*
 * FateDetailLogic is a singleton that shows one FateInst in a detail dialog built lazily from
 * "ItemDetailPanel.dat". ShowFateDetail stores the fate and the detail type, then either loads the
 * panel asynchronously, with OnLoadDialog continuing once progress reaches 1, or reuses the
 * existing dialog. DoPrepareDialog shows the dialog, sets the operation buttons by detail type and
 * fills the fields from the fate's template. The stored fate is what the sell and chat actions act
 * on, and closing the dialog clears it.
 */
using World;
using World.AoI;
using Logic;
using UnityEngine;
using Data;
using Module;
using Game.UI;
using TELNERIO.Proto;
using Engine.Utility;

namespace Game.GameLogic
{
//////////////////////////////////////////////////
public class FateDetailLogic : LogicBase
{
//////////////////////////////////////////////////
public const int FATE_DETAIL_INST = 0;
/// <summary>
/// Detail types: INST shows the operation buttons and CHAT hides them.
/// </summary>
public const int FATE_DETAIL_CHAT = 1;

//////////////////////////////////////////////////
// static op
private static FateDetailLogic instance;
public static FateDetailLogic Instance()
{
    if (instance == null)
    {
        instance = new FateDetailLogic();
    }
    return instance;
}

// construct/destruct
public FateDetailLogic()
{
}

private int curDetaiType;
private FateInst curFateInst;
private FateDetailDialog fateDetailDialog;
/// <summary>
/// A null fate is ignored, and the previously stored fate and type are kept.
/// </summary>
public void ShowFateDetail(FateInst pFateInst, int detaiType)
{
    if (pFateInst == null)
    {
        return;
    }
    curFateInst = pFateInst;
    curDetaiType = detaiType;

    // prepare dialog
    PrepareDialog();
}

private void PrepareDialog()
{
    if (fateDetailDialog == null)
    {
        UIAssets.LoadUIPanel("ItemDetailPanel.dat", OnLoadDialog);
    }
    else
    {
        DoPrepareDialog();
    }
}

private void CloseDialog()
{
    if (fateDetailDialog != null)
    {
        fateDetailDialog.Close();
    }
}

/// <summary>
/// The load callback may report partial progress. The dialog is prepared only when progress reaches
/// 1.
/// </summary>
private void OnLoadDialog(float progress)
{
    if (progress >= 1f)
    {
        DoPrepareDialog();
    }
}

private void DoPrepareDialog()
{
    // Because creation is guarded, AddDialog and the close-handler subscription happen only once
    // for the dialog's lifetime.
    if (fateDetailDialog == null)
    {
        fateDetailDialog = UIAssets.CreateDialog<FateDetailDialog>("ItemDetailPanel.dat", "FateDetailDialog");
        AddDialog(fateDetailDialog);
        fateDetailDialog.NeedTweenAnim = true;
        // NeedTweenAnim is set here; the close handler clears the current item so that the sell or
        // share actions do nothing once the dialog is closed.
        fateDetailDialog.closeDialogHandle += OnCloseDialog;
    }
    fateDetailDialog.Show();
    // Buttons are set from curDetaiType before the fields are filled.
    fateDetailDialog.ShowOpButton(WhetherShowOperationButton());
    SetFateDetail();
}

private void OnCloseDialog()
{
    curFateInst = null;
}

/// <summary>
/// Returns early if there is no fate or no template, which leaves whatever the dialog showed
/// before.
/// </summary>
private void SetFateDetail()
{
    FateTemplate pFateTemplate = null;
    if (curFateInst == null)
    {
        return;
    }
    pFateTemplate = curFateInst.fateTemplate;
    if (pFateTemplate == null)
    {
        return;
    }

    fateDetailDialog.SetTitle(pFateTemplate.Name);
    // The quality cast to int indexes both ITEM_QUALITY_SPRITE and FATE_QUALITY_TEXT, so every
    // quality needs an entry in both arrays.
    fateDetailDialog.SetFateInfo(pFateTemplate.Icon, GlobalStringData.ITEM_QUALITY_SPRITE[(int)pFateTemplate.Quality]);
    string strValue = string.Format(GlobalStringData.FATE_CUR_LEVEL, curFateInst.fateLevel);
    fateDetailDialog.SetFateLevel(strValue);
    strValue = string.Format(GlobalStringData.FATE_QUALITY_FORMAT, GlobalStringData.FATE_QUALITY_TEXT[(int)pFateTemplate.Quality]);
    fateDetailDialog.SetFateQuality(strValue);

    // attr text
    fateDetailDialog.DeleteFateDesc();
    // The sale price comes from the level-exp row for this quality and level. If there is no row,
    // the price field is not updated.
    FateLevelExpTemplate pFateLevelExpTemplate = FateLevelExpData.Instance().GetFateLevelExp(pFateTemplate.Quality, curFateInst.fateLevel, true);
    if (pFateLevelExpTemplate != null)
    {
        strValue = string.Format("{0}", pFateLevelExpTemplate.Price);
        fateDetailDialog.SetSalePrice(strValue);
    }
    fateDetailDialog.DeleteFateDesc();
    // Combat properties for the fate's level are rendered as text for the main player's job.
    CombatTemplate pCombatTemplate = FateLogic.GetFateCombatTemplate(pFateTemplate.FateID, curFateInst.fateLevel);
    if (pCombatTemplate != null)
    {
        fateDetailDialog.AddFateDesc(pCombatTemplate.GetCombatPropertyText(MainPlayer.Instance().GetJob()));
    }
}

/// <summary>
/// Any type other than the two constants falls through to showing the buttons.
/// </summary>
private bool WhetherShowOperationButton()
{
    int detailType = curDetaiType;
    switch (detailType)
    {
    case FATE_DETAIL_INST:
        return true;
    case FATE_DETAIL_CHAT:
        return false;
    }
    return true;
}

public void OnTriggerSaleFate()
{
    if (curFateInst == null)
    {
        return;
    }
    // FateLogic sends the sale. Closing afterwards fires the close handler, which clears
    // curFateInst.
    FateLogic.Instance().RequestSaleFate(curFateInst);
    CloseDialog();
}

public void AddCurFateToChat()
{
    if (curFateInst == null)
    {
        return;
    }
    ChatLogic.Instance().SendFateInst(curFateInst);
    CloseDialog();
    // Also closes the main fate dialog after sharing the fate to chat.
    FateLogic.Instance().CloseFateDialog();
}
//////////////////////////////////////////////////
} // class FateDetailLogic
//////////////////////////////////////////////////
} // namespace Game.GameLogic
