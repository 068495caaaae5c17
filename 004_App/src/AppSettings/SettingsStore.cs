/*
 * Holds loose settings data in assembly-visible fields: nine separate strings, a two-slot array, a
 * five-slot array, a string list, and dictionaries mapping names to string arrays or doubles.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AppSettings
{
    internal class SettingsStore
    {
        internal string[] pairValues = new string[2];

        internal string primaryValue;
        internal string secondaryValue;
        internal string tertiaryValue;
        internal string quaternaryValue;
        internal string fifthValue;
        internal string sixthValue;
        internal string seventhValue;
        internal string eighthValue;
        internal string ninthValue;

        internal string[] valueList = new string[5];
        internal List<string> itemList = new List<string>();
        internal Dictionary<string, string[]> groupedValues = new Dictionary<string, string[]>();
        internal Dictionary<string, double> numericValues = new Dictionary<string, double>();

        /// <summary>
        /// Does nothing, so each field keeps its initializer value, and the nine single strings
        /// start as null.
        /// </summary>
        public SettingsStore()
        {
        }
    }
}
