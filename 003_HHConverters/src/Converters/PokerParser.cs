using System;
using System.Globalization;
using System.IO;
using System.Linq;
using HHConverters.XmlHands;

namespace HHConverters.Converters
{
    /// <summary>
    /// Base of the text converters: a cursor over the current line of a hand text. A converter
    /// reads the lines from reader, hands each to SetText and walks it with the readers below.
    /// Every reader that consumes text skips the white space before and after it.
    /// </summary>
    public abstract class PokerParser
    {
        protected TextReader reader;

        protected XmlHand xmlHand;

        string line;
        int pos;
        int kept;

        /// <summary>
        /// The hand the converter fills.
        /// </summary>
        public XmlHand Hand
        {
            get { return xmlHand; }
        }

        /// <summary>
        /// Makes text the current line; null marks the end of the hand text.
        /// </summary>
        protected void SetText(string text)
        {
            line = text;
            pos = 0;
            kept = 0;
        }

        /// <summary>
        /// The rest of the current line from the cursor, or null at the end of the hand text.
        /// </summary>
        protected string Text
        {
            get { return line == null ? null : line.Substring(pos); }
        }

        /// <summary>
        /// The character under the cursor, '\0' at the end of the line.
        /// </summary>
        protected char Curr
        {
            get { return line != null && pos < line.Length ? line[pos] : '\0'; }
        }

        protected void Next()
        {
            if (line != null && pos < line.Length)
                pos++;
        }

        /// <summary>
        /// Skips white space.
        /// </summary>
        protected void Empty()
        {
            while (line != null && pos < line.Length && char.IsWhiteSpace(line[pos]))
                pos++;
        }

        protected void Keep()
        {
            kept = pos;
        }

        protected void Restore()
        {
            pos = kept;
        }

        /// <summary>
        /// Returns the rest of the line, trimmed, and moves to its end.
        /// </summary>
        protected string ReadToEnd()
        {
            string rest = Text;
            if (line != null)
                pos = line.Length;
            return rest == null ? null : rest.Trim();
        }

        /// <summary>
        /// Consumes the text pattern (its outer spaces aside). With atCursor the pattern must stand
        /// at the cursor; otherwise it is looked for in the rest of the line and everything up to
        /// it is passed over. On a miss nothing moves and false is returned.
        /// </summary>
        protected bool Pattern(string pattern, bool atCursor)
        {
            if (line == null)
                return false;
            int start = pos;
            Empty();
            string p = pattern.Trim();
            int at = atCursor
                ? (string.CompareOrdinal(line, pos, p, 0, p.Length) == 0 && pos + p.Length <= line.Length ? pos : -1)
                : line.IndexOf(p, pos, StringComparison.Ordinal);
            if (at < 0)
            {
                pos = start;
                return false;
            }
            pos = at + p.Length;
            Empty();
            return true;
        }

        /// <summary>
        /// Reads characters while accept holds, with the white space around them skipped.
        /// </summary>
        string Read(Func<char, bool> accept)
        {
            Empty();
            int start = pos;
            while (line != null && pos < line.Length && accept(line[pos]))
                pos++;
            string s = line == null ? string.Empty : line.Substring(start, pos - start);
            Empty();
            return s;
        }

        /// <summary>
        /// Reads the next run of non-space characters, less a full stop that ends it ("checks."
        /// gives "checks"); empty at the end of the line.
        /// </summary>
        protected string Token()
        {
            return Read(c => !char.IsWhiteSpace(c) && !(c == '.' && (pos + 1 == line.Length || char.IsWhiteSpace(line[pos + 1]))));
        }

        /// <summary>
        /// Reads the next run of letters.
        /// </summary>
        protected string Word()
        {
            return Read(char.IsLetter);
        }

        /// <summary>
        /// Reads a player name: the characters up to the next space, colon or semicolon.
        /// </summary>
        protected string Name()
        {
            return Read(c => !char.IsWhiteSpace(c) && c != ':' && c != ';');
        }

        protected bool Name(out string name)
        {
            name = Name();
            return name.Length > 0;
        }

        /// <summary>
        /// Reads a run of digits; null when there is none.
        /// </summary>
        protected string Number()
        {
            string s = Read(char.IsDigit);
            return s.Length > 0 ? s : null;
        }

        protected bool Number(out string number)
        {
            number = Number();
            return number != null;
        }

        protected bool Number(out int number)
        {
            string s = Number();
            number = 0;
            return s != null && int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out number);
        }

        /// <summary>
        /// Reads an amount such as 1,250.50; a point or comma counts only when a digit follows it,
        /// so a full stop after an amount is left in place.
        /// </summary>
        protected bool Double(out double d)
        {
            int i = 0;
            string s = Read(c =>
            {
                bool ok = char.IsDigit(c) || ((c == '.' || c == ',') && i > 0 && pos + 1 < line.Length && char.IsDigit(line[pos + 1]));
                i++;
                return ok;
            });
            return double.TryParse(s.Replace(",", string.Empty), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d);
        }

        /// <summary>
        /// Reads the space-separated tokens up to the first of the stop characters, which stays
        /// unread; false when none of them follows on the line.
        /// </summary>
        protected bool TokensTo(out string[] tokens, params char[] stops)
        {
            tokens = null;
            if (line == null)
                return false;
            int end = line.IndexOfAny(stops, pos);
            if (end < 0)
                return false;
            tokens = line.Substring(pos, end - pos).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            pos = end;
            return true;
        }

        protected bool TokensTo(char stop, out string[] tokens)
        {
            return TokensTo(out tokens, stop);
        }
    }
}
