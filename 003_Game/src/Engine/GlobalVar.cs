namespace Engine
{
    /// <summary>
    /// Words the engine's text formatting uses, set by the game from its string table at start
    /// (Game.cs copies GlobalStringData.YEAR ... SECOND here); until then they are short English ones.
    /// </summary>
    public static class GlobalVar
    {
        public static string YEAR = "y";
        public static string MONTH = "mo";
        public static string DAY = "d";
        public static string HOUR = "h";
        public static string MINUTE = "m";
        public static string SECOND = "s";
    }
}
