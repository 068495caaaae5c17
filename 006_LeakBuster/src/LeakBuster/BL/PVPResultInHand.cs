/*
 * Pairs an opponent with the amount won against them in a hand, with no logic or validation.
 */
namespace LeakBuster.BL
{
    public class PVPResultInHand
    {
        private decimal _amountWon;
        private Player _opponent;

        public decimal AmountWon
        {
            get { return this._amountWon; }
            set { this._amountWon = value; }
        }

        public Player Opponent
        {
            get { return this._opponent; }
            set { this._opponent = value; }
        }
    }
}
