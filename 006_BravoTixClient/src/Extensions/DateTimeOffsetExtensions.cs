/*
 * Formats a timestamp as relative text, subtracting the shared server time offset from the current
 * time before measuring elapsed time. Under a minute reads "seconds ago", under an hour gives
 * minutes, the same local day gives a short time, under a week adds the weekday, and anything
 * older shows a short date.
 */
using System;

namespace BravoTix.Client.Extensions
{
    public static class DateTimeOffsetExtensions
    {
        public static string Humanize(this DateTimeOffset dateTime)
        {
            var offset = ChatClient.Current.ServerTimeOffset;
            var now = DateTimeOffset.UtcNow - offset ;
            var dateConverted = dateTime.ToLocalTime();
            var timeSpan = now - dateTime;

            if (timeSpan < new TimeSpan(0, 1, 0))
            {
                return "seconds ago";
            }

            if (timeSpan < new TimeSpan(1, 0, 0))
            {
                // Minutes is the component, so 59 minutes 59 seconds shows 59.
                return $"{timeSpan.Minutes} minutes ago";
            }

            if (dateConverted.Date == (DateTimeOffset.Now - offset).Date)
            {
                return dateConverted.ToString("t");
            }

            if (timeSpan < new TimeSpan(7, 0, 0, 0))
            {
                return $"{dateConverted:ddd} {dateConverted:t}";
            }

            return $"{dateConverted:d}";
        }
    }
}
