using System.Globalization;

namespace HHConverters.XmlHands
{
    /// <summary>
    /// One line of a converted hand: a seat, a post, a deal or a player's action, in the order the
    /// hand was played.
    /// </summary>
    public class DetailLine
    {
        public string PlayerName { get; set; }

        public int SeatNumber { get; set; }

        public PokerAction Action { get; set; }

        public double StackSize { get; set; }

        public double Amount { get; set; }

        public string Cards { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} Player={1} Seat={2} Stack={3} Amount={4} Cards={5}",
                this.Action, this.PlayerName, this.SeatNumber, this.StackSize, this.Amount, this.Cards);
        }
    }
}
