/*
 * Holds the header values and ordered detail lines of one poker hand, and renders them as a
 * readable text dump. The constructor gives every hand an empty detail list, a USD currency and
 * the real-money flag set. Callers then fill the header properties and add detail lines.
 * `ToString` reads all of them in a fixed order: header fields first, then each detail line, then
 * an end marker.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;

namespace HHConverters.XmlHands
{
    public class XmlHand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmlHand()
        {
            // `ToString` loops over this list without a null check, so a caller replacing it
            // through the public setter must not assign null.
            this.DetailLines = new List<DetailLine>();
            // `TourneyCurrency` gets no default here, so it keeps its enum's zero value until a
            // caller sets it.
            this.Currency = Currencies.USD;
            this.RealMoney = true;
        }

        #region Properties

        public string SiteName { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string GameNumber { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public PokerGames PokerGame { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public PokerGameTypes PokerGameType { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public double BigBlindAmount { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public double SmallBlindAmount { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public double Ante { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Only this member gets an explicit format in `ToString`; the other numeric fields print
        /// with the current culture.
        /// </summary>
        public DateTime HandDate { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string TableName { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool RealMoney { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public bool IsTourney { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public double TourneyBuyin { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public double TourneyEntryFee { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string TourneyNumber { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string TourneyType { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int TourneyTables { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int TourneySize { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int TourneySpeed { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public Currencies TourneyCurrency { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Stays 0 when the source never sets it, and `ToString` prints that 0 the same as any real
        /// seat.
        /// </summary>
        public int ButtonSeat { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public Currencies Currency { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public int MaxSeats { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Entries print in list order under the Body heading, so insertion order is the order of
        /// the dump.
        /// </summary>
        public List<DetailLine> DetailLines { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // The output is one heading, then one "Name = value" line per header property, then
            // one line per detail line, then an end marker.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Hand History---------------------------");

            sb.AppendLine("Header--------------------------------");
            // `AppendFormat` renders a null string argument as empty text, so unset names print as
            // "SiteName         = " with nothing after it.
            sb.AppendFormat("SiteName         = {0}", this.SiteName).AppendLine();
            sb.AppendFormat("GameNumber       = {0}", this.GameNumber).AppendLine();
            sb.AppendFormat("PokerGame        = {0}", this.PokerGame).AppendLine();
            sb.AppendFormat("PokerGameType    = {0}", this.PokerGameType).AppendLine();
            sb.AppendFormat("BigBlindAmount   = {0}", this.BigBlindAmount).AppendLine();
            sb.AppendFormat("SmallBlindAmount = {0}", this.SmallBlindAmount).AppendLine();
            sb.AppendFormat("Ante             = {0}", this.Ante).AppendLine();
            // The "zzz" offset of a `DateTime` comes from the machine's local time zone, not from
            // `HandDate` itself. Fixing the culture to en-US keeps the separators stable across
            // machines.
            sb.AppendFormat("HandDate         = {0}", this.HandDate.ToString("yyyy-MM-dd HH:mm:ss zzz", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"))).AppendLine();
            sb.AppendFormat("TableName        = {0}", this.TableName).AppendLine();
            // Booleans print as "True" or "False".
            sb.AppendFormat("RealMoney        = {0}", this.RealMoney).AppendLine();
            sb.AppendFormat("IsTourney        = {0}", this.IsTourney).AppendLine();
            sb.AppendFormat("TourneyBuyin     = {0}", this.TourneyBuyin).AppendLine();
            sb.AppendFormat("TourneyEntryFee  = {0}", this.TourneyEntryFee).AppendLine();
            sb.AppendFormat("TourneyNumber    = {0}", this.TourneyNumber).AppendLine();
            sb.AppendFormat("TourneyType      = {0}", this.TourneyType).AppendLine();
            sb.AppendFormat("TourneyTables    = {0}", this.TourneyTables).AppendLine();
            sb.AppendFormat("TourneySize      = {0}", this.TourneySize).AppendLine();
            sb.AppendFormat("TourneySpeed     = {0}", this.TourneySpeed).AppendLine();
            sb.AppendFormat("TourneyCurrency  = {0}", this.TourneyCurrency).AppendLine();
            sb.AppendFormat("ButtonSeat       = {0}", this.ButtonSeat).AppendLine();
            sb.AppendFormat("MaxSeats         = {0}", this.MaxSeats).AppendLine();
            sb.AppendFormat("Currency         = {0}", this.Currency).AppendLine();
            sb.AppendLine("Body--------------------------------");

            // Each entry is formatted through its own `ToString`. An empty list leaves the Body
            // heading directly followed by the end marker.
            foreach (DetailLine line in this.DetailLines)
            {
                sb.AppendFormat("ObjectText       = {0}", line);
                sb.AppendLine();
            }

            // Uses `Append` rather than `AppendLine`, so the returned text has no trailing
            // newline.
            sb.Append("End Hand----------------------------");
            return sb.ToString();
        }
    }
}
