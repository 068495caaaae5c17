/*
 * Holds a two-card hand with its score, ace flag and bet, and a new hand starts with two blank
 * cards, a score of 11 and a bet of 0.
 */
using Cards;

namespace HandModel
{
    class Hand2
    {
        public int Score;
        public Card FirstCard;
        public bool HasAce;
        public Card SecondCard;
        public int Bet;

        /// <summary>
        /// Both cards are cloned too, so changing a copy's cards leaves the original hand's cards
        /// as they were.
        /// </summary>
        internal Hand2 Clone()
        {
            return new Hand2()
            {
                Score = this.Score,
                HasAce = this.HasAce,
                Bet = this.Bet,
                FirstCard = this.FirstCard.Clone(),
                SecondCard = this.SecondCard.Clone()
            };
        }
        public Hand2()
        {
            FirstCard = new Card();
            SecondCard = new Card();
            Score = 11;
            Bet = 0;
        }
    }
}
