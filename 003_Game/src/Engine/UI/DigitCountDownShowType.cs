namespace Engine.UI
{
    /// <summary>
    /// How a remaining time is shown (UIDigitCountDown, TimeParser); 90 seconds as example.
    /// </summary>
    public enum DigitCountDownShowType
    {
        Clock = 0,          // 1:30, with hours when there are any: 1:02:05
        ClockFixed = 1,     // 00:01:30
        Units = 2,          // 1m30s, with the words of GlobalVar
        SecondFixed = 3,    // 90s, in seconds only
        DayClock = 4,       // 0d00:01:30, days then the clock
    }
}
