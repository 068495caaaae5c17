/*
 * Converts an OnGame text hand history into an XmlHand. It reads the history line by line and
 * checks each expected label in a fixed order, throwing Exception at the first mismatch. The
 * constructor runs the whole conversion, so a malformed history fails while the object is being
 * built. Convert calls one method per section; each one expects its line in Text on entry and
 * calls ReadStr to move to the next line. Seat lines are stored first, and IsPlayerPresent later
 * uses them to check names on card and action lines, while seatCount carries the header's player
 * count from GameTable to Seating.
 */
using System;
using System.Linq;
using System.IO;
using HHConverters.XmlHands;

namespace HHConverters.Converters
{
    /// <summary>
    /// The class designed for OnGame hand history conversion.
    /// </summary>
    public class OnGameConverter : PokerParser
    {
        /// <summary>
        /// Deck faces.
        /// </summary>
        const string FACES = "23456789TJQKA";
        /// <summary>
        /// Deck suits.
        /// </summary>
        const string SUITS = "cdhs";
        /// <summary>
        /// Recognition error text.
        /// </summary>
        const string CANT_RECOGNIZE = "Can't recognize ";
        /// <summary>
        /// Number of seats announced in the game header.
        /// </summary>
        private int seatCount;
        /// <summary>
        /// Initializes an instance of the OnGameConverter class.
        /// </summary>
        /// <param name="hh">Original hand history.</param>
        public OnGameConverter(string hh)
        {
            // The whole history is wrapped in a reader so ReadStr can feed it to the parser one
            // line at a time; RealMoney starts false and is set later from the table line in
            // TableSeat.
            reader = new StringReader(hh);
            xmlHand = new XmlHand { SiteName = SiteNames.OnGame, RealMoney = false };
            // Parsing runs inside the constructor, so any format mismatch surfaces as an Exception
            // thrown from the constructor call.
            Convert();
        }

        /// <summary>
        /// Checks possibility of converter to parse hand.
        /// </summary>
        /// <param name="hh">Original hand history.</param>
        /// <returns>Check result.</returns>
        public static bool ValidateHeader(string hh)
        {
            // Only the first line is read: an empty history gives null and therefore false, Trim
            // removes leading spaces, and the prefix test is case-sensitive.
            string s = new StringReader(hh).ReadLine();
            return null != s && s.Trim().StartsWith("ONGAME");
        }



        /// <summary>
        /// Advances to the next input line and hands it to the base parser as the current Text;
        /// each section method calls it once its line has been consumed.
        /// </summary>
        private void ReadStr()
        {
            SetText(reader.ReadLine());
        }

        /// <summary>
        /// The call order follows the line order of the history and is required: GameTable must set
        /// seatCount before Seating checks it, and Seating must store the Seat lines before
        /// HoleCards and the street methods validate player names. Flop, Turn and River may return
        /// early without reading anything, but Showdown is always attempted.
        /// </summary>
        private void Convert()
        {
            ReadStr();
            BaseConvert();
            GameHeader();
            TableSeat();
            Header();
            Dealer();
            GameTable();
            Seating();
            Blinds();
            HoleCards();
            Flop();
            Turn();
            River();
            Showdown();
        }

        private void Seating()
        {
            // Consumes consecutive lines starting with "Seat:"; the first line that does not start
            // that way ends the loop and is left for Blinds.
            while (Text.StartsWith("Seat:"))
            {
                ParseSeating();
                ReadStr();
            }
            // Example: a header announcing 6 players with only 5 Seat: lines stored gives 6 != 5
            // and throws.
            if (seatCount != xmlHand.DetailLines.Count(dl => dl.Action == PokerAction.Seat))
            {
                throw new Exception("Seat count not equal to Dealing cards");
            }
        }

        /// <summary>
        /// Expects the site line and consumes one token after the site name without storing it.
        /// </summary>
        private void Header()
        {
            if (!Pattern("ONGAME", false))
            {
                throw new Exception("Site name expected");
            }
            Token();
            ReadStr();
        }

        /// <summary>
        /// The game number is the token after "Stage #"; Showdown later requires the end line to
        /// carry this same number.
        /// </summary>
        private void BaseConvert()
        {
            if (!Pattern("Stage #", false))
            {
                throw new Exception("Stage # expected");
            }
            xmlHand.GameNumber = Token();
            if (!Pattern("Start of Game", false))
            {
                throw new Exception("Start of game expected");
            }
            ReadStr();
        }

        private void GameHeader()
        {
            if (!Pattern("Game started at:", false))
            {
                throw new Exception("Game started at expected");
            }
            // Six whitespace-separated tokens are read in order, and the fifth must be the word
            // "on"; only the date and time tokens feed the parsed value.
            string ddmmyy = Token();
            string time = Token();
            string tz = Token();
            string offset = Token();
            string on = Token();
            string rest = Token();
            if (on != "on")
            {
                throw new Exception("on expected");
            }
            // The date and time tokens make the text for DateTime.TryParse.
            string dateText =
                String.Format("{0} {1}", ddmmyy, time, tz, rest, offset);
            ReadStr();
            DateTime dt;
            // TryParse uses the current culture, so how the day and month order in the date token
            // is read depends on the machine's culture settings.
            if (!(DateTime.TryParse(dateText, out dt)))
            {
                throw new Exception("Can't parse date");
            }
            // The parsed time is moved back one hour before being stored; for example, 10:30
            // becomes 09:30.
            dt = dt.AddHours(-1);
            xmlHand.HandDate = dt;
        }

        /// <summary>
        /// Handles the table line from left to right: table name, game type, the two blind amounts,
        /// the optional play-money phrase and the "- Blinds" label.
        /// </summary>
        private void TableSeat()
        {
            if (!Pattern("[OnGame]", true))
            {
                throw new Exception("Where OnGame string?");
            }

            string[] pieces;
            // A table name may contain spaces, so all tokens up to '(' are collected and joined
            // back with single spaces; for example, tokens "Blue" and "Room" give "Blue Room".
            if (!TokensTo('(', out pieces))
            {
                throw new Exception(@"Where Table string?, cant find tablename");
            }
            xmlHand.TableName = string.Join(" ", pieces);
            HandGame();

            USD();
            // RealMoney is false only when the "Play Money" phrase follows the blinds.
            xmlHand.RealMoney = !Pattern("Play Money", false);
            if (!Pattern("- Blinds", false))
            {
                throw new Exception("Blinds word expected");
            }

            ReadStr();
        }

        /// <summary>
        /// Reads the currency symbol, then the small blind, a "-" and the big blind; the currency
        /// is recorded from the symbol before the first Stak call, which checks each amount's
        /// symbol against xmlHand.Currency.
        /// </summary>
        private void USD()
        {
            if (!HHConverters.XmlHands.CurrencyHelper.IsCurrency(System.Convert.ToChar(Curr)))
            {
                throw new Exception("Currency character expected");
            }
            Hand.Currency = HHConverters.XmlHands.CurrencyHelper.Recognize(System.Convert.ToChar(Curr));

            double dSmall;
            Stak(out dSmall);
            xmlHand.SmallBlindAmount = dSmall;
            if (!Pattern("-", false))
            {
                throw new Exception("'-' expected");
            }
            double dBB;
            Stak(out dBB);
            xmlHand.BigBlindAmount = dBB;
        }

        /// <summary>
        /// Only "No Limit" is accepted, mapped to no-limit Texas Hold'em; any other game text
        /// throws.
        /// </summary>
        private void HandGame()
        {
            if (Pattern("No Limit", false))
            {
                xmlHand.PokerGame = PokerGames.TexasHoldem;
                xmlHand.PokerGameType = PokerGameTypes.NLHoldem;
            }
            else
            {
                throw new Exception("Where game type string?");
            }
        }

        /// <summary>
        /// Parses a money amount that begins with a currency symbol. The symbol must be a currency
        /// character equal to the one recognized for xmlHand.Currency; it is skipped with Next, and
        /// the number after it comes from Double, whose result is returned.
        /// </summary>
        private bool Stak(out double a)
        {
            if (!HHConverters.XmlHands.CurrencyHelper.IsCurrency(System.Convert.ToChar(Curr)))
            {
                throw new Exception("Currency character expected");
            }
            if (Curr !=
                HHConverters.XmlHands.CurrencyHelper.Recognize(xmlHand.Currency))
            {
                throw new Exception("Currency should be the same on whole hand");
            }
            Next();
            return Double(out a);
        }

        /// <summary>
        /// Expects, in order, "Seat:", the seat number, ")", a one-token player name, ".", a stack
        /// amount and a trailing separator, then stores a Seat line. A blank name or a token
        /// beginning with '(' is rejected.
        /// </summary>
        private void ParseSeating()
        {
            if (!Pattern("Seat:", true))
            {
                throw new Exception("Seat: expected");
            }
            int iSeatNumber;
            if (!Number(out iSeatNumber))
            {
                throw new Exception("Seat number expected");
            }
            if (!Pattern(")", false))
            {
                throw new Exception("Label with (segment) expected");
            }

            string strPlayer = Token();
            if (String.IsNullOrWhiteSpace(strPlayer) || strPlayer[0] == '(')
            {
                throw new Exception("Player name expected");
            }
            double dAmount;
            if (!Pattern(".", false) || !Stak(out dAmount) ||
                !Pattern("", false))
            {
                throw new Exception("Expected end of 'Seat' string");
            }
            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.Seat, SeatNumber = iSeatNumber, 
                PlayerName = strPlayer, StackSize = dAmount });
        }

        /// <summary>
        /// Reads exactly two lines, the small blind and then the big blind, adding PostedSB and
        /// PostedBB lines; the names here are checked only for being non-blank.
        /// </summary>
        private void Blinds()
        {
            string pName = Name();
            if (string.IsNullOrWhiteSpace(pName))
            {
                throw new Exception("Invalid player name in SB string");
            }
            if (!Pattern(":", false))
            {
                throw new Exception("'['ANTE/BLIND'] expected");
            }
            double sb;
            if (!Pattern("posts small blind -", false) || !Stak(out sb) ||
                !Pattern(".", false))
            {
                throw new Exception("Small blind string expected");
            }
            xmlHand.DetailLines.Add(new DetailLine {
                PlayerName = pName, Action = PokerAction.PostedSB, Amount = sb });
            ReadStr();

            string pName2 = Name();
            if (string.IsNullOrWhiteSpace(pName2))
            {
                throw new Exception("Invalid player name in BB string");
            }
            if (!Pattern("", false))
            {
                throw new Exception(
                    "Postfix . after amount expected");
            }

            double bb;
            if (!Pattern(": posts big blind -", false) ||
                !Stak(out bb) ||
                !Pattern(".", false))
            {
                throw new Exception("Big blind string expected");
            }
            xmlHand.DetailLines.Add(new DetailLine {
                PlayerName = pName2, Action = PokerAction.PostedBB, Amount = bb });
            ReadStr();
        }

        /// <summary>
        /// The number after "Seat button is:" is stored as ButtonSeat.
        /// </summary>
        private void Dealer()
        {
            int iSeat;
            if (!Pattern("Seat button is:", false) || 
                !Number(out iSeat))
            {
                throw new Exception("Seat button is:");
            }
            xmlHand.ButtonSeat = iSeat;
            ReadStr();

        }

        /// <summary>
        /// The first number is the expected count of Seat lines, kept in seatCount for Seating, and
        /// the second is the table size stored as MaxSeats; for example, "with 6 ... Seat 1 of 9
        /// Seats:" gives seatCount 6 and MaxSeats 9.
        /// </summary>
        private void GameTable()
        {
            int iSeat, iMaxSeat;
            if (!Pattern("Game is Texas Hold'em with", false)
                || !Number(out iSeat) ||
                !Pattern("Seat 1 of", false)
                || !Number(out iMaxSeat)
                || !Pattern("Seats:", false))
            {
                throw new Exception("Change to OGS");
            }
            xmlHand.MaxSeats = iMaxSeat;
            seatCount = iSeat;
            ReadStr();
        }

        /// <summary>
        /// Expects the distribution start and finish lines, records a face-down deal, then reads
        /// the hero's cards and the pre-flop actions.
        /// </summary>
        private void HoleCards()
        {
            if (!Pattern("Card Distribution Started", false))
            {
                throw new Exception("Hole Cards expected");
            }
            ReadStr();
            if (!Pattern("Card Distribution Finished", false))
            {
                throw new Exception("'Card Distribution Started' expected");
            }
            ReadStr();
            xmlHand.DetailLines.Add(new DetailLine { Action = PokerAction.DealingDownCards });
            HeroCards();
            // Action lines are consumed until the pre-flop end marker; if the marker never
            // appears, Actions throws on the first line that is not a known player and verb.
            while (!Text.StartsWith("Pre_flop_betting_round_end:")) { Actions(); }
        }

        /// <summary>
        /// The hero must be one of the seated players; the two cards after "is Card" are stored
        /// together as one string.
        /// </summary>
        private void HeroCards()
        {
            if (!Pattern("Dealt to", false))
            {
                throw new Exception("'Dealt to' expected");
            }
            string pName = Name();
            if (string.IsNullOrWhiteSpace(pName) || !Pattern("is Card", false))
            {
                throw new Exception("'is Card' expected");
            }
            if (!IsPlayerPresent(pName))
            {
                throw new Exception("Invalid player's name");
            }
            string cards = CardPair(2);
            xmlHand.DetailLines.Add(new DetailLine { PlayerName = pName, 
                Action = PokerAction.HeroCards, Cards = cards });
            ReadStr();
        }

        /// <summary>
        /// Reads count cards with a separator before the first, between each pair and after the
        /// last, and joins them with no spaces; for example, count 2 on "Ah Kd" returns "AhKd".
        /// </summary>
        private string CardPair(int count)
        {
            if (!Pattern("", false))
            {
                throw new Exception("Space expected");
            }
            string[] cards = new string[count];
            for (int i = 0; i < count; i++)
            {
                cards[i] = Card();
                if (i < count - 1 && !Pattern("", false))
                {
                    throw new Exception("Space expected");
                }
            }
            if (!Pattern("", false))
            {
                throw new Exception("Space expected");
            }
            return string.Join(string.Empty, cards);
        }
        /// <summary>
        /// Each card is exactly two characters, a face from FACES followed by a lowercase suit from
        /// SUITS; for example, "Tc" passes, while "10c" throws "Face expected" at the '1'.
        /// </summary>
        private string Card()
        {
            string strRet = string.Empty;

            if (!FACES.Contains(Curr))
            {
                throw new Exception("Face expected");
            }
            strRet += Curr;
            Next();
            if (!SUITS.Contains(Curr))
            {
                throw new Exception("Suit expected");
            }
            strRet += Curr;
            Next();
            Empty();
            return strRet;
        }

        /// <summary>
        /// The flop is optional: Keep saves the parse position, and when the pre-flop end marker is
        /// not matched, Restore rewinds so the next method can test the same text. The three flop
        /// cards follow the marker on the same line.
        /// </summary>
        private void Flop()
        {
            Keep();
            if (!Pattern("Pre_flop_betting_round_end:", false))
            {
                Restore(); return;
            }

            string cards = CardPair(3);
            xmlHand.DetailLines.Add(new DetailLine {
                Action = PokerAction.DealingFlop, Cards = cards });
            ReadStr();

            // Action lines are consumed until the flop end marker, which Turn then reads.
            while (!Text.StartsWith("Flop_betting_round_end:"))
            {
                Actions();
            }
        }

        /// <summary>
        /// Works like Flop, using the flop end marker and a single card.
        /// </summary>
        private void Turn()
        {
            Keep();
            if (!Pattern("Flop_betting_round_end:", false))
            {
                Restore(); return;
            }

            string cards = CardPair(1);
            xmlHand.DetailLines.Add(new DetailLine {
                Action = PokerAction.DealingTurn, Cards = cards });
            ReadStr();

            while (!Text.StartsWith("Turn_betting_round_end:"))
            {
                Actions();
            }
        }

        /// <summary>
        /// Works like Flop with a single card, but its action loop stops at the first blank line
        /// rather than at a marker; that blank line is what Showdown expects next.
        /// </summary>
        private void River()
        {
            Keep();
            if (!Pattern("Turn_betting_round_end:", false))
            {
                Restore(); return;
            }

            string cards = CardPair(1);
            xmlHand.DetailLines.Add(new DetailLine {
                Action = PokerAction.DealingRiver, Cards = cards });
            ReadStr();

            while (!string.IsNullOrWhiteSpace(Text))
            {
                Actions();
            }
        }

        /// <summary>
        /// Expects, in order: the blank line, the river end marker, the pot line naming the winner,
        /// the "and won-" line with the winning amount, and then seat summary lines up to
        /// "[Reproduce History Actions]".
        /// </summary>
        private void Showdown()
        {
            if (!Pattern("", false))
            {
                throw new Exception("Empty line expected");
            }
            ReadStr();

            if (!Pattern("River_betting_round_end:", false))
            {
                throw new Exception("'River_betting_round_end' expected");
            }
            ReadStr();

            double pot, win, rake;
            string strPlayer;
            // The winner's name read here is paired with the amount from the following "and won-"
            // line.
            if (!Pattern("Total pot -", false) || !Stak(out pot) ||
                !Pattern(": won -", false) || !Name(out strPlayer) ||
                !Pattern("; Dealer rake -", false) || !Stak(out rake) ||
                !Pattern("", false))
            {
                throw new Exception("'End of game' string expected");
            }
            ReadStr();

            if (!Pattern("and won-", false)
                || !Stak(out win))
                    throw new Exception("'showed ... and won' expected");
            ReadStr();

            while (!Text.StartsWith("[Reproduce History Actions]"))
            {
                ShowdownWin();
            }
            // The Wins line is appended after any Shows lines produced by ShowdownWin, so it is
            // the final line added to DetailLines.
            xmlHand.DetailLines.Add(new DetailLine { PlayerName = strPlayer, Action = PokerAction.Wins, Amount = win });
            // The end line must carry the game number read by BaseConvert; for example, game
            // number 123 requires "OGS-End Game #123".
            if (!Pattern(string.Format("OGS-End Game #{0}", xmlHand.GameNumber), false))
            {
                throw new Exception("End game line expected");
            }
        }

        /// <summary>
        /// Parses one seat summary line. The win amount is required; the Returned part is optional
        /// and may be preceded by '-' or a plain separator; and a Hand: part adds a Shows line with
        /// two cards.
        /// </summary>
        private void ShowdownWin()
        {
            int iSeat2;
            double win2;
            string strPlayer2;


            if (!Pattern("Seat", false) || 
                !Number(out iSeat2) ||
                !Pattern("Name:", false) || 
                !Name(out strPlayer2) ||
                !Pattern("Win:", false) || 
                !Stak(out win2) ||
                !Pattern("", false))
                throw new Exception("'Showdown' expected");

            if (Pattern("Returned:", false))
            {
                if (!Pattern("-", false) && !Pattern("", false))
                {
                    throw new Exception("Separator expected");
                }
                double returned;
                if (!Stak(out returned))
                {
                    throw new Exception("Returned amount expected");
                }
            }

            if (Pattern("Hand:", false))
            {
                string hit = CardPair(2);
                xmlHand.DetailLines.Add(new DetailLine { PlayerName = strPlayer2,
                    Action = PokerAction.Shows, Cards = hit });
            }
            ReadStr();
        }

        /// <summary>
        /// Parses one action line: a seated player's name, a verb, and then cards or an amount
        /// depending on the verb.
        /// </summary>
        private void Actions()
        {
            string pName = Name();
            if (!IsPlayerPresent(pName))
            {
                throw new Exception("Invalid player's name");
            }

            string strVerb = Token();
            PokerAction action = ConvertAction(strVerb);
            DetailLine dl = new DetailLine { PlayerName = pName, Action = action };
            // The line is added before its cards or amount are read and filled in afterwards, so a
            // failure while reading them leaves a partly filled line in DetailLines.
            xmlHand.DetailLines.Add(dl);
            switch (action)
            {
                case PokerAction.Shows:
                    dl.Cards = CardPair(2);
                    // After the two shown cards, control jumps to the shared ReadStr, so a shows
                    // line carries no amount.
                    goto case PokerAction.Folds;
                case PokerAction.Raises: case PokerAction.Calls:
                case PokerAction.Bets: case PokerAction.Wins:
                case PokerAction.Allin:
                    double sum;
                    if (!Stak(out sum))
                    {
                        throw new Exception("Expected currency amount");
                    }
                    dl.Amount = sum;
                    goto case PokerAction.Folds;
                case PokerAction.Folds: case PokerAction.Checks: case PokerAction.Mucks:
                    ReadStr();
                    break;
                default:
                    throw new Exception("Wrong player action");
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive, so "Folds", for example, throws "Unknown action".
        /// </summary>
        private PokerAction ConvertAction(string s)
        {
            switch (s)
            {
                case "checks": return PokerAction.Checks;
                case "folds": return PokerAction.Folds;
                case "calls": return PokerAction.Calls;
                case "raises": return PokerAction.Raises;
                case "bets": return PokerAction.Bets;
                case "wins": return PokerAction.Wins;
                case "shows": return PokerAction.Shows;
                case "mucks": return PokerAction.Mucks;
                default: throw new Exception("Unknown action");
            }
        }

        /// <summary>
        /// A name counts as present only if Seating stored a Seat line with exactly the same
        /// case-sensitive name.
        /// </summary>
        private bool IsPlayerPresent(string player)
        {
            return xmlHand.DetailLines.Any(
                dl => dl.Action == PokerAction.Seat && dl.PlayerName == player );
        }

        

        
    }
}
