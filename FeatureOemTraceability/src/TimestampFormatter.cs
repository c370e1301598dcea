using System;
using System.Globalization;
using System.Text;

/// <summary>
/// Provides helper methods that help to build the strings for the codifications
/// </summary>
internal static class TimestampFormatter
{
    /// <summary>
    /// Builds the date string from the current date and time
    /// </summary>
    /// <returns>Date string</returns>
    internal static string FormatCurrentTimestamp()
    {
        StringBuilder stringBuilder = new StringBuilder();
        // Reads through ClockOverride so tests can fix the timestamp on the current thread.
        DateTime sysDate = ClockOverride.Now;

        // Uses the invariant culture so the date text does not change with the machine's regional
        // settings; the week number is appended right after it.
        stringBuilder.Append(sysDate.ToString(FormatStringTable.qg(36201), CultureInfo.InvariantCulture));

        string week = FormatIsoWeek(sysDate);
        stringBuilder.Append(week);

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Gets the ISO 8601 week number as two digits
    /// </summary>
    /// <param name="dateTime">Instance of the current date</param>
    /// <returns>Week number string</returns>
    private static string FormatIsoWeek(DateTime dateTime)
    {
        int weekNumber;
        DateTime currentDateTime = dateTime;
        DayOfWeek dayOfWeek;
        Calendar calendar = CultureInfo.InvariantCulture.Calendar;

        dayOfWeek = calendar.GetDayOfWeek(currentDateTime);

        // Shifting Monday to Wednesday forward by three days lands on the Thursday of the same ISO
        // week, so GetWeekOfYear returns the ISO number; for example Monday 29 December 2014
        // becomes Thursday 1 January 2015, week 01.
        if (dayOfWeek >= DayOfWeek.Monday && dayOfWeek <= DayOfWeek.Wednesday)
        {
            currentDateTime = currentDateTime.AddDays(3);
        }

        weekNumber = calendar.GetWeekOfYear(currentDateTime, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

        // Always two digits, from 01 to 53.
        return weekNumber.ToString("00");
    }
}
