namespace World
{
    /// <summary>
    /// The times that end each phase of a world activity, in order: preview starts, the activity
    /// begins, entry closes, the activity ends.
    /// </summary>
    public enum WorldActivityPeriodType
    {
        BEFORE_PREVIEW = 0,
        PREVIEW = 1,
        ENTRANCE = 2,
        END = 3,
        PERIOD_COUNT = 4,
    }
}
