namespace HHConverters.Converters
{
    /// <summary>
    /// The words and patterns of the 888 hand-history text that Poker888Converter reads, and its
    /// error texts. A hand looks like this:
    /// <code>
    /// ***** 888poker Hand History for Game 123456789 *****
    /// $0.05/$0.10 Blinds No Limit Holdem - *** 15 01 2024 12:34:56
    /// Table Athens 6 Max (Real Money)
    /// Seat 1 is the button
    /// Total number of players : 3
    /// Seat 1: Alice ( $10.00 )
    /// Bob posts small blind [$0.05]
    /// ** Dealing down cards **
    /// Dealt to Alice [ Ah, Kd ]
    /// Alice raises [$0.30]
    /// ** Dealing flop ** [ 2c, 3d, 4h ]
    /// ** Summary **
    /// Alice collected [ $0.75 ]
    /// </code>
    /// </summary>
    public static class Strings
    {
        public const string Poker888 = "888poker";
        public const string HandsStartsWith = "***** 888poker Hand History";
        public const string Number = "for Game";
        /// <summary>
        /// This marks the start of the date in the game line, as in "- *** 15 01 2024".
        /// </summary>
        public const string IncludesPatternBackward = "***";
        public const string IncludesPatternForward = "/";
        public const string DollarsPatternBackword = "Blinds";
        public const string HoldemPatternBackward = "No Limit Holdem";
        public const string TablePattern = "Table";
        /// <summary>
        /// seat holds the word that follows the seat count in the table line, as in "6 Max".
        /// </summary>
        public const string seat = "Max";
        public const string whitespace = " ";
        public const string RealPlayMoneyPattern = "(Real Money)";
        public const string HoleCardPattern = "Seat";
        /// <summary>
        /// StoreLabel holds the text after the seat number in the button line, as in "Seat 1 is the
        /// button".
        /// </summary>
        public const string StoreLabel = "is the button";
        /// <summary>
        /// The number of players follows the colon.
        /// </summary>
        public const string TotalPlayersPattern = "Total number of players :";
        public const string PostBringPostbringPattern = "Seat";
        public const string SeatsPattern = "Seat";
        /// <summary>
        /// This is the colon after the seat number in a seat line, as in "Seat 1: Alice".
        /// HoleCardPattern, PostBringPostbringPattern and SeatsPattern all hold "Seat", so changing
        /// one does not change the others.
        /// </summary>
        public const string IsTheButtonPattern = ":";
        public const string RoundBracketLeftBracketPattern = "(";
        public const string RoundBracketRightBracketPattern = ")";
        public const string PostsPattern = "posts";
        /// <summary>
        /// The opening bracket is part of the pattern, so the amount starts right after a match.
        /// </summary>
        public const string SmallBlindPattern = "small blind [";
        public const string PostsSmallBlindPattern = "]";
        public const string BigBlindPattern = "big blind [";
        public const string PostsBigBlindPattern = "]";
        public const string DealingDownCardPattern = "** Dealing down cards **";
        public const string ConvertDealingInfoPattern = "Dealt to";
        public const string ConvertCardsPattern = "[";
        public const string ConvertCardsPatternNext = ",";
        public const string ConvertCardsPatternEnd = "]";
        /// <summary>
        /// The 13 ranks are in ascending order, so a rank's index runs from 0 for "2" to 12 for
        /// "A".
        /// </summary>
        public const string ConvertCardsPatternROMAN = "23456789TJQKA";
        /// <summary>
        /// Suits are single lower-case letters after the rank, as in "Ah" or "2c".
        /// </summary>
        public const string ConvertCardsPatternSUITS = "cdhs";
        public const string BoardCardsPatternStart = "[";
        public const string BoardCardsPatternEnd = "]";
        /// <summary>
        /// Every street line starts with this prefix, as do the dealing-down and summary lines.
        /// </summary>
        public const string RoundPattern = "**";
        public const string FlopPattern = "** Dealing flop **";
        public const string TurnPattern = "** Dealing turn **";
        public const string RiverPattern = "** Dealing river **";
        public const string ResultPattern = "** Summary **";
        /// <summary>
        /// Equal and Semicolon hold the square brackets around amounts and cards, whatever their
        /// names suggest.
        /// </summary>
        public const string Equal = "[";
        public const string Semicolon = "]";

        public const string Checks = "checks";
        public const string Folds = "folds";
        public const string Calls = "calls";
        public const string Raises = "raises";
        public const string Bets = "bets";
        /// <summary>
        /// Wins matches the word used in the summary line, as in "Alice collected [ $0.75 ]".
        /// </summary>
        public const string Wins = "collected";
        public const string Shows = "shows";
        public const string Mucks = "mucks";

        /// <summary>
        /// From here on the constants are error texts, not patterns.
        /// </summary>
        public const string YourParserIsBuggy = "Can't recognize the hand number line";
        public const string UnknownGameType = "Unknown game type";
        public const string WrongDateFormat = "Wrong date format";
        public const string WrongTimeFormat = "Wrong time format";
        public const string WrongDateTimeFormat = "Wrong date and time";
        public const string UnrecognizedTableInfo = "Can't recognize the table line";
        public const string InvalidBalanceFormat = "Can't recognize real money table";
        public const string InvalidBettingValue = "Can't recognize the blinds";
        public const string UnregconizedTableSeperator = "Can't recognize the blinds separator";
        public const string UnregconizedCurrency = "Can't recognize the blinds word";
        public const string MissingCurrency = "Missing currency sign";
        public const string DifferentCurrenciesOfDifferentPlayers = "Different currencies in one hand";
        public const string UnrecognizedSeat = "Can't recognize the seat line";
        public const string SeatNumberWrong = "Wrong seat number";
        public const string UnregcogonizedSeatInfo = "Can't recognize the seat separator";
        public const string NoNameWrongBuyInFormat = "Missing player name in the seat line";
        public const string UnrecognizedBalanceInfo = "Can't recognize the player's stack";
        public const string BringinCountWrong = "Seat lines don't match the number of players";
        public const string UnregconizedName = "Can't recognize the player name";
        public const string UnregconizedPostedSB = "Can't recognize the small blind post";
        public const string UnregconizedPostedBB = "Can't recognize the big blind post";
        public const string UnrecognizedPostingPattern = "Can't recognize the blind amount";
        public const string UnreconizedHoleCardsPattern = "Can't recognize the button line";
        public const string DealtToCountPatternWrong = "Can't recognize the button seat";
        public const string UnregognizedDealtToPattern = "Can't recognize the button text";
        public const string UnrecognizedTotalPlayers = "Can't recognize the number of players line";
        public const string PlayersCountWrong = "Can't recognize the number of players";
        public const string UnregconizedCardsPattern = "Can't recognize the dealt cards line";
        public const string UnrecognizedBoardCards = "Can't recognize the board cards";
        public const string UnrecognizedCard = "Can't recognize a card";
        public const string UnrecognizedCardsStart = "Can't recognize the start of the cards";
        public const string UnrecognizedCardsNext = "Can't recognize the cards separator";
        public const string UnrecognizedCardsEnd = "Can't recognize the end of the cards";
        public const string CardsRank = "Can't recognize a card rank";
        public const string CardsSuit = "Can't recognize a card suit";
        public const string DealingDownErrorOccured = "Can't recognize the dealing down cards line";
        public const string UnregcogonizedPlayerForTheAction = "Action of a player without a seat";
        public const string UnregcogonizedActionString = "Can't recognize the action amount";
        public const string UnrecognizedActionString = "Can't recognize the action";
        public const string UnrecognizablePokerAction = "Unknown action word";
    }
}
