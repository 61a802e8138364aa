using System;
using System.Collections.Generic;

/// <summary>
/// The event messenger: listeners by message name. Cleanup drops them at each level load
/// (MessengerHelper).
/// </summary>
public static class Messenger
{
    private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
