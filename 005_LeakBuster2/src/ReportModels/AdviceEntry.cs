/*
 * Holds one advice entry's flags, limits and weights, with its display text and advice looked up
 * through the localizer from stored keys on each access.
 */
using System;

namespace ReportModels
{
    internal class AdviceEntry
    {
        internal string Id;
        internal string TextKey;
        internal string Name;
        internal Boolean IsEnabled;
        internal Boolean IsVisible;
        internal Boolean IsFlagged;
        internal Boolean IsRequired;
        internal string AdviceKey;
        internal Double MinValue;
        /// <summary>
        /// Starts as NaN rather than 0, so a maximum never assigned can be detected with
        /// Double.IsNaN; any ordinary comparison against NaN is false.
        /// </summary>
        internal Double MaxValue = Double.NaN;
        internal int Priority;		
        internal Double Weight;
        internal Boolean IsDefault;
        // The entry's gap ("gap" in the snapshot; read back beside MaxValue, "per").
        internal Double Gap;

        internal string GetText()
        {
            return Localization.Localizer.Translate(this.TextKey);
        }
        internal string Advice
        {
            get
            {
                return Localization.Localizer.Translate(this.AdviceKey);
            }
        }
    }
}
