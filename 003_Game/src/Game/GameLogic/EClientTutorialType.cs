namespace Game.GameLogic
{
    /// <summary>
    /// Tutorial dialog ids that TutorialLogic.IsDialogClose is asked about.
    /// </summary>
    public enum EClientTutorialType
    {
        QUEST_TRACE_DIALOG_SHOW = 2,
    }
}
