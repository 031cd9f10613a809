using System;
using System.Globalization;

namespace Raizer2.Service
{
    public static class DateTimeExtensions
    {
        /// <summary>Formats the date the same way whatever the user's culture.</summary>
        public static string ToInvariantCultureString(this DateTime dateTime, string format)
        {
            return dateTime.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
