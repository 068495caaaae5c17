/*
 * Turns the text of one hand history into an XmlHand, line by line, by reading through a
 * StringReader. The constructor runs a fixed chain of stages. Each stage matches patterns against
 * the current line's text using the PokerParser cursor helpers, appends DetailLine records or sets
 * hand fields, and then moves on to the next line. The stage order matters: the players count has
 * to be read before the seat lines are checked against it, and actions can only name players who
 * already have a Seat line. Any mismatch throws an Exception carrying a message from Strings, so a
 * hand is converted completely or not at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using HHConverters.XmlHands;

namespace HHConverters.Converters
{
    public class Poker888Converter : PokerParser
    {
        private const string CardRanks = "23456789TJQKA";
        private const string CardSuits = "cdhs";
        private const string CantRecognize = "Can't recognize ";

        /// <summary>
        /// Set by ConvertPlayersCount from the total-players line and read afterwards by
        /// ConvertPostingBringinActions, which requires exactly this many Seat detail lines.
        /// </summary>
        private int playersCount;

        #region Contructors
        /// <summary>
        /// All parsing happens inside the constructor, so a malformed hand makes construction
        /// throw. RealMoney starts false and is set true only in ConvertTableInfo, whose failure
        /// path throws, so every converter that finishes construction reports RealMoney as true.
        /// </summary>
        public Poker888Converter(string hh)
        {
            this.reader = new StringReader(hh);
            this.xmlHand = new XmlHand() { SiteName = Strings.Poker888, RealMoney = false };
            this.ConvertYourHand();
        }
        #endregion

        #region Functions

        /// <summary>
        /// Checks only the first line, after trimming, against Strings.HandsStartsWith. Empty input
        /// makes ReadLine return null, so the result is false rather than an exception.
        /// </summary>
        public static bool ValidateHeader(string hh)
        {
            var reader = new StringReader(hh);
            var line = reader.ReadLine();

            return line != null && line.Trim().StartsWith(Strings.HandsStartsWith);
        }

        /// <summary>
        /// Loads the next raw line into the parser. Once the reader is exhausted, ReadLine returns
        /// null and that null becomes the current text.
        /// </summary>
        void NextLine()
        {
            this.SetText(this.reader.ReadLine());
        }

        /// <summary>
        /// The first NextLine loads the header line. Every stage after that expects the current
        /// line to be the one it parses, and it leaves the following line loaded for the next
        /// stage.
        /// </summary>
        void ConvertYourHand()
        {
            this.NextLine();
            this.ConvertHandInfo();
            this.ConvertTableInfo();
            this.ConvertActions();
            this.ConvertPlayersCount();
            this.ConvertPostingBringinActions();
            this.ConvertCompleteActions();
            this.ConvertDealingDownActions();
            this.ConvertDealingFlopActions();
            this.ConvertDealingTurnActions();
            this.ConvertDealingRiverActions();
            this.ConvertShowDownActions();
        }

        /// <summary>
        /// Parses two header lines. The first gives the game number. The second gives, in order:
        /// the blinds, the game type, a separator and the date and time.
        /// </summary>
        private void ConvertHandInfo()
        {
            string number;
            // The number is read as a string, so its digits are stored in GameNumber as they
            // appear, without numeric conversion.
            if (!this.Pattern(Strings.Number, false) || !this.Number(out number) || !this.Pattern(Strings.IncludesPatternBackward, false))
            {
                throw new Exception(Strings.YourParserIsBuggy);
            }

            this.xmlHand.GameNumber = number;

            this.NextLine();

            this.ConvertHandInfoCurrencyInfo();

            this.ConvertHandInfoGameTypeInfo();

            if (!this.Pattern(Strings.IncludesPatternBackward, false))
            {
                throw new Exception(Strings.YourParserIsBuggy);
            }

            this.xmlHand.HandDate = this.ConvertHandInfoGameDateInfo();

            this.NextLine();
        }

        void ConvertHandInfoGameTypeInfo()
        {
            if (this.Pattern(Strings.HoldemPatternBackward, false))
            {
                this.xmlHand.PokerGame = PokerGames.TexasHoldem;
                this.xmlHand.PokerGameType = PokerGameTypes.NLHoldem;
            }
            else
            {
                throw new Exception(Strings.UnknownGameType);
            }
        }

        /// <summary>
        /// Reads day, month and year as three numbers, then parses the rest of the line as a time
        /// and keeps only its hour, minute and second. For example, with day 31, month 2 and year
        /// 2020, the DateTime constructor throws, and that failure is reported as
        /// WrongDateTimeFormat.
        /// </summary>
        DateTime ConvertHandInfoGameDateInfo()
        {
            int day;
            int month;
            int year;
            if (!this.Number(out day) || !this.Number(out month) || !this.Number(out year))
            {
                throw new Exception(Strings.WrongDateFormat);
            }

            DateTime time;
            // Only the time-of-day fields of the parsed value are used. Any date TryParse fills in
            // is discarded, and milliseconds are dropped.
            if (!DateTime.TryParse(this.ReadToEnd(), out time))
            {
                throw new Exception(Strings.WrongTimeFormat);
            }

            try
            {
                return new DateTime(year, month, day, time.Hour, time.Minute, time.Second);
            }
            catch
            {
                throw new Exception(Strings.WrongDateTimeFormat);
            }
        }

        /// <summary>
        /// Collects the table tokens up to '(' and splits off an optional trailing seat count. The
        /// line must then match RealPlayMoneyPattern.
        /// </summary>
        private void ConvertTableInfo()
        {
            if (!this.Pattern(Strings.TablePattern, true))
            {
                throw new Exception(Strings.UnrecognizedTableInfo);
            }

            string[] units;
            if (!this.TokensTo('(', out units))
            {
                throw new Exception(Strings.UnrecognizedTableInfo);
            }

            // When there are at least three tokens and the last equals Strings.seat, the
            // second-to-last token is the seat count. For example, the tokens A, B, 6 and
            // Strings.seat give MaxSeats 6 and the table name "A" + whitespace + "B". With exactly
            // two tokens, the else branch keeps both tokens in the name.
            if ((units.Length > 2) && (units.Last() == Strings.seat))
            {
                int seats;
                if ( int.TryParse(units[units.Length-2] , out seats)){
                    this.xmlHand.MaxSeats = seats;
                }

                // The last two tokens are dropped from the name even when the count fails to
                // parse; in that case MaxSeats keeps its previous value.
                this.xmlHand.TableName = String.Join(Strings.whitespace, units.Take(units.Length - 2));
            }
            else
            {
                this.xmlHand.TableName = String.Join(Strings.whitespace, units);
            }

            if (!this.Pattern(Strings.RealPlayMoneyPattern, false))
            {
                throw new Exception(Strings.InvalidBalanceFormat);
            }

            this.xmlHand.RealMoney = true;

            this.NextLine();
        }

        /// <summary>
        /// The current character must be a currency symbol. It fixes Hand.Currency for the whole
        /// hand, and every later amount is read through AmountI18N and must use this same symbol.
        /// </summary>
        private void ConvertHandInfoCurrencyInfo()
        {
            if (!CurrencyHelper.IsCurrency(Convert.ToChar(this.Curr)))
            {
                throw new Exception(Strings.InvalidBettingValue);
            }

            // Both blind amounts are parsed after this point and checked against the recognized
            // currency.
            Hand.Currency = CurrencyHelper.Recognize(Convert.ToChar(this.Curr));

            double amount;
            this.AmountI18N(Hand.Currency, out amount);
            this.xmlHand.SmallBlindAmount = amount;

            if (!this.Pattern(Strings.IncludesPatternForward, false))
            {
                throw new Exception(Strings.UnregconizedTableSeperator);
            }

            double amount2;
            this.AmountI18N(Hand.Currency, out amount2);
            this.xmlHand.BigBlindAmount = amount2;

            if (!this.Pattern(Strings.DollarsPatternBackword, false))
            {
                throw new Exception(Strings.UnregconizedCurrency);
            }
        }

        /// <summary>
        /// Reads a currency-prefixed number. The current character must be a currency symbol and
        /// must equal the symbol recognized for the given currency. The cursor then steps past the
        /// symbol, and the remaining digits are parsed with Double.
        /// </summary>
        bool AmountI18N(Currencies currency, out double amount)
        {
            if (!CurrencyHelper.IsCurrency(Convert.ToChar(Curr)))
            {
                throw new Exception(Strings.MissingCurrency);
            }
            // This rejects a hand that mixes currencies. For example, a balance written with a
            // different symbol than the blinds throws DifferentCurrenciesOfDifferentPlayers.
            if (Curr != CurrencyHelper.Recognize(currency))
            {
                throw new Exception(Strings.DifferentCurrenciesOfDifferentPlayers);
            }
            this.Next();

            return this.Double(out amount);
        }

        /// <summary>
        /// Parses one seat line: the seat number, the player name token and the stack in round
        /// brackets. It records these as a Seat detail line. It does not advance to the next line;
        /// its caller does that.
        /// </summary>
        private void ConvertSeatsInfo()
        {
            if (!this.Pattern(Strings.SeatsPattern, true))
            {
                throw new Exception(Strings.UnrecognizedSeat);
            }

            int index;
            if (!this.Number(out index))
            {
                throw new Exception(Strings.SeatNumberWrong);
            }

            if (!this.Pattern(Strings.IsTheButtonPattern, false))
            {
                throw new Exception(Strings.UnregcogonizedSeatInfo);
            }

            string name = this.Token();
            // A name token beginning with '(' means the token reached the bracketed balance, so no
            // player name was present.
            if (String.IsNullOrWhiteSpace(name) || name[0] == '(')
            {
                throw new Exception(Strings.NoNameWrongBuyInFormat);
            }

            double balance;
            if (!this.Pattern(Strings.RoundBracketLeftBracketPattern, false)
                || !this.AmountI18N(Hand.Currency, out balance)
                || !this.Pattern(Strings.RoundBracketRightBracketPattern, false))
            {
                throw new Exception(Strings.UnrecognizedBalanceInfo);
            }

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                Action = PokerAction.Seat,
                SeatNumber = index,
                PlayerName = name,
                StackSize = balance
            });
        }

        /// <summary>
        /// Consumes consecutive lines starting with PostBringPostbringPattern as seat lines. It
        /// stops at the first line without that prefix.
        /// </summary>
        private void ConvertPostingBringinActions()
        {
            while (this.Text.StartsWith(Strings.PostBringPostbringPattern))
            {
                this.ConvertSeatsInfo();
                this.NextLine();
            }

            // playersCount must already be set by ConvertPlayersCount. For example, a total of 6
            // with only five seat lines throws BringinCountWrong.
            if (this.playersCount != this.xmlHand.DetailLines.Count((dl) => dl.Action == PokerAction.Seat))
            {
                throw new Exception(Strings.BringinCountWrong);
            }
        }

        /// <summary>
        /// Expects exactly two posting lines, in a fixed order: the small blind first, then the big
        /// blind. Each line becomes a PostedSB or PostedBB detail line with its amount.
        /// </summary>
        private void ConvertCompleteActions()
        {
            string name = this.Name();

            if (String.IsNullOrWhiteSpace(name))
            {
                throw new Exception(Strings.UnregconizedName);
            }

            if (!this.Pattern(Strings.PostsPattern, false))
            {
                throw new Exception(Strings.UnregconizedPostedSB);
            }

            double sb;
            if (!this.Pattern(Strings.SmallBlindPattern, false) 
                || !this.AmountI18N(this.xmlHand.Currency, out sb) 
                || !this.Pattern(Strings.PostsSmallBlindPattern, false)) {
                    throw new Exception(Strings.UnrecognizedPostingPattern);
            }

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                PlayerName = name,
                Action = PokerAction.PostedSB,
                Amount = sb
            });

            // Moves to the big blind line. Its player name is read as a single token, while the
            // small blind name is read with Name().
            this.NextLine();

            string bbName = this.Token();
            if (String.IsNullOrWhiteSpace(bbName))
            {
                throw new Exception(Strings.UnregconizedName);
            }

            if (!this.Pattern(Strings.PostsPattern, false))
            {
                throw new Exception(Strings.UnregconizedPostedBB);
            }

            double bb;
            if (!this.Pattern(Strings.BigBlindPattern, false) 
                || !this.AmountI18N(this.xmlHand.Currency, out bb)
                || !this.Pattern(Strings.PostsBigBlindPattern, false)) {
                    throw new Exception(Strings.UnrecognizedPostingPattern);
            }

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                PlayerName = bbName,
                Action = PokerAction.PostedBB,
                Amount = bb
            });

            this.NextLine();
        }

        /// <summary>
        /// Parses the hole-cards header line. The number it reads is stored as ButtonSeat.
        /// </summary>
        private void ConvertActions()
        {
            if (!this.Pattern(Strings.HoleCardPattern, true))
            {
                throw new Exception(Strings.UnreconizedHoleCardsPattern);
            }

            int dealt;
            if (!this.Number(out dealt))
            {
                throw new Exception(Strings.DealtToCountPatternWrong);
            }

            if (!this.Pattern(Strings.StoreLabel, false))
            {
                throw new Exception(Strings.UnregognizedDealtToPattern);
            }

            this.xmlHand.ButtonSeat = dealt;

            this.NextLine();
        }

        /// <summary>
        /// Reads the total-players number straight into the playersCount field. This must run
        /// before ConvertPostingBringinActions validates the seat count.
        /// </summary>
        private void ConvertPlayersCount()
        {
            if (!this.Pattern(Strings.TotalPlayersPattern, true))
            {
                throw new Exception(Strings.UnrecognizedTotalPlayers);
            }

            if (!this.Number(out this.playersCount))
            {
                throw new Exception(Strings.PlayersCountWrong);
            }

            this.NextLine();
        }

        /// <summary>
        /// Parses the line that deals the hero's cards. It takes a name followed by exactly two
        /// bracketed cards and records them as a HeroCards detail line.
        /// </summary>
        private void ConvertDealingInfo()
        {
            if (!this.Pattern(Strings.ConvertDealingInfoPattern, false))
            {
                throw new Exception(Strings.UnregconizedCardsPattern);
            }

            string name = this.Name();
            if (String.IsNullOrWhiteSpace(name))
            {
                throw new Exception(Strings.UnregconizedName);
            }

            string cards = this.ConvertCards(2);

            this.NextLine();

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                PlayerName = name,
                Action = PokerAction.HeroCards,
                Cards = cards
            });
        }

        /// <summary>
        /// Reads a bracketed list of tokens up to ']' and validates each one with
        /// ValidatePlayingCard. It joins them with no separator, so "10", "h" would become "10h".
        /// </summary>
        string ConvertCards()
        {
            string[] cards;
            if (!this.Pattern(Strings.BoardCardsPatternStart, false)
                || !this.TokensTo(']', out cards)
                || !this.Pattern(Strings.BoardCardsPatternEnd, false))
            {
                throw new Exception(Strings.UnrecognizedBoardCards);
            }

            this.ValidatePlayingCards(cards);

            return String.Join(String.Empty, cards);
        }

        void ValidatePlayingCards(IEnumerable<string> cards)
        {
            foreach (string card in cards)
            {
                this.ValidatePlayingCard(card);
            }
        }

        /// <summary>
        /// Reads exactly cardsNum cards. The separator pattern is required only between cards, not
        /// after the last one. For example, with a count of 3, "Ah", separator, "Kd", separator,
        /// "2c" gives "AhKd2c". With a count of 0, it only matches the start and end patterns and
        /// returns an empty string.
        /// </summary>
        string ConvertCards(int cardsNum)
        {
            if (!this.Pattern(Strings.ConvertCardsPattern, false))
            {
                throw new Exception(Strings.UnrecognizedCardsStart);
            }

            var ret = new string[cardsNum];
            for (int i = 0; i < cardsNum; i++)
            {
                ret[i] = this.GetPlayingCard();
                // Skipping the separator check on the last card is what lets the end pattern match
                // immediately after it.
                if (i < cardsNum - 1)
                {
                    if (!this.Pattern(Strings.ConvertCardsPatternNext, false))
                    {
                        throw new Exception(Strings.UnrecognizedCardsNext);
                    }
                }
            }

            if (!this.Pattern(Strings.ConvertCardsPatternEnd, false))
            {
                throw new Exception(Strings.UnrecognizedCardsEnd);
            }

            return String.Join(String.Empty, ret);
        }

        /// <summary>
        /// Reads one rank character from ConvertCardsPatternROMAN and one suit character from
        /// ConvertCardsPatternSUITS, advancing past each. It returns the two-character card, rank
        /// first. For example, 'A' followed by 'h' gives "Ah".
        /// </summary>
        string GetPlayingCard()
        {
            string card = String.Empty;

            if (!Strings.ConvertCardsPatternROMAN.Contains(this.Curr))
            {
                throw new Exception(Strings.CardsRank);
            }
            string rs = card + this.Curr.ToString();
            this.Next();

            if (!Strings.ConvertCardsPatternSUITS.Contains(this.Curr))
            {
                throw new Exception(Strings.CardsSuit);
            }
            string tc = rs + this.Curr.ToString();
            this.Next();

            this.Empty();
            return tc;
        }

        /// <summary>
        /// Takes the suit from the first character and the rank from the rest of the string. "h10"
        /// and "sA" pass, while "10h" is rejected because its first character is not a suit letter.
        /// </summary>
        void ValidatePlayingCard(string value)
        {
            char s = value[0];
            string r = value.Substring(1);
            if (s != 'c' && s != 'd' && s != 'h' && s != 's'
                || !(r=="2" || r == "3" || r == "4" || r == "5" || r == "6" || r == "7" || r == "8" || r == "9" || r == "10"|| r == "J" || r == "Q" || r == "K" || r == "A")) {
                    throw new Exception(Strings.UnrecognizedCard);
            }
        }

        /// <summary>
        /// Matches the dealing header and records a DealingDownCards marker, then parses the
        /// hero-cards line. It converts action lines until a line starts with Strings.RoundPattern.
        /// That line is not consumed; it is left for the flop stage to test.
        /// </summary>
        private void ConvertDealingDownActions()
        {
            if (!this.Pattern(Strings.DealingDownCardPattern, false))
            {
                throw new Exception(Strings.DealingDownErrorOccured);
            }

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                Action = PokerAction.DealingDownCards
            });

            this.NextLine();

            this.ConvertDealingInfo();
            while (!this.Text.StartsWith(Strings.RoundPattern))
                this.ConvertAction();
        }

        /// <summary>
        /// Keep saves the cursor so that, if this line is not a flop header, Restore rewinds it.
        /// Later stages can then test the same line for their own header, which allows hands that
        /// end before the flop.
        /// </summary>
        private void ConvertDealingFlopActions()
        {
            this.Keep();
            if (!this.Pattern(Strings.FlopPattern, false))
            {
                this.Restore();
                return;
            }

            // Three cards are read because the flop line deals three new board cards. The turn and
            // river stages read one card each.
            string cards = this.ConvertCards(3);

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                Action = PokerAction.DealingFlop,
                Cards = cards
            });

            this.NextLine();

            while (!this.Text.StartsWith(Strings.RoundPattern))
                this.ConvertAction();
        }

        /// <summary>
        /// This follows the same pattern as the flop stage with a single card. It returns without
        /// consuming anything when the current line does not match TurnPattern.
        /// </summary>
        private void ConvertDealingTurnActions()
        {
            this.Keep();
            if (!this.Pattern(Strings.TurnPattern, false))
            {
                this.Restore();
                return;
            }

            string cards = this.ConvertCards(1);

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                Action = PokerAction.DealingTurn,
                Cards = cards
            });

            this.NextLine();

            while (!this.Text.StartsWith(Strings.RoundPattern))
                this.ConvertAction();
        }

        /// <summary>
        /// This follows the same pattern as the turn stage, with RiverPattern. It leaves the next
        /// street-header line in place for the showdown stage.
        /// </summary>
        private void ConvertDealingRiverActions()
        {
            this.Keep();
            if (!this.Pattern(Strings.RiverPattern, false))
            {
                this.Restore();
                return;
            }

            string cards = this.ConvertCards(1);

            this.xmlHand.DetailLines.Add(new DetailLine()
            {
                Action = PokerAction.DealingRiver,
                Cards = cards
            });

            this.NextLine();

            while (!this.Text.StartsWith(Strings.RoundPattern))
                this.ConvertAction();
        }

        /// <summary>
        /// When the result header is present, it consumes it and then converts action lines until
        /// the text is null or whitespace. This is the only action loop that ends on end of input
        /// or a blank line rather than on RoundPattern.
        /// </summary>
        private void ConvertShowDownActions()
        {
            this.Keep();
            if (!this.Pattern(Strings.ResultPattern, false))
            {
                this.Restore();
                return;
            }

            this.NextLine();
            while (!string.IsNullOrWhiteSpace(this.Text))
            {
                this.ConvertAction();
            }
        }

        /// <summary>
        /// Parses one action line of the form name, action word and optional payload. The name must
        /// exactly match the player name of a previously recorded Seat line.
        /// </summary>
        private void ConvertAction()
        {
            string name = this.Token();
            if (!PlayerInGame(name))
            {
                throw new Exception(Strings.UnregcogonizedPlayerForTheAction);
            }

            string target = this.Token();
            // The detail line is added to the list before its payload is parsed. Amount or Cards
            // are then assigned to the same line object afterwards.
            PokerAction action = this.PokerActionTranslate(target);
            var line = new DetailLine() { PlayerName = name, Action = action };
            this.xmlHand.DetailLines.Add(line);

            // The action decides what follows on the line. Shows takes two cards; Checks, Folds
            // and Mucks take nothing; the amount-bearing actions take Equal, an amount and
            // Semicolon. Every branch ends by moving to the next line.
            switch (action)
            {
                case PokerAction.Shows:
                    line.Cards = this.ConvertCards(2);
                    this.NextLine();
                    return;
                case PokerAction.Checks:
                case PokerAction.Folds:
                case PokerAction.Mucks:
                    this.NextLine();
                    return;
                case PokerAction.Calls:
                case PokerAction.Allin:
                case PokerAction.Bets:
                case PokerAction.Raises:
                case PokerAction.Wins:
                    // Amounts here are checked against the currency recognized from the blinds,
                    // just like seat balances.
                    if (!this.Pattern(Strings.Equal, false)
                        || !this.AmountI18N(this.xmlHand.Currency, out var _amount)
                        || !this.Pattern(Strings.Semicolon, false))
                    {
                        throw new Exception(Strings.UnregcogonizedActionString);
                    }
                    line.Amount = _amount;
                    this.NextLine();
                    return;
                default:
                    throw new Exception(Strings.UnrecognizedActionString);
            }
        }

        /// <summary>
        /// Matches the action word exactly against the Strings constants. Any other word throws
        /// UnrecognizablePokerAction before ConvertAction's switch is reached.
        /// </summary>
        PokerAction PokerActionTranslate(string target)
        {
            switch (target)
            {
                case Strings.Checks:
                    return PokerAction.Checks;
                case Strings.Folds:
                    return PokerAction.Folds;
                case Strings.Calls:
                    return PokerAction.Calls;
                case Strings.Raises:
                    return PokerAction.Raises;
                case Strings.Bets:
                    return PokerAction.Bets;
                case Strings.Wins:
                    return PokerAction.Wins;
                case Strings.Shows:
                    return PokerAction.Shows;
                case Strings.Mucks:
                    return PokerAction.Mucks;
            }
            throw new Exception(Strings.UnrecognizablePokerAction);
        }

        /// <summary>
        /// Returns true only if some Seat detail line has exactly this player name, using
        /// case-sensitive string equality.
        /// </summary>
        bool PlayerInGame(string player)
        {
            return this.xmlHand.DetailLines.Any((dl) => dl.Action == PokerAction.Seat && dl.PlayerName == player);
        }
        #endregion
    }
}
