using System;
using System.Drawing;
using System.Windows.Forms;
using LeakBuster.BL;

namespace CollectionUtilities
{
    /// <summary>
    /// Small helpers the screens share: a value among a list, the date text of the saved settings,
    /// a number fitted into a label, and the hand replay.
    /// </summary>
    internal static class ArrayMatching
    {
        internal static bool IsOneOf(object value, params object[] values)
        {
            foreach (object candidate in values)
            {
                if (Equals(value, candidate))
                {
                    return true;
                }
            }
            return false;
        }

        // The date as XmlStateStore.ReadSettings parses it back (DateTime.Parse, current culture).
        internal static string FormatDate(DateTime date)
        {
            return date.ToString();
        }

        // Shows text in the label at the given size, or smaller until it fits the label's width.
        internal static void FitText(string text, float maxSize, Label label)
        {
            label.Text = text;
            float size = maxSize;
            using (Graphics graphics = label.CreateGraphics())
            {
                while (size > 6f && graphics.MeasureString(text, new Font(label.Font.FontFamily, size, label.Font.Style)).Width > label.Width)
                {
                    size -= 0.5f;
                }
            }
            label.Font = new Font(label.Font.FontFamily, size, label.Font.Style);
        }

        // Replays the hand in a replayer window of its own.
        internal static void ShowHandReplay(IHM2PlayerHand hand)
        {
            LeakBuster2._5.FrmReplayer.LoadHand(hand, null, null);
        }
    }
}
