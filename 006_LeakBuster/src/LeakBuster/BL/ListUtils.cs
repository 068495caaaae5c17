/*
 * Joins strings with a separator placed only between items.
 */
using System.Collections.Generic;
using System.Text;

namespace LeakBuster.BL
{
    public static class ListUtils
    {
        /// <summary>
        /// Separator defaults to a comma. An empty list gives an empty string and a null list
        /// throws. The flag skips the separator before the first item.
        /// </summary>
        public static string StringListToSeparatedString(List<string> stringLsit, string separator = ",")
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool flag = true;
            foreach (string value in stringLsit)
            {
                if (flag)
                {
                    stringBuilder.Append(value);
                    flag = false;
                }
                else
                {
                    stringBuilder.Append(separator);
                    stringBuilder.Append(value);
                }
            }
            return stringBuilder.ToString();
        }
    }
}
