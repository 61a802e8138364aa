namespace Game.GameLogic
{
    /// <summary>
    /// Math helpers of the map code.
    /// </summary>
    public static class MathUtils
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
