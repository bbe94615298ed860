using UnityEngine;

/// <summary>
/// A class for handling debug logging
/// </summary>
public class UniRateDebug
{
    /// <summary>
    /// Logs a message; logging is disabled, so nothing is written.
    /// </summary>
    /// <param name="message">The message object to throw at the console</param>
    public static void Log(object message)
    {
    }
}
