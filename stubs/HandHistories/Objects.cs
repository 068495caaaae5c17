// Stand-in for the hand objects of the outside HandHistories parser library (not served by any
// registry): only the members that PokerStarsConverter reads, filled by PokerStarsFastParserImpl.
using System;
using System.Collections.Generic;
using System.Linq;
using HandHistories.Objects.Actions;
using HandHistories.Objects.Cards;
using HandHistories.Objects.GameDescription;
using HandHistories.Objects.Players;

namespace HandHistories.Objects.Cards
{
    public enum Street
    {
        Preflop,
        Flop,
        Turn,
        River,
        Showdown
    }

    /// <summary>
    /// Cards written as rank and suit, e.g. "Ah"; shown joined by ", ".
    /// </summary>
    public class HoleCards : IEnumerable<string>
    {
        public HoleCards(IEnumerable<string> cards)
        {
            Cards = cards.ToList();
        }

        public List<string> Cards { get; private set; }

        public override string ToString()
        {
            return string.Join(", ", Cards);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return Cards.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class BoardCards : HoleCards
    {
        public BoardCards(IEnumerable<string> cards) : base(cards) { }

        /// <summary>
        /// The board as it stands on the street: 3 cards on the flop, 4 on the turn, 5 after.
        /// </summary>
        public BoardCards GetBoardOnStreet(Street street)
        {
            int count = street == Street.Preflop ? 0 : street == Street.Flop ? 3 : street == Street.Turn ? 4 : 5;
            return new BoardCards(Cards.Take(count));
        }
    }
}

namespace HandHistories.Objects.Actions
{
    public enum HandActionType
    {
        SMALL_BLIND,
        BIG_BLIND,
        POSTS,
        ANTE,
        CHECK,
        FOLD,
        CALL,
        BET,
        RAISE,
        ALL_IN,
        UNCALLED_BET,
        SHOW,
        MUCKS,
        WINS,
        WINS_SIDE_POT
    }

    public class HandAction
    {
        public HandAction(string playerName, HandActionType type, decimal amount, Street street)
        {
            PlayerName = playerName;
            HandActionType = type;
            Amount = amount;
            Street = street;
        }

        public string PlayerName { get; private set; }

        public HandActionType HandActionType { get; private set; }

        /// <summary>
        /// The chips the action puts in (for a raise: what it adds to the player's bet on the
        /// street), or wins or gets back.
        /// </summary>
        public decimal Amount { get; private set; }

        public Street Street { get; private set; }
    }
}

namespace HandHistories.Objects.GameDescription
{
    public enum SiteName
    {
        PokerStars
    }

    public enum GameType
    {
        Unknown,
        NoLimitHoldem,
        CapNoLimitHoldem,
        FixedLimitHoldem,
        PotLimitHoldem,
        PotLimitOmaha
    }

    public enum PokerFormat
    {
        CashGame,
        Tournament
    }

    public class Limit
    {
        public decimal SmallBlind { get; set; }

        public decimal BigBlind { get; set; }

        public decimal Ante { get; set; }
    }

    public class SeatType
    {
        public int MaxPlayers { get; set; }
    }

    public class GameDescriptor
    {
        public PokerFormat PokerFormat { get; set; }

        public GameType GameType { get; set; }

        public Limit Limit { get; set; }

        public SeatType SeatType { get; set; }
    }
}

namespace HandHistories.Objects.Players
{
    public class Player
    {
        public string PlayerName { get; set; }

        public int SeatNumber { get; set; }

        public decimal StartingStack { get; set; }

        /// <summary>
        /// Null while the player's cards are unknown.
        /// </summary>
        public HoleCards HoleCards { get; set; }
    }

    public class PlayerList : List<Player>
    {
        /// <summary>
        /// The player of that name, or null.
        /// </summary>
        public Player this[string playerName]
        {
            get { return this.FirstOrDefault(p => p.PlayerName == playerName); }
        }
    }
}

namespace HandHistories.Objects.Hand
{
    public class HandHistory
    {
        public long HandId { get; set; }

        public GameDescriptor GameDescription { get; set; }

        public DateTime DateOfHandUtc { get; set; }

        public string TableName { get; set; }

        public int DealerButtonPosition { get; set; }

        public PlayerList Players { get; set; }

        /// <summary>
        /// The player the cards were dealt to; null when the text shows no dealt cards.
        /// </summary>
        public Player Hero { get; set; }

        public List<HandAction> HandActions { get; set; }

        public BoardCards ComumnityCards { get; set; }
    }
}
