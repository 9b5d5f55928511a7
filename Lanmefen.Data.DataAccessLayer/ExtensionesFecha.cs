/*
 * Extension methods that convert between a compact year-month-day digit string and a
 * slash-separated day/month/year string. Null or too-short input returns a fallback.
 */
using Lanmefen.Constantes;
using System;

namespace Lanmefen.Data.DataAccessLayer
{
    public static class ExtensionesFecha
    {
        public static String ConvertTo_DDMMYYYY(this string str)
        {
            String txt = String.Empty;
            try
            {
                // Reads characters 0-3 as the year, 4-5 as the month and 6-7 as the day.
                txt = str.Substring(6, 2) + "/" + str.Substring(4, 2) + "/" + str.Substring(0, 4);
            }
            catch
            {
                txt = String.Empty;
            }
            return txt;
        }

        public static String ConvertTo_YYYYMMDD(this string fecha)
        {
            var txt = "0";
            try
            {
                // Expects day at 0-1, month at 3-4 and year at 6-9; otherwise it returns "0".
                txt = fecha.Substring(6, 4) + fecha.Substring(3, 2) + fecha.Substring(0, 2);
            }
            catch { txt = "0"; }
            return txt;
        }
    }
}
