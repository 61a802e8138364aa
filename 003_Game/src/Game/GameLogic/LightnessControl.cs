namespace Game.GameLogic
{
    /// <summary>
    /// Screen brightness while the player is away: SetLightness dims to a value, Restore goes back
    /// to the system brightness (-1).
    /// </summary>
    public static class LightnessControl
    {
        private static int s_lightness = -1;

        public static void SetLightness(int value)
        {
            s_lightness = value;
        }

        public static void Restore()
        {
            s_lightness = -1;
        }
    }
}
