using System.Globalization;

namespace Assets.External_Assets.Utils
{
    public static class StringHelper
    {
        /// <summary>
        /// Credits for display: grouped digits ("1,250,000"), or with shortForm values from a
        /// million up shortened to at most two decimals ("1.25M", "3B").
        /// </summary>
        public static string FormatCurrency(this long value, bool shortForm = true)
        {
            if (shortForm && System.Math.Abs(value) >= 1000000L)
            {
                return Shorten(value);
            }
            return value.ToString("#,##0", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Numbers from a thousand up shortened to at most two decimals: 4000 → "4K",
        /// 1250000 → "1.25M"; smaller ones as they are.
        /// </summary>
        public static string FormatNumberToShortString(long number)
        {
            if (System.Math.Abs(number) >= 1000L)
            {
                return Shorten(number);
            }
            return number.ToString(CultureInfo.InvariantCulture);
        }

        private static string Shorten(long value)
        {
            double abs = System.Math.Abs((double)value);
            string suffix;
            double divisor;
            if (abs >= 1e12) { divisor = 1e12; suffix = "T"; }
            else if (abs >= 1e9) { divisor = 1e9; suffix = "B"; }
            else if (abs >= 1e6) { divisor = 1e6; suffix = "M"; }
            else { divisor = 1e3; suffix = "K"; }

            double shortValue = System.Math.Floor(value / divisor * 100) / 100;
            return shortValue.ToString("0.##", CultureInfo.InvariantCulture) + suffix;
        }
    }
}
