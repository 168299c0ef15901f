using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Counts the days in a row the app is started between two hours of the day, under key.
/// </summary>
public class ContinuousMeasurement
{
    private readonly int fromHour;
    private readonly int toHour;
    private readonly string key;

    public ContinuousMeasurement(int fromHour, int toHour, string key)
    {
        this.fromHour = fromHour;
        this.toHour = toHour;
        this.key = key;
    }

    /// <summary>
    /// The first start of a day within the hours adds one to the count, or starts it again at 1
    /// when the day before had none; key + "Date" keeps the day last counted.
    /// </summary>
    public void Measure()
    {
        DateTime now = DateTime.Now;
        if (now.Hour < fromHour || now.Hour >= toHour)
        {
            return;
        }

        string today = now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
        string last = PlayerPrefs.GetString(key + "Date", string.Empty);
        if (last == today)
        {
            return;
        }

        int count = 1;
        if (last == now.AddDays(-1).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture))
        {
            count = PlayerPrefs.GetInt(key, 0) + 1;
        }
        PlayerPrefs.SetInt(key, count);
        PlayerPrefs.SetString(key + "Date", today);
    }
}
