using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs has no long or date type, so dates are stored as tick-count strings.
/// </summary>
public class UniRatePlayerPrefs
{
    /// <summary>
    /// Sets the date.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public static void SetDate(string key, DateTime value)
    {
        // Ticks keep full precision, but Kind is not stored; dates read back are Unspecified.
        long temp = value.Ticks;
        PlayerPrefs.SetString(key, temp.ToString());
    }

    /// <summary>
    /// Gets the date.
    /// </summary>
    /// <returns>The date.</returns>
    /// <param name="key">Key.</param>
    public static DateTime GetDate(string key)
    {
        string tempString = PlayerPrefs.GetString(key);
        long temp;
        
        if (Int64.TryParse(tempString, out temp))
        {
            return new DateTime(temp);
        }

        // A missing or unreadable key returns MaxValue, which is later than any real date.
        return DateTime.MaxValue;
    }
}
