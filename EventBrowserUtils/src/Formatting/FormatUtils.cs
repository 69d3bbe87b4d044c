/*
 * Converts numbers and filter operators to and from the text held in the project's resources.
 * FormatNumber groups digits with the current culture and no decimals, caching its
 * NumberFormatInfo on first use. Each operator enum has a pair of overloads: one maps a value to
 * its resource string, the other maps text back by case-insensitive comparison. Unknown input
 * gives an empty string or the None member.
 */
using System;
using System.Globalization;
using EventBrowserUtils.Properties;

namespace EventBrowserUtils.Formatting
{
    public class FormatUtils
    {
        /// <summary>
        /// Built on the first FormatNumber call and reused, so a later change of the thread's
        /// culture does not reach it.
        /// </summary>
        static NumberFormatInfo numberFormatInfo;

        public static string FormatNumber(int number)
        {
            if (numberFormatInfo == null)
            {
                // Passing false ignores the user's overrides of the culture's settings, and a new
                // CultureInfo gives a writable NumberFormat, so NumberDecimalDigits can be
                // changed.
                numberFormatInfo = new CultureInfo(
                    CultureInfo.CurrentCulture.LCID, false).NumberFormat;
                numberFormatInfo.NumberDecimalDigits = 0;
            }

            // Example: 1234567 under en-US gives 1,234,567.
            return number.ToString("N", numberFormatInfo);
        }

        /// <summary>
        /// None and any value not listed give an empty string.
        /// </summary>
        public static string FormatFieldOperator(selmcrmi.FiltersSettings.FieldOperator fieldOperator)
        {
            switch (fieldOperator)
            {
                case selmcrmi.FiltersSettings.FieldOperator.Contains:
                    return Resources.Contains;
                case selmcrmi.FiltersSettings.FieldOperator.Equal:
                    return Resources.Equal;
                case selmcrmi.FiltersSettings.FieldOperator.GreaterThan:
                    return Resources.GreaterThan;
                case selmcrmi.FiltersSettings.FieldOperator.LessThan:
                    return Resources.LessThan;
                case selmcrmi.FiltersSettings.FieldOperator.Like:
                    return Resources.Like;
                case selmcrmi.FiltersSettings.FieldOperator.Occured:
                    return Resources.Occured;
                case selmcrmi.FiltersSettings.FieldOperator.ValueInList:
                    return Resources.ValueInList;

                default:
                    return "";
            }
        }

        /// <summary>
        /// Tests each resource string in turn with a case-insensitive comparison under the current
        /// culture, so the first match wins; unmatched text returns None.
        /// </summary>
        public static selmcrmi.FiltersSettings.FieldOperator FormatFieldOperator(string fieldOperator)
        {
            if (String.Compare(fieldOperator, Resources.Contains, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.Contains;
            }
            else if (String.Compare(fieldOperator, Resources.Equal, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.Equal;
            }
            else if (String.Compare(fieldOperator, Resources.GreaterThan, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.GreaterThan;
            }
            else if (String.Compare(fieldOperator, Resources.LessThan, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.LessThan;
            }
            else if (String.Compare(fieldOperator, Resources.Like, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.Like;
            }
            else if (String.Compare(fieldOperator, Resources.Occured, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.Occured;
            }
            else if (String.Compare(fieldOperator, Resources.ValueInList, true) == 0)
            {
                return selmcrmi.FiltersSettings.FieldOperator.ValueInList;
            }

            return selmcrmi.FiltersSettings.FieldOperator.None;
        }


        /// <summary>
        /// None and any value not listed give an empty string.
        /// </summary>
        public static string FormatLineLinkOperator(selmcrmi.FiltersSettings.LineLinkOperator lineLinkOperator)
        {
            switch (lineLinkOperator)
            {
                case selmcrmi.FiltersSettings.LineLinkOperator.And:
                    return Resources.And;
                case selmcrmi.FiltersSettings.LineLinkOperator.AndNot:
                    return Resources.AndNot;
                case selmcrmi.FiltersSettings.LineLinkOperator.Or:
                    return Resources.Or;
                case selmcrmi.FiltersSettings.LineLinkOperator.OrNot:
                    return Resources.OrNot;
                default:
                    return "";
            }
        }


        /// <summary>
        /// The reverse of the overload above: case-insensitive matching against the four resource
        /// strings, otherwise None.
        /// </summary>
        public static selmcrmi.FiltersSettings.LineLinkOperator FormatLineLinkOperator(string lineLinkOperator)
        {
            if (String.Compare(lineLinkOperator, Resources.And, true) == 0)
            {
                return selmcrmi.FiltersSettings.LineLinkOperator.And;
            }
            else if (String.Compare(lineLinkOperator, Resources.AndNot, true) == 0)
            {
                return selmcrmi.FiltersSettings.LineLinkOperator.AndNot;
            }
            else if (String.Compare(lineLinkOperator, Resources.Or, true) == 0)
            {
                return selmcrmi.FiltersSettings.LineLinkOperator.Or;
            }
            else if (String.Compare(lineLinkOperator, Resources.OrNot, true) == 0)
            {
                return selmcrmi.FiltersSettings.LineLinkOperator.OrNot;
            }

            return selmcrmi.FiltersSettings.LineLinkOperator.None;
        }
    }
}
