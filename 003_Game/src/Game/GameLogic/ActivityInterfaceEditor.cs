namespace Game.GameLogic
{
    /// <summary>
    /// Layout of the activity interface.
    /// </summary>
    public static class ActivityInterfaceEditor
    {
        /// <summary>
        /// Tabs of ActivityDialog in page order; the last is the yesterday award page.
        /// </summary>
        public enum ActivityTab
        {
            LivenessTabContent = 0,
            ActivityTabContent = 1,
            MoonCardTabContent = 2,
        }
    }
}
